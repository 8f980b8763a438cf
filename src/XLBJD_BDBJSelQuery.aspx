<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.XLBJD_BDBJSelQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="NumberLabel" runat="server" Text="报价分类" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="CategoryComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="客户" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="项目" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
