<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_UserLogUI" %>
