<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.ZDFXList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="ButtonTable" runat="server"><asp:TableRow><asp:TableCell>
  <gt:gtToolButton ID="btnCXCX" runat="server" Text="重新查询" OnClick="btnCXCX_Click" />
  <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
  <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:TableCell></asp:TableRow></asp:Table>
<table><tr>
  <td id="tdlblBZKH" runat="server"><gt:gtLabel ID="lblBZKH" runat="server" Text="被撞客户" /></td>
  <td id="tdtxtBZKH" runat="server"><gt:gtTextBox ID="txtBZKH" runat="server" /></td>
  <td id="tdlblBZXM" runat="server"><gt:gtLabel ID="lblBZXM" runat="server" Text="被撞项目" /></td>
  <td id="tdtxtBZXM" runat="server"><gt:gtTextBox ID="txtBZXM" runat="server" /></td>
  <td id="tdlblCZCFGS" runat="server"><gt:gtLabel ID="lblCZCFGS" runat="server" Text="词组重复个数" /></td>
  <td id="tdtxtCZCFGS" runat="server"><gt:gtNumTextBox ID="txtCZCFGS" runat="server" /></td>
  <td id="tdlblCPCFGS" runat="server"><gt:gtLabel ID="lblCPCFGS" runat="server" Text="产品重复个数" /></td>
  <td id="tdtxtCPCFGS" runat="server"><gt:gtNumTextBox ID="txtCPCFGS" runat="server" /></td>
  <td id="tdlblCPCFBL" runat="server"><gt:gtLabel ID="lblCPCFBL" runat="server" Text="产品重复比例(%)" /></td>
  <td id="tdtxtCPCFBL" runat="server"><gt:gtNumTextBox ID="txtCPCFBL" runat="server" /></td>
</tr><tr>
  <td id="tdlblCPSLCFGS" runat="server"><gt:gtLabel ID="lblCPSLCFGS" runat="server" Text="产品+数量重复个数" /></td>
  <td id="tdtxtCPSLCFGS" runat="server"><gt:gtNumTextBox ID="txtCPSLCFGS" runat="server" /></td>
  <td id="tdlblCPSLCFBL" runat="server"><gt:gtLabel ID="lblCPSLCFBL" runat="server" Text="产品+数量重复比例(%)" /></td>
  <td id="tdtxtCPSLCFBL" runat="server"><gt:gtNumTextBox ID="txtCPSLCFBL" runat="server" /></td>
  <td id="tdlblGGSLCFGS" runat="server"><gt:gtLabel ID="lblGGSLCFGS" runat="server" Text="规格+数量重复个数" /></td>
  <td id="tdtxtGGSLCFGS" runat="server"><gt:gtNumTextBox ID="txtGGSLCFGS" runat="server" /></td>
  <td id="tdlblGGSLCFBL" runat="server"><gt:gtLabel ID="lblGGSLCFBL" runat="server" Text="规格+数量重复比例(%)" /></td>
  <td id="tdtxtGGSLCFBL" runat="server"><gt:gtNumTextBox ID="txtGGSLCFBL" runat="server" /></td>
  <td id="tdlblXHGGCFBL" runat="server"><gt:gtLabel ID="lblXHGGCFBL" runat="server" Text="型号规格重复比例(%)" /></td>
  <td id="tdtxtXHGGCFBL" runat="server"><gt:gtNumTextBox ID="txtXHGGCFBL" runat="server" /></td>
</tr></table>
<asp:HiddenField ID="txtInfo" runat="server" />
<asp:HiddenField ID="txtCPCFXLBZ" runat="server" />
<gt:gtGridView ID="grdContentGrid" runat="server" AllowPaging="true" PageSize="20" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
  <Columns>
    <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报备单号" />
    <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报备日期" />
    <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
    <asp:BoundField DataField="XLXSBJD_KHLXR" HeaderText="客户联系人" />
    <asp:BoundField DataField="XLXSBJD_LXDH" HeaderText="联系电话" />
    <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目名称" />
    <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="销售员" />
    <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
    <asp:BoundField DataField="ZDLX" HeaderText="撞单类型" />
    <asp:BoundField DataField="YFK" HeaderText="已付款" />
    <asp:BoundField DataField="CZXTGS" HeaderText="词组相同个数" />
    <asp:BoundField DataField="CZXTNR" HeaderText="相同词组" />
    <asp:BoundField DataField="CPCFBL" HeaderText="产品重复比例" />
    <asp:BoundField DataField="sameBJCPS" HeaderText="相同产品数" />
    <asp:BoundField DataField="sameBJCPSLS" HeaderText="产品+数量相同数" />
    <asp:BoundField DataField="sameBJCPSLBL" HeaderText="产品+数量重复比例" />
    <asp:BoundField DataField="sameBJGGSLS" HeaderText="规格+数量相同数" />
    <asp:BoundField DataField="sameBJGGSLSBL" HeaderText="规格+数量重复比例" />
    <asp:BoundField DataField="GGXHCFBL" HeaderText="型号规格重复比例" />
    <asp:BoundField DataField="SL" HeaderText="产品数" />
    <asp:BoundField DataField="BAXMKH" HeaderText="备案项目客户" />
    <asp:BoundField DataField="YXXM_TXY" HeaderText="备案销售员" />
    <asp:BoundField DataField="YXXM_BARQS" HeaderText="备案日期起" />
    <asp:BoundField DataField="YXXM_BARQZ" HeaderText="备案日期止" />
    <asp:BoundField DataField="XLXSBJD_SQR" HeaderText="申请人" />
    <asp:BoundField DataField="XLXSBJD_BZ" HeaderText="备注" />
    <asp:BoundField DataField="XLXSBJD_WHR" HeaderText="维护人" />
    <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
  </Columns>
</gt:gtGridView>
</asp:Content>
