<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.CableModelAttributeList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" style="display:none" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtGridView ID="ContentGrid" runat="server" AllowPaging="true" PageSize="20">
  <Columns>
    <asp:BoundField DataField="XLXSBJCPYS_XLJBXHID" HeaderText="型号" />
    <asp:BoundField DataField="XLXSBJCPYS_DYDJID" HeaderText="电压等级" />
    <asp:BoundField DataField="XLXSBJCPYS_XXJGID" HeaderText="附加属性" />
  </Columns>
</gt:gtGridView>
</asp:Content>
