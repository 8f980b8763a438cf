<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.ReelMaterialMatchQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="产品外径下限：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtCPWJXX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="产品外径上限：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtCPWJSX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="报价数量下限：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtBJSLXX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="报价数量上限：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtBJSLSX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel5" runat="server" Text="盘具物料ID：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtPJWLID" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
