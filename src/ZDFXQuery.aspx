<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.ZDFXQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTable" runat="server">
  <asp:TableRow><asp:TableCell>近几年</asp:TableCell><asp:TableCell><gt:gtNumTextBox ID="numND" runat="server" Text="2" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>被撞报备单号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtBZBJDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>撞单类型</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtZDLX" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>撞单原因</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtZDYY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>排序优先级</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtPXYXJ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>不比较(1 客户+销售员,2 销售员)</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtBJY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报备日期起</asp:TableCell><asp:TableCell><gt:gtDateTime ID="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报备日期止</asp:TableCell><asp:TableCell><gt:gtDateTime ID="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>状态</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtSTATE" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>销售员</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtTXY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>已付款</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxYFK" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="True" Text="是" /></gt:gtComboBox></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>排除同系统库报备单</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxPCXTBJD" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="True" Text="是" /></gt:gtComboBox></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>撞单报备单号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtZCBJDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>客户</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>客户联系人</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtKHLXR" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>客户电话</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtKHDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>项目</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报价分类</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtBJFL" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>备案项目客户</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtBAXMKH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>备案项目销售员</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtBAXMTXY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>备案日期</asp:TableCell><asp:TableCell><gt:gtDateTime ID="datBACKRQ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报备日期倒序</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxBJRQDX" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="True" Text="是" /></gt:gtComboBox></asp:TableCell></asp:TableRow>
</asp:Table>
<p>撞单类型/撞单原因/排序优先级 (逗号分隔): 1 客户+销售员, 2 客户名称, 3 项目名称, 4 项目名称词组, 5 产品, 6 产品+数量, 7 型号规格, 8 备案项目客户名称, 9 备案项目, 10 备案项目+销售员, 11 项目与客户名称, 12 客户联系人, 13 客户电话, 14 产品个数区间, 15 客户名称+项目名称, 16 规格+数量</p>
</asp:Content>
