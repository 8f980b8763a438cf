<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.FactorSelectPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="LayoutTable" runat="server">
  <asp:TableRow><asp:TableCell ColumnSpan="2"><gt:gtLabel ID="SyncLabel" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="调价因子" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="FactorComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtJGBID" runat="server" />
<asp:HiddenField ID="txtYZID" runat="server" />
<asp:HiddenField ID="FactorNameField" runat="server" />
<asp:HiddenField ID="txtLY" runat="server" />
</asp:Content>
