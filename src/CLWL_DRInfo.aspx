<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CLWL_DRInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQD_Click" />
<gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
<asp:Table ID="MainTable" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="MaterialNameLabel" runat="server" Text="工厂" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="FactoryComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="产品物料类别" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckedDropDownList ID="ProductCategoryList" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="材料物料类别" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckedDropDownList ID="MaterialCategoryList" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
