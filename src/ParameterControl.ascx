<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ParameterControl.ascx.cs" Inherits="parameters_ParameterControl" %>
<%@ Register Src="~/src/DatePopup.ascx" TagName="DatePopup" TagPrefix="uc" %>
<table>
    <tr>
        <td><asp:Label ID="ParameterLabel" runat="server" /></td>
        <td>
            <asp:TextBox ID="ParameterTextBox" runat="server" />
            <asp:DropDownList ID="ParameterDropDown" runat="server" />
            <asp:ListBox ID="ParameterListBox" runat="server" SelectionMode="Multiple" />
            <uc:DatePopup ID="ParameterDatePopup" runat="server" />
        </td>
    </tr>
</table>
