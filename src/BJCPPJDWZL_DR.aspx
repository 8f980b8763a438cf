<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleCard.master" Inherits="BraraRia.Entities.CableUnitWeightImport" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
<gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
<asp:Table ID="tbl1" runat="server">
  <asp:TableRow><asp:TableCell><gt:gtLabel ID="lblWJ" runat="server" Text="导入文件" /></asp:TableCell>
    <asp:TableCell><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
</asp:Content>
