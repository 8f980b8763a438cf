<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZBJQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtCheckBox ID="FilterCheckBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
