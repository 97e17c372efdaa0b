<%@ Page Title="Home" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="MeridianDevicesServer._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><h2>Meridian Devices Server</h2></asp:Content>
