<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CableModelImportPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="ImportTable" runat="server">
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="SaveButton" runat="server" Text="确定" OnClientClick="document.querySelector('[id$=btnUn]').click();return false;" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtToolButton ID="btnUn" runat="server" OnClick="btnUnDis_Click" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FileLabel" runat="server" Text="导入文件：" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Label ID="lblTitle" runat="server" />
</asp:Content>
