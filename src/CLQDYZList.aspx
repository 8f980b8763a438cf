<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.CLQDYZList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="CustomButton" runat="server">
  <asp:TableRow><asp:TableCell>
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" />
    <gt:gtToolButton ID="btnDRWJ" runat="server" Text="导入文件" OnClick="btnDRWJ_Click" OnMenuItemClick="btnDRWJ_MenuItemClick" MenuItems="DRCLQD:按材料清单生成" />
    <gt:gtToolButton ID="btnTBZJGB" runat="server" Text="同步至源报价" OnClick="btnTBZJGB_Click" />
    <gt:gtToolButton ID="btnTBSJ" runat="server" Text="同步至金额表" OnClick="btnTBSJ_Click" />
    <gt:gtToolButton ID="btnXHJDDZKC" runat="server" Text="按调价因子加点扩充表扩充" OnClick="btnTJYZJDKC_Click" />
    <gt:gtToolButton ID="btnAXJGZDR" runat="server" Text="按线径规则计算导入" OnClick="btnAXJGZDR_Click" OnMenuItemClick="btnAXJGZDR_MenuItemClick" MenuItems="CKPJJE:查看盘具金额;CKXLWJ:查看线缆外径" />
    <gt:gtToolButton ID="btnACLQDDR" runat="server" Text="按材料清单导入" OnClick="btnACLQDDR_Click" />
    <gt:gtToolButton ID="btnAYSXHKC" runat="server" Text="按已设型号扩充" OnClick="btnAYSXHKC_Click" />
  </asp:TableCell></asp:TableRow>
</asp:Table>
<gt:gtButton ID="btnRefresh1" runat="server" OnClick="btnRefresh1_Click" style="display:none" />
<gt:gtButton ID="btnRefresh2" runat="server" OnClick="btnRefreshDRJGBMX_Click" style="display:none" />
<asp:HiddenField ID="txtFirstYZID" runat="server" />
<asp:HiddenField ID="txtTJYZList" runat="server" />
<asp:HiddenField ID="txtTJYZValue" runat="server" />
<gt:gtGridView ID="ContentGrid" runat="server" AllowPaging="true" PageSize="20" OnRowDoubleClick="ContentGrid_RowDoubleClick">
  <Columns>
    <asp:BoundField DataField="XLXSJGBYZZ1_JGBID" HeaderText="调价表" />
    <asp:BoundField DataField="XLXSJGBYZZ1_XLXHID" HeaderText="型号" />
    <asp:BoundField DataField="XLXSJGBYZZ1_XLGGID" HeaderText="规格" />
    <asp:BoundField DataField="XLBZ" HeaderText="标准" />
    <asp:BoundField DataField="XLXSJGBYZZ1_DYDJID" HeaderText="电压等级" />
    <asp:BoundField DataField="XLXSJGBYZZ1_TJDH" HeaderText="调价单号" />
    <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
  </Columns>
</gt:gtGridView>
</asp:Content>
