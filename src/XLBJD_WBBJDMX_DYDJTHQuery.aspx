<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.ExternalCableProductImportQuery" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel6" runat="server" Text="外部电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="OuterVoltageTextBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="VoltageLevelComboBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
