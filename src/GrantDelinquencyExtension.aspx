<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Billing.GrantDelinquencyExtension" %>
<html>
<body>
    <form runat="server">
        Extension days <asp:TextBox ID="ExtensionDays" runat="server" />
        <asp:Button ID="Save" runat="server" Text="Save" />
        <asp:Button ID="Close" runat="server" Text="Close" />
    </form>
</body>
</html>
