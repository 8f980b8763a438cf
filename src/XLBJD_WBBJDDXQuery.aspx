<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.XLBJD_WBBJDDXQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="BeforeModelLabel" runat="server" Text="转换前型号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="BeforeModelBox" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="AfterModelLabel" runat="server" Text="转换后型号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="AfterModelBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="BeforeSpecLabel" runat="server" Text="转换前规格" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="BeforeSpecBox" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="AfterSpecLabel" runat="server" Text="转换后规格" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="AfterSpecBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="BeforeVoltageLabel" runat="server" Text="转换前电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="BeforeVoltageBox" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="AfterVoltageLabel" runat="server" Text="转换后电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="AfterVoltageBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="StandardLabel" runat="server" Text="标准" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="StandardBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
