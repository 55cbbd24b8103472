// Small helpers shared by the pages' scripts: they call the pages' Ajax methods and show what comes back as plain HTML.
function $(id) { return document.getElementById(id); }

// The value of an Ajax answer; its error, if any, goes into the page's #message.
function val(answer) {
    if (answer.error && $('message')) $('message').innerHTML = answer.error;
    return answer.value;
}

// A table with one column per array of values.
function table(headers, columns) {
    var html = '<table border="1"><tr><th>' + headers.join('</th><th>') + '</th></tr>';
    for (var i = 0; columns[0] && i < columns[0].length; i++)
        html += '<tr><td>' + columns.map(function (c) { return c[i]; }).join('</td><td>') + '</td></tr>';
    return html + '</table>';
}

// Fills a <select> with ids as values and names as text.
function options(select, ids, names) {
    select.innerHTML = ids.map(function (id, i) { return '<option value="' + id + '">' + names[i].replace(/<[^>]+>/g, ' ') + '</option>'; }).join('');
}

function query(name) {
    var m = new RegExp('[?&]' + name + '=([^&]*)').exec(location.search);
    return m ? decodeURIComponent(m[1]) : '';
}

// The way between two stops by one criterion ("0" shortest, "1" fewest stops, "2" fewest route changes): its
// directions, its stops and its path points, from a page class that has the route-finding methods.
function showWay(page, type, begin, end) {
    $('directions').innerHTML = val(page.LoadBusStopByBS_Begin_End(type, begin, end));
    $('waystops').innerHTML = table(['ID', 'Trạm', 'X', 'Y', 'Tuyến qua trạm', 'Tuyến đi'],
        [val(page.LoadBusStopByBS_Begin_End_ID()), val(page.LoadBusStopByBS_Begin_End_Name()),
         val(page.LoadBusStopByBS_Begin_End_CoorX()), val(page.LoadBusStopByBS_Begin_End_CoorY()),
         val(page.LoadBusStopByBS_Begin_End_RouteList()), val(page.LoadBusStopByBS_Begin_End_Number())]);
    $('waypoints').innerHTML = '';
    if (val(page.LoadBusStopByBS_Begin_End_Index()) == 0) return; // no way: no path to show
    val(page.LoadBusPathByBusStop(type, begin, end));
    $('waypoints').innerHTML = 'Số điểm: ' + val(page.loadPoint_Index()) + table(['X', 'Y', 'Loại tuyến'],
        [val(page.loadPoint_CoorX()), val(page.loadPoint_CoorY()), val(page.loadPoint_RouteType())]);
}

// One route's details, from a page class that has the BusRoute_ methods.
function showRouteDetail(page, id) {
    val(page.loadBusRouteByRouteID(id));
    var fields = ['SoTuyen', 'TenTuyen', 'LoaiHinhHoatDong', 'CuLy', 'SoChuyen', 'ThoiGianChuyen', 'GianCach',
        'ThoiGianHoatDong', 'LoaiXe', 'GhiChu', 'LuotDi', 'LuotVe'];
    $('routedetail').innerHTML = table(['Thông tin', 'Giá trị'], [fields, fields.map(function (f) { return val(page['BusRoute_' + f]()); })]);
}

// Shares the way shown: the user's id from Facebook's sign-in, the user log, then the map picture with the directions.
function share(page, title, next) {
    FB.login(function (response) {
        var id = response.authResponse.userID;
        val(page.saveUserInfo(id));
        val(page.TakePicture(id, location.origin + '/Images/map.png', $('directions').innerHTML, title));
        location.href = next;
    });
}

// Writes to the site by e-mail.
function sendMail(page) {
    var sent = val(page.SendingMail($('mailfrom').value, 'contact.sender@mailer.example', $('mailname').value, $('mailtext').value));
    $('mailresult').innerHTML = sent ? 'Đã gửi.' : 'Không gửi được.';
}
