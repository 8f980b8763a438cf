<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.MaterialCostListPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<script type="text/javascript">
  // a price cell: its material, name and item info go to the hidden fields, then the adjust button posts back
  function CellClick(a, b, c) {
    document.getElementById('<%= txtBJCLID.ClientID %>').value = a;
    document.getElementById('<%= MaterialNameField.ClientID %>').value = b;
    document.getElementById('<%= MaterialInfoField.ClientID %>').value = c;
    document.getElementById('<%= AdjustPriceButton.ClientID %>').click();
  }
</script>
<asp:Table ID="AddTable" runat="server">
  <asp:TableRow>
    <asp:TableCell>报价产品：<asp:LinkButton ID="CostPriceLink" runat="server" OnClick="lblBJCP_Click" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="ResultProductLabel" runat="server" Visible="false" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="ConversionLabel" runat="server" Visible="false" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="MaterialCostLabel" runat="server" Text="材料成本合计" /></asp:TableCell>
    <asp:TableCell><gt:gtNumTextBox ID="MaterialCostBox" runat="server" ReadOnly="true" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="UnitLabel" runat="server" Text="元/M" /></asp:TableCell>
  </asp:TableRow>
</asp:Table>
<gt:gtButton ID="AdjustPriceButton" runat="server" OnClick="btnTZJG_Click" style="display:none" />
<gt:gtButton ID="RefreshPriceButton" runat="server" OnClick="btnRefreshCLHQTZ_Click" style="display:none" />
<asp:HiddenField ID="txtBJCLID" runat="server" />
<asp:HiddenField ID="MaterialNameField" runat="server" />
<asp:HiddenField ID="MaterialInfoField" runat="server" />
<gt:gtGridView ID="grdContentGrid" runat="server" AllowPaging="true" PageSize="20">
  <Columns>
    <asp:BoundField DataField="XLJGCZBLM_BJCLID" HeaderText="报价材料" />
    <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
    <asp:BoundField DataField="XLXSBJCL_BJHQ" HeaderText="行情类型" />
    <asp:BoundField DataField="WLXX" HeaderText="物料信息" />
    <asp:BoundField DataField="CLJG" HeaderText="材料价格" />
    <asp:BoundField DataField="CLSL" HeaderText="材料用量(Kg/M)" />
    <asp:BoundField DataField="px0" HeaderText="px0" />
    <asp:BoundField DataField="SHL" HeaderText="损耗率(%)" />
    <asp:BoundField DataField="CLJGBL" HeaderText="价格比例" />
    <asp:BoundField DataField="CLCB" HeaderText="材料成本(元/M)" />
  </Columns>
</gt:gtGridView>
</asp:Content>
