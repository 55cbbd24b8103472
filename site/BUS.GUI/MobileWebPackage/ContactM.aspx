<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.ContactM" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Liên hệ</title></head>
<body>
<h1>Liên hệ</h1>
<p>Bản đồ xe buýt TP.HCM: contact.sender@mailer.example</p>
<p><a href="EmailM.aspx">Gửi thư cho chúng tôi</a> | <a href="default.aspx">Trang chủ</a></p>
</body>
</html>
