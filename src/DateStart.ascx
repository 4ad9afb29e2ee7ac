<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DateStart.ascx.cs" Inherits="parameters_DateStart" %>
<%@ Register Src="~/src/DatePopup.ascx" TagName="DatePopup" TagPrefix="uc" %>
<table>
    <tr>
        <td><asp:Label ID="DateRangeLabel" runat="server" /></td>
        <td>
            <asp:DropDownList ID="RangeDropdown" runat="server">
                <asp:ListItem Value="CURMONTH" Text="Current month" />
                <asp:ListItem Value="PREMONTH" Text="Previous month" />
                <asp:ListItem Value="CURYEAR" Text="Current year" />
                <asp:ListItem Value="PREYEAR" Text="Previous year" />
                <asp:ListItem Value="CURPERIOD" Text="Current period" />
                <asp:ListItem Value="PREPERIOD" Text="Previous period" />
                <asp:ListItem Value="ALL" Text="All dates" />
                <asp:ListItem Value="Custom" Text="Custom" />
            </asp:DropDownList>
            <asp:CustomValidator ID="CustomValidator" runat="server" Display="Dynamic" OnServerValidate="CustomValidator_ServerValidate" />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="FromLabel" runat="server" /></td>
        <td><uc:DatePopup ID="DatePopupStart" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="ToLabel" runat="server" /></td>
        <td><uc:DatePopup ID="DatePopupEnd" runat="server" /></td>
    </tr>
</table>
