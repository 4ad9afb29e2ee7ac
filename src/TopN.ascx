<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TopN.ascx.cs" Inherits="parameters_TopN" %>
<table>
    <tr>
        <td>Top N</td>
        <td><asp:TextBox ID="TextBoxTopN" runat="server" Text="10" Columns="3" /></td>
    </tr>
</table>
