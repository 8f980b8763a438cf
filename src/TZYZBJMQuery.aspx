<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZBJMQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell>调价表</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxJGBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>产品目录</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>型号</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>规格</asp:TableCell><asp:TableCell><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>电压等级</asp:TableCell><asp:TableCell><gt:gtComboBox ID="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报价数量始&gt;=</asp:TableCell><asp:TableCell><gt:gtNumTextBox ID="txtBJSLSDY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报价数量始&lt;=</asp:TableCell><asp:TableCell><gt:gtNumTextBox ID="txtBJSLSXY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报价数量止&gt;=</asp:TableCell><asp:TableCell><gt:gtNumTextBox ID="txtBJSLZDY" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>报价数量止&lt;=</asp:TableCell><asp:TableCell><gt:gtNumTextBox ID="txtBJSLZXY" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
