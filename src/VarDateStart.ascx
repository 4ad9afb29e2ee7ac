<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="VarDateStart.ascx.cs" Inherits="parameters_VarDateStart" %>
<table>
    <tr>
        <td><asp:Label ID="YearLabel" runat="server" /></td>
        <td><asp:DropDownList ID="YearList" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="MonthLabel" runat="server" /></td>
        <td><asp:DropDownList ID="MonthList" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="CompareLabel" runat="server" /></td>
        <td>
            <asp:DropDownList ID="CompareList" runat="server" />
            <asp:CustomValidator ID="CustomValidator" runat="server" Display="Dynamic" Text="*" OnServerValidate="CustomValidator_ServerValidate" />
        </td>
    </tr>
</table>
