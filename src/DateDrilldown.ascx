<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DateDrilldown.ascx.cs" Inherits="parameters_DateDrilldown" %>
<table>
    <tr>
        <td><asp:Label ID="DateDrillDownLabel" runat="server" Text="Date drill-down" /></td>
        <td><asp:CheckBox ID="DateDrillDownCheckBox" runat="server" /></td>
    </tr>
</table>
