<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.QuoteFreightWeightBandInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="计重区间号" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="WeightBandCodeTextBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="计重区间名称" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="WeightBandNameTextBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel8" runat="server" Text="计重区间" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="LowerWeightLimitBox" runat="server" />
      <gt:gtLabel ID="GtLabelWeight" runat="server" Text="公斤 &lt; 重量 &lt;= " />
      <gt:gtNumTextBox ID="UpperWeightLimitBox" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel7" runat="server" Text="运费计算公式" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="GtLabel10" runat="server" />
      <gt:gtTextBox ID="FreightFormulaTextBox" runat="server" />
      <gt:gtTextBox ID="FreightFormulaDistanceTextBox" runat="server" />
      <gt:gtButton ID="SettingsButton" runat="server" Text="设置" OnClick="btnSZ_Click" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></asp:TableCell>
    <asp:TableCell><gt:gtDateTime ID="RecordTimeBox" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtWHRID" runat="server" />
<asp:HiddenField ID="OldWeightBandCodeField" runat="server" />
<gt:gtButton ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" style="display:none" />
</asp:Content>
