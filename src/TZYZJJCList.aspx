<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.TZYZJJCList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="FeatureMaintainButton" runat="server" Text="型号产品特性维护" OnClick="btnXHTX_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" style="display:none" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtGridView ID="ContentGrid" runat="server" AllowPaging="true" PageSize="20" OnRowDoubleClick="ContentGrid_RowDoubleClick">
  <Columns>
    <asp:BoundField DataField="XLXSJGBYZZC_JGBID" HeaderText="调价表" />
    <asp:BoundField DataField="XLXSJGBYZZC_CPTX" HeaderText="产品特性" />
    <asp:BoundField DataField="XLXSJGBYZZC_ZXJM" HeaderText="主芯截面" />
  </Columns>
</gt:gtGridView>
<asp:HiddenField ID="txtFirstYZID" runat="server" />
<asp:HiddenField ID="PriceItemListField" runat="server" />
<asp:HiddenField ID="PriceItemValueField" runat="server" />
</asp:Content>
