<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.XLBJD_JGBYZInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="ContentTable" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="ScopeLabel" runat="server" Text="调价范围：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="ScopeComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FactorLabel" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtYZZ" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtToolButton ID="SaveButton" runat="server" Text="确定" OnClick="btnOK_Click" />
<gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
