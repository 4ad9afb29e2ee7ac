<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Report parameters</title>
</head>
<body>
    <form id="ReportForm" runat="server">
        <asp:PlaceHolder ID="ParameterPlaceHolder" runat="server" />
        <asp:ValidationSummary ID="ValidationSummary" runat="server" />
        <asp:Button ID="RunButton" runat="server" Text="Run" OnClick="RunButton_Click" />
        <asp:BulletedList ID="ReportValues" runat="server" EnableViewState="false" />
        <asp:BulletedList ID="ReportLinks" runat="server" DisplayMode="HyperLink" />
    </form>
</body>
</html>
