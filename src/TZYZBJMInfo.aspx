<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.TZYZBJMInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel7" runat="server" Text="型号" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel8" runat="server" Text="规格" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="报价数量下限" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtBJSLXX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="报价数量上限" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtBJSLSX" runat="server" /><gt:gtLabel ID="lblBJSLDW" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ1" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ1" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ2" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ2" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ3" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ3" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ4" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ4" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ5" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ5" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ6" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ6" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ7" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ7" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ8" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ8" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ9" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ9" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ10" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ10" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ11" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ11" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ12" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ12" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ13" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ13" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ14" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ14" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ15" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ15" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ16" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ16" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ17" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ17" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ18" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ18" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ19" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ19" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblTJYZ20" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtTJYZ20" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></asp:TableCell>
    <asp:TableCell><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtWHRID" runat="server" />
<asp:HiddenField ID="txtJGBID" runat="server" />
<asp:HiddenField ID="txtYZID" runat="server" />
<asp:HiddenField ID="txtOLD_YZID" runat="server" />
<asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
<asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
<asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
<asp:HiddenField ID="txtOLD_BJSLXX" runat="server" />
<asp:HiddenField ID="txtOLD_BJSLSX" runat="server" />
</asp:Content>
