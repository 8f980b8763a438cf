<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.DRJGBYZZ1_AXJGZDR" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblYZ" runat="server" Text="调价因子：" /></asp:TableCell>
    <asp:TableCell><gt:gtTextBox ID="txtYZMC" runat="server" Enabled="false" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblWJ" runat="server" Text="导入文件：" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="GtLabel1" runat="server" Text="第一个sheet：型号、规格、标准、电压等级、外径/线径、类别、单位" /></asp:TableCell>
    <asp:TableCell><gt:gtLabel ID="GtLabel2" runat="server" Text="第二个sheet：外径/线径、普通线盘金额、大芯线盘金额" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell ColumnSpan="2">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
    <asp:Label ID="lblTitle" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:HiddenField ID="txtJGBID" runat="server" />
<asp:HiddenField ID="txtYZID" runat="server" />
</asp:Content>
