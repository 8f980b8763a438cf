<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.BJYFDRInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QuoteTable" runat="server">
  <asp:TableRow><asp:TableCell><asp:Label ID="lblTitle" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FileLabel" runat="server" Text="Excel文件" />
    <gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="ImportButton" runat="server" Text="导入" OnClientClick="document.getElementsByName(this.name.replace(/ImportButton$/, 'btnUn'))[0].click(); return false;" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtToolButton ID="btnUn" runat="server" Text="导入" OnClick="btnUnDis_Click" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
