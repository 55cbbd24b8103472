<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.LoginUI" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Đăng nhập quản trị</title></head>
<body>
<form id="form1" runat="server">
<h1>Đăng nhập quản trị</h1>
Tên đăng nhập <input name="username" id="username" /><br />
Mật khẩu <input name="password" id="password" type="password" /><br />
<input type="submit" id="login" value="Đăng nhập" />
</form>
</body>
</html>
