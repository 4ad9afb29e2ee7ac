<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AccountCodeStructure.ascx.cs" Inherits="parameters_AccountCodeStructure" %>
<table>
    <tr id="AccountCodeStructureRow" runat="server">
        <td><asp:Label ID="AccountCodeStructureLabel" runat="server" /></td>
        <td><asp:DropDownList ID="AccountCodeStructureList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="AccountCodeStructureList_SelectedIndexChanged" /></td>
    </tr>
</table>
