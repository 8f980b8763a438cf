<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.PriceFactorSurchargeImportPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="FormTable" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FileLabel" runat="server" Text="导入文件" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClientClick="document.getElementById('btnUn').click();return false;" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtToolButton ID="btnUn" runat="server" ClientIDMode="Static" OnClick="btnUnDis_Click" />
    <asp:Label ID="lblTitle" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
