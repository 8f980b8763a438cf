<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleQuery.master" Inherits="BraraRia.Entities.TZYZBJ4Query" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="QueryTalbe" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxJGBID" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel16" runat="server" Text="材料用量制定单号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtCLYLZDDH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="LabelCableModel" runat="server" Text="线缆型号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtXLXH" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="LabelFactorSet" runat="server" Text="因子值已设置" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckedDropDownList ID="drpYZZYSZ" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="LabelFactorUnset" runat="server" Text="因子值未设置" /></asp:TableCell>
    <asp:TableCell><gt:gtCheckedDropDownList ID="drpYZZWSZ" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
