<%@ Application Language="C#" Inherits="MeridianDevicesServer.Global" %>
