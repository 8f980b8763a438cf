<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.TZYZJJC_DRInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="LayoutTable" runat="server">
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="调价因子：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="FactorComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="FileLabel" runat="server" Text="导入文件：" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2"><gt:gtCheckBox ID="InsertCheckBox" runat="server" Text="不存在时新增" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2"><gt:gtLabel ID="GtLabel1" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Label ID="lblTitle" runat="server" />
<asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
