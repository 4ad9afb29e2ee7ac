<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="InvoiceNumber.ascx.cs" Inherits="parameters_InvoiceNumber" %>
<table>
    <tr>
        <td>Invoice number</td>
        <td><asp:TextBox ID="InvoiceNumberTextBox" runat="server" /></td>
    </tr>
</table>
