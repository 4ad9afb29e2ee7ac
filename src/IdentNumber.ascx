<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="IdentNumber.ascx.cs" Inherits="parameters_IdentNumber" %>
<asp:PlaceHolder ID="IdentifierPlaceHolder" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="IdentifierLabel" runat="server" /></td>
            <td>
                <asp:DropDownList ID="IdentifierList" runat="server" />
                <asp:RequiredFieldValidator ID="IdentifierListRequired" runat="server" ControlToValidate="IdentifierList" Display="Dynamic" Text="*" />
            </td>
        </tr>
    </table>
</asp:PlaceHolder>
