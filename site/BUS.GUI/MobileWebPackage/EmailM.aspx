<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.EmailM" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Gửi thư</title></head>
<body>
<form id="Form1" runat="server">
<script src="/Scripts/busmap.js"></script>
<h1>Gửi thư</h1>
<div id="message"></div>
Tên <input id="mailname" /><br />E-mail <input id="mailfrom" /><br />
<textarea id="mailtext" rows="4" cols="30"></textarea><br />
<button type="button" id="sendmail" onclick="sendMail(EmailM)">Gửi</button> <span id="mailresult"></span>
<p><a href="default.aspx">Trang chủ</a></p>
</form>
</body>
</html>
