<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Graph.ascx.cs" Inherits="parameters_Graph" %>
<table>
    <tr>
        <td><asp:Label ID="GraphLabel" runat="server" Text="Graph" /></td>
        <td>
            <asp:DropDownList ID="GraphList" runat="server">
                <asp:ListItem Value="Bar" Text="Bar" Selected="True" />
                <asp:ListItem Value="Line" Text="Line" />
                <asp:ListItem Value="Pie" Text="Pie" />
                <asp:ListItem Value="None" Text="No graph" />
            </asp:DropDownList>
        </td>
    </tr>
</table>
