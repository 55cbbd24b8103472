<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.ResultM" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Đường đi</title></head>
<body>
<form id="Form1" runat="server">
<script src="/Scripts/busmap.js"></script>
<h1>Đường đi</h1>
<div id="message"></div>
<div id="directions"></div><div id="waystops"></div><div id="waypoints"></div>
<p><a href="default.aspx">Tìm lại</a></p>
</form>
<script>showWay(ResultM, query('type'), query('begin'), query('end'));</script>
</body>
</html>
