<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZJJCQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtJGBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="产品特性：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtCPTX" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
