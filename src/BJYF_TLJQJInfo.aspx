<%@ Page Language="C#" MasterPageFile="~/stubs/MasterOperation.master" Inherits="BraraRia.Entities.BJYF_TLJQJInfo" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtToolButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel3" runat="server" Text="地区" />
    <gt:gtComboBox ID="cbxKHSZDPRO" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxKHSZDPRO_OnSelectedIndexChanged" />
    <gt:gtComboBox ID="cbxKHSZDCITY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxKHSZDCITY_OnSelectedIndexChanged" />
    <gt:gtComboBox ID="cbxKHSZDCOUNTY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxKHSZDCOUNTY_OnSelectedIndexChanged" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtXZQHID" runat="server" />
<asp:HiddenField ID="txtOLD_XZQHID" runat="server" />
<gt:gtPageControl ID="Tab" runat="server">
  <gt:gtPagePanel ID="pagSHD" runat="server">
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate>
      <gt:gtAjaxGridView ID="grdSHD" runat="server" OnClientDblClick="return false;">
        <Columns>
          <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQH" HeaderText="区间号" ReadOnly="true" />
          <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQJMC" HeaderText="铜铝价区间" ReadOnly="true" />
          <asp:BoundField DataField="YSFL" HeaderText="运费比例" />
        </Columns>
      </gt:gtAjaxGridView>
    </ContentTemplate></asp:UpdatePanel>
  </gt:gtPagePanel>
</gt:gtPageControl>
</asp:Content>
