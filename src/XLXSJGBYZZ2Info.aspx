<%@ Page Language="C#" MasterPageFile="~/stubs/MasterOperation.master" Inherits="BraraRia.Entities.TZYZJJ2Info" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
    <gt:gtCheckBox ID="chkFromJGCZB" runat="server" Text="从价格测算表取材料" AutoPostBack="true" OnCheckedChanged="chkFromJGCZB_CheckedChanged" />
  </asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell>
    <gt:gtLabel ID="GtLabel3" runat="server" Text="产品用途：" />
    <gt:gtComboBox ID="cbxCPYT" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxCPYT_SelectedIndexChanged" />
    <gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级分类：" />
    <gt:gtComboBox ID="cbxDYDJFL" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxDYDJFL_SelectedIndexChanged" />
    <gt:gtLabel ID="GtLabel2" runat="server" Text="导体材料：" />
    <gt:gtComboBox ID="cbxDTCLID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbxDTCLID_SelectedIndexChanged" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtPageControl ID="Tab" runat="server">
  <gt:gtPagePanel ID="pagSHD" runat="server">
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate>
      <gt:gtAjaxGridView ID="grdSHD" runat="server">
        <Columns>
          <asp:BoundField DataField="XLXSBJCL_BJCLID" HeaderText="报价材料" ReadOnly="true" />
          <asp:BoundField DataField="TZYZ_JZ01" HeaderText="JZ01" />
          <asp:BoundField DataField="TZYZ_JZ02" HeaderText="JZ02" />
          <asp:BoundField DataField="TZYZ_JZ03" HeaderText="JZ03" />
          <asp:BoundField DataField="TZYZ_JZ04" HeaderText="JZ04" />
          <asp:BoundField DataField="TZYZ_JZ05" HeaderText="JZ05" />
          <asp:BoundField DataField="TZYZ_JZ06" HeaderText="JZ06" />
          <asp:BoundField DataField="TZYZ_JZ07" HeaderText="JZ07" />
          <asp:BoundField DataField="TZYZ_JZ08" HeaderText="JZ08" />
          <asp:BoundField DataField="TZYZ_JZ09" HeaderText="JZ09" />
          <asp:BoundField DataField="TZYZ_JZ10" HeaderText="JZ10" />
          <asp:BoundField DataField="TZYZ_JZ11" HeaderText="JZ11" />
          <asp:BoundField DataField="TZYZ_JZ12" HeaderText="JZ12" />
          <asp:BoundField DataField="TZYZ_JZ13" HeaderText="JZ13" />
          <asp:BoundField DataField="TZYZ_JZ14" HeaderText="JZ14" />
          <asp:BoundField DataField="TZYZ_JZ15" HeaderText="JZ15" />
          <asp:BoundField DataField="TZYZ_JZ16" HeaderText="JZ16" />
          <asp:BoundField DataField="TZYZ_JZ17" HeaderText="JZ17" />
          <asp:BoundField DataField="TZYZ_JZ18" HeaderText="JZ18" />
          <asp:BoundField DataField="TZYZ_JZ19" HeaderText="JZ19" />
          <asp:BoundField DataField="TZYZ_JZ20" HeaderText="JZ20" />
        </Columns>
      </gt:gtAjaxGridView>
    </ContentTemplate></asp:UpdatePanel>
  </gt:gtPagePanel>
</gt:gtPageControl>
<asp:HiddenField ID="txtOLD_CPYT" runat="server" />
<asp:HiddenField ID="txtOLD_DYDJFL" runat="server" />
<asp:HiddenField ID="txtOLD_DTCLID" runat="server" />
</asp:Content>
