<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.BJYF_TLJQJQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell>省份</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtSF" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>城市</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtCS" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
