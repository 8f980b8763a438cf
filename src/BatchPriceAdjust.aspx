<%@ Page Language="C#" Inherits="BraraRia.Entities.BatchPriceAdjust" %>
<!DOCTYPE html>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>批量调价</title></head>
<body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
报价单 <gt:gtTextBox ID="txtBJDID" runat="server" />
</form></body></html>
