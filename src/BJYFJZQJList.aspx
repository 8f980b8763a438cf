<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.CableSalesFreightList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtGridView ID="grdContentGrid" runat="server" AllowPaging="true" PageSize="20">
  <Columns>
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQH" HeaderText="计重区间号" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQJMC" HeaderText="计重区间名称" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZXX" HeaderText="&gt;(公斤)" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZSX" HeaderText="&lt;=(公斤)" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJSGS" HeaderText="运费计算公式" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_YFJSGS3" HeaderText="运费计算公式" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_WHR" HeaderText="维护人" />
    <asp:BoundField DataField="XLXSBJYFJZQJ_WHSJ" HeaderText="维护时间" />
  </Columns>
</gt:gtGridView>
</asp:Content>
