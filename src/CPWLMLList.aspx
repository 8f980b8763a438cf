<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.CPWLMLList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtGridView ID="grdGrid" runat="server" AllowPaging="true" PageSize="20">
  <Columns>
    <asp:BoundField DataField="XLXSCPWLML_CPWLMLID" HeaderText="汇总编号" />
    <asp:BoundField DataField="XLXSCPWLML_CPWLMLMC" HeaderText="汇总名称" />
    <asp:BoundField DataField="XLXSCPWLML_BZ" HeaderText="备注" />
    <asp:BoundField DataField="XLXSCPWLML_WHR" HeaderText="维护人" />
    <asp:BoundField DataField="XLXSCPWLML_WHSJ" HeaderText="维护时间" />
  </Columns>
</gt:gtGridView>
</asp:Content>
