<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CableQuoteImportPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QuoteTable" runat="server">
  <asp:TableRow><asp:TableCell><asp:Label ID="lblTitle" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FileLabel" runat="server" Text="Excel文件" />
    <gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="ImportButton" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtBJDID" runat="server" />
</asp:Content>
