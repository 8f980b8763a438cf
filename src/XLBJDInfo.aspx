<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.XLBJDInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<table>
  <tr><td>报价单号</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td>
    <td>报价分类</td><td><gt:gtComboBox ID="cbxBJFLID" runat="server" /></td>
    <td>价格表</td><td><gt:gtComboBox ID="cbxJGBID" runat="server" /></td></tr>
  <tr><td>客户编号</td><td><gt:gtTextBox ID="txtKHID" runat="server" /><gt:gtComboBox ID="cbxKHID" runat="server" Visible="false" /></td>
    <td>客户</td><td><gt:gtTextBox ID="txtKH" runat="server" /></td>
    <td>项目</td><td><gt:gtTextBox ID="txtXM" runat="server" /></td></tr>
  <tr><td>客户所在地</td><td colspan="3"><gt:gtComboBox ID="cbxKHSZDPRO" runat="server" /><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" /><gt:gtComboBox ID="cbxKHSZDCOUNTY" runat="server" /></td>
    <td>使用单位</td><td><gt:gtComboBox ID="cbxSYDWID" runat="server" /></td></tr>
  <tr><td>铜价</td><td><gt:gtNumTextBox ID="txtTJ" runat="server" /></td>
    <td>铝价</td><td><gt:gtNumTextBox ID="txtLJ" runat="server" /></td>
    <td>付款期限</td><td><gt:gtTextBox ID="txtFKQXNR" runat="server" /><gt:gtComboBox ID="cbxFKQXNR" runat="server" Visible="false" />
      <gt:gtComboBox ID="cbxPJLX" runat="server" Visible="false" /></td></tr>
  <tr><td>备注</td><td colspan="3"><gt:gtTextBox ID="txtBZ" runat="server" /></td>
    <td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
</table>
<gt:gtAjaxGridView ID="grdXLBJDMX" runat="server" DataKeyNames="XLXSBJDMX_BJDID,XLXSBJDMX_XH"><Columns>
  <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" ReadOnly="true" />
  <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示顺序" ReadOnly="true" />
  <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
  <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
  <asp:BoundField DataField="XLXSBJDMX_JGBBJ" HeaderText="表价" />
  <asp:BoundField DataField="XLXSBJDMX_TZCPBJ" HeaderText="调整成品报价(%)" />
  <asp:BoundField DataField="XLXSBJDMX_CPBJ" HeaderText="成品报价" />
  <asp:BoundField DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" />
  <asp:BoundField DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" />
  <asp:BoundField DataField="XLXSBJDMX_BJTJCZ" HeaderText="调价操作" />
  <asp:BoundField DataField="XLXSBJDMX_TZZDXJ" HeaderText="调整最低销价" />
</Columns></gt:gtAjaxGridView>
<gt:gtPager ID="pgBar" runat="server" PageSize="20" CurrentPageIndex="1" />
<div style="display:none">
<gt:gtTextBox ID="txtBJDYZ" runat="server" /><gt:gtTextBox ID="txtXSJEYZ" runat="server" /><gt:gtTextBox ID="txtBTYZ" runat="server" />
</div>
<asp:HiddenField ID="txtXZQHID" runat="server" /><asp:HiddenField ID="txtCLHQJGBID" runat="server" /><asp:HiddenField ID="txtHidKHID" runat="server" />
<asp:HiddenField ID="txtWHRID" runat="server" /><asp:HiddenField ID="txtSQR" runat="server" /><asp:HiddenField ID="txtSQRGH" runat="server" />
<asp:HiddenField ID="txtSQRID" runat="server" /><asp:HiddenField ID="txtSQRQ" runat="server" />
<asp:HiddenField ID="txtPLSZAll" runat="server" /><asp:HiddenField ID="txtPLSZYZList" runat="server" />
<asp:HiddenField ID="txtXSSXFilter" runat="server" /><asp:HiddenField ID="txtXLXHIDFilter" runat="server" /><asp:HiddenField ID="txtXLGGIDFilter" runat="server" />
<asp:HiddenField ID="txtXLBZIDFilter" runat="server" /><asp:HiddenField ID="txtDYDJIDFilter" runat="server" /><asp:HiddenField ID="txtXLYSIDFilter" runat="server" />
<asp:HiddenField ID="txtBJCPFilter" runat="server" /><asp:HiddenField ID="txtCPMLFilter" runat="server" /><asp:HiddenField ID="txtZHCPMLFilter" runat="server" />
<asp:HiddenField ID="txtJGBBJFilter" runat="server" /><asp:HiddenField ID="txtZDXJJCLFilter" runat="server" /><asp:HiddenField ID="txtBZFilter" runat="server" />
</asp:Content>
