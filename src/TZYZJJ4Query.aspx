<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZJJ4Query" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxJGBID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxJGBID_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel14" runat="server" Text="产品目录：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="型号：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell>
    <asp:TableCell ID="TableCell3"><gt:gtCheckBox ID="chkXLXHIDJQPP" runat="server" Text="型号精确匹配" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel16" runat="server" Text="CLYLZDDH：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtCLYLZDDH" runat="server" AutoPostBack="true" OnTextChanged="txtCLYLZDDH_OnTextChanged" /><gt:gtCheckBox ID="chkYCLQDCXWSZ" runat="server" AutoPostBack="true" OnCheckedChanged="chkYCLQDCXWSZ_OnCheckedChanged" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="芯线结构：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLJGID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel5" runat="server" Text="主芯截面始&gt;=" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtZXJMSDY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel6" runat="server" Text="主芯截面始&lt;=" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtZXJMSXY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel7" runat="server" Text="主芯截面止&gt;=" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtZXJMZDY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel8" runat="server" Text="主芯截面止&lt;=" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtZXJMZXY" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
