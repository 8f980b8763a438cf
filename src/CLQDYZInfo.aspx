<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CLQDYZInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<table>
  <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="型号：" /></td>
    <td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td>
    <td><gt:gtLabel ID="GtLabel7" runat="server" Text="规格：" /></td>
    <td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="标准：" /></td>
    <td><gt:gtComboBox ID="cbxST" runat="server" /></td>
    <td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级：" /></td>
    <td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="调价单号：" /></td>
    <td><gt:gtTextBox ID="txtTJDH" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ1" runat="server" Text="因子1：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ2" runat="server" Text="因子2：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ3" runat="server" Text="因子3：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ4" runat="server" Text="因子4：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ5" runat="server" Text="因子5：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ6" runat="server" Text="因子6：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ7" runat="server" Text="因子7：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ8" runat="server" Text="因子8：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ9" runat="server" Text="因子9：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ10" runat="server" Text="因子10：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ11" runat="server" Text="因子11：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ11" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ12" runat="server" Text="因子12：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ12" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ13" runat="server" Text="因子13：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ13" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ14" runat="server" Text="因子14：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ14" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ15" runat="server" Text="因子15：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ15" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ16" runat="server" Text="因子16：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ16" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ17" runat="server" Text="因子17：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ17" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ18" runat="server" Text="因子18：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ18" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="lblTJYZ19" runat="server" Text="因子19：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ19" runat="server" /></td>
    <td><gt:gtLabel ID="lblTJYZ20" runat="server" Text="因子20：" /></td>
    <td><gt:gtNumTextBox ID="txtTJYZ20" runat="server" /></td></tr>
  <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人：" /></td>
    <td><gt:gtTextBox ID="txtWHR" runat="server" /></td>
    <td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间：" /></td>
    <td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
</table>
<asp:HiddenField ID="txtWHRID" runat="server" />
<asp:HiddenField ID="txtJGBID" runat="server" />
<asp:HiddenField ID="txtYZID" runat="server" />
<asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
<asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
<asp:HiddenField ID="txtOLD_XLBZID" runat="server" />
<asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
</asp:Content>
