<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.ModelDerivationInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblDZQXH" runat="server" Text="对照前型号：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtDZQXH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblDZHXH" runat="server" Text="对照后型号：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtDZHXH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="加点系数：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtJDXS" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
