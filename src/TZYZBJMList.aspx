<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.TZYZBJMList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="Table1" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="批量删除" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh1" runat="server" OnClick="btnRefreshDRJGBMX_Click" style="display:none" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtGridView ID="grdContentGrid" runat="server" AllowPaging="true" PageSize="20" OnRowDoubleClick="ContentGrid_RowDoubleClick">
  <Columns>
    <asp:BoundField DataField="XLXSBJDYZZM_JGBID" HeaderText="调价表" />
    <asp:BoundField DataField="XLXHID" HeaderText="型号" />
    <asp:BoundField DataField="XLGGID" HeaderText="规格" />
    <asp:BoundField DataField="DYDJID" HeaderText="电压等级" />
    <asp:BoundField DataField="BJSLXX" HeaderText="报价数量下限" />
    <asp:BoundField DataField="BJSLSX" HeaderText="报价数量上限" />
    <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
  </Columns>
</gt:gtGridView>
<asp:HiddenField ID="txtFirstYZID" runat="server" />
<asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
