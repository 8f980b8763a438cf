<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.ProductPriceAdjustPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="产品特性：" /></asp:TableCell>
    <asp:TableCell><gt:gtComboBox ID="cbxProductFeature" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面：" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtDiscountRate" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor1" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor1" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor2" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor2" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor3" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor3" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor4" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor4" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor5" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor5" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor6" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor6" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor7" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor7" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor8" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor8" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor9" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor9" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblAdjustFactor10" runat="server" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="txtAdjustFactor10" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间：" /></asp:TableCell>
    <asp:TableCell><gt:gtDateTime ID="datOperateTime" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtWHRID" runat="server" />
<asp:HiddenField ID="txtJGBID" runat="server" />
<asp:HiddenField ID="txtYZID" runat="server" />
<asp:HiddenField ID="txtOLD_CPTX" runat="server" />
<asp:HiddenField ID="txtOLD_ZXJM" runat="server" />
</asp:Content>
