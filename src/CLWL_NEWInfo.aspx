<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CLWL_NEWInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQD_Click" />
<asp:Table ID="MainTable" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="MaterialNameLabel" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="NewMaterialNameTextBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
