<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.QuantityRangeImportPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="ParamTable" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="调价因子" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxYZID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblWJ" runat="server" Text="导入文件" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2"><gt:gtCheckBox ID="ChkInsertMissing" runat="server" Text="不存在时新增" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2"><gt:gtLabel ID="GtLabel1" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="BtnConfirm" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="BtnCancel" runat="server" Text="取消" OnClick="btnQX_Click" />
    <asp:Label ID="lblTitle" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
