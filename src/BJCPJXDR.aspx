<%@ Page Language="C#" Inherits="BraraRia.Entities.BJCPJXDR" %>
<!DOCTYPE html>
<html><head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>线缆报价深度解析导入</title></head>
<body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
报价单 <gt:gtTextBox ID="txtBJDID" runat="server" />
列顺序 <gt:gtTextBox ID="txtBJU059" runat="server" />
</form></body></html>
