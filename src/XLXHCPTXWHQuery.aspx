<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.XLXHCPTXWHQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="型号：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="附加属性：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLXHFJSX" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
