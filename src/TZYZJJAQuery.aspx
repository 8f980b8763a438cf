<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZJJAQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxJGBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="ProductCatalogLabel" runat="server" Text="产品目录：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel12" runat="server" Text="规格：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
