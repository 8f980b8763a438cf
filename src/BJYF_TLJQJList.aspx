<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.FreightRatioList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="btnYFJZQJ" runat="server" Text="铜铝价区间" OnClick="btnYFJZQJ_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtButton ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" style="display:none" />
<asp:HiddenField ID="txtYFJZQHList" runat="server" />
<gt:gtGridView ID="grdContentGrid" runat="server" AllowPaging="true" PageSize="20">
  <Columns>
    <asp:BoundField DataField="XZQH_PROVINCE" HeaderText="省份" />
    <asp:BoundField DataField="XZQH_CITY" HeaderText="城市" />
    <asp:BoundField DataField="XLXSBJDQYFB_WHR" HeaderText="维护人" />
    <asp:BoundField DataField="XLXSBJDQYFB_WHSJ" HeaderText="维护时间" />
  </Columns>
</gt:gtGridView>
</asp:Content>
