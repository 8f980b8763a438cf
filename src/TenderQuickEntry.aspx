<%@ Page Language="C#" Inherits="BraraRia.Entities.TenderQuickEntry" %>
<!DOCTYPE html>
<html><head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>投标数据快速录入</title></head>
<body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
报价单 <gt:gtTextBox ID="txtBJDID" runat="server" />
</form></body></html>
