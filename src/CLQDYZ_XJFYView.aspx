<%@ Page Language="C#" MasterPageFile="~/stubs/MasterSingleGrid.master" Inherits="BraraRia.Entities.WireDiameterFeeView" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
<gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="20" />
</asp:Content>
