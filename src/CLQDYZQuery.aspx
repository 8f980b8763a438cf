<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.CLQDYZQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTable" runat="server">
  <asp:TableRow><asp:TableCell>调价表</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtJGBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>线缆型号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>型号精确匹配</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxXLXHIDJQPP" runat="server"><asp:ListItem Value="False">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></gt:gtComboBox></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>线缆规格</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLGG" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>标准</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>电压等级</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>调价单号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtTJDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>产品用途</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtCPYT" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>线缆特性</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLTXID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>材质材料</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtCZCL" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>导体材料</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtDTCLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>电压等级分类</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtDYDJFL" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>线芯结构</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLJGID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>软导体</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxRDT" runat="server"><asp:ListItem Value="False">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></gt:gtComboBox></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>折算截面始</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtZJMS" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>折算截面止</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtZJMZ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>因子值未设置</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtYZZWSZ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>因子值已设置</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtYZZYSZ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>产品目录</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>结构参照表</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtJGCZBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>材料用量制定单号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtCLYLZDDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>按材料清单查询未设置</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxYCLQDCXWSZ" runat="server"><asp:ListItem Value="False">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></gt:gtComboBox></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
