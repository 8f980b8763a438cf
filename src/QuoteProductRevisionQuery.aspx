<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.QuoteProductRevisionQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="CableModelLabel" runat="server" Text="型号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="CableModelTextBox" runat="server" /></asp:TableCell>
    <asp:TableCell ID="TableCell3" runat="server"><gt:gtCheckBox ID="CableModelFuzzyCheckBox" runat="server" Text="精确匹配" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="SpecTextBox" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckBox ID="SpecFuzzyCheckBox" runat="server" Text="精确匹配" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="标准" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="StatusComboBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="VoltageLevelComboBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
