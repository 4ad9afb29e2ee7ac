<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DatePopup.ascx.cs" Inherits="DatePopup" %>
<asp:TextBox ID="DateTextBox" runat="server" Columns="10" />
<asp:Button ID="CalendarButton" runat="server" Text="..." CausesValidation="false" OnClick="CalendarButton_Click" />
<asp:CustomValidator ID="DateValidator" runat="server" ControlToValidate="DateTextBox" ValidateEmptyText="true" Display="Dynamic" OnServerValidate="DateValidator_ServerValidate" />
<asp:Calendar ID="DateCalendar" runat="server" Visible="false" OnSelectionChanged="DateCalendar_SelectionChanged" OnVisibleMonthChanged="DateCalendar_VisibleMonthChanged" />
