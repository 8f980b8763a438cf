<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.CX_RBJLCCZQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblSW" runat="server" Text="工作流" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxWFID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel11" runat="server" Text="申请人" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxSQR" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel13" runat="server" Text="报价分类" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckedDropDownList ID="cbxBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="报价日期始" /></asp:TableCell>
    <asp:TableCell><gt:gtDateTimeTextBox ID="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="报价日期止" /></asp:TableCell>
    <asp:TableCell><gt:gtDateTimeTextBox ID="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
