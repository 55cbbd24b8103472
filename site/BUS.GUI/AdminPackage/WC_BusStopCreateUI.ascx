<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI" %>
<h2>Thêm trạm xe</h2>
Mã trạm <input id="bsnewid" /><br />
Tên trạm <input id="bsnewname" /><br />
Tọa độ (x,y) <input id="bsnewcoord" /><br />
<button type="button" id="bsnewadd" onclick="$('bsnewresult').innerHTML = val(WC_BusStopCreateUI.AddNewBusStop($('bsnewid').value, $('bsnewname').value, $('bsnewcoord').value))">Thêm</button>
<span id="bsnewresult"></span>
<h3>Nhập trạm từ file Excel</h3>
<input type="file" id="File1" runat="server" />
<button id="Button1" runat="server" onserverclick="ExcelImport">Nhập</button>
<span id="lbThongBao" runat="server"></span>
