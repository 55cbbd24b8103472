/*
 * Drives the admin pages for connections between stops and for bus routes through their Ajax
 * methods. Each test first opens the admin view whose control methods it then calls. It builds its
 * own stops near X 11.5 with ids carrying Mark, links them with Connect, and uses the text Connect
 * returns as the connection's id. That id is parsed in LoadLineContent and joined as ":{ab}:{bc}"
 * into the outbound and return lists of a route. Detail reads happen after a "load", and one
 * visitor's load is checked not to change what another visitor reads next.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// A6 connections between stops, A7 the bus routes. Stops made here lie at X 11.5x, away from the test network.
public class AdminRouteTests
{
    /// <summary>
    /// Full type names of the admin controls whose Ajax methods the tests call by name.
    /// </summary>
    const string CreateConnection = "AdminPackage.WC_CreateBusStopConnectionUI", EditConnection = "AdminPackage.WC_BusStopConnectionEditUI",
        CreateRoute = "AdminPackage.WC_BusRouteCreateUI", Detail = "AdminPackage.WC_BusRouteViewDetailUI", RouteList = "AdminPackage.WC_BusRouteViewListUI";
    /// <summary>
    /// Read once per run because the field is static, so every id made in a run carries the same
    /// digits. Ticks ending in 00042 give "42", since ToString adds no leading zeros.
    /// </summary>
    static readonly string Mark = (DateTime.Now.Ticks % 100000).ToString();

    // three stops …a, …b, …c at X 11.5 + offset
    static string[] NewStops(double offset)
    {
        // Stops are made through the stop-create control, so that view is opened before its
        // AddNewBusStop is called.
        AdminView("stopcreate");
        return new[] { "a", "b", "c" }.Select((s, i) =>
        {
            // With Mark "12345" and offset 0.2, (int)(0.2 * 10) is 2, giving "R123452a",
            // "R123452b" and "R123452c" at X 11.7, 11.71 and 11.72. Each test passes its own
            // offset, so tests do not reuse each other's ids or coordinates.
            var id = "R" + Mark + (int)(offset * 10) + s;
            Assert.Equal("Thêm trạm thành công", Text("AdminPackage.WC_BusStopCreateUI", "AddNewBusStop", id, "Trạm R " + s, $"{11.5 + offset + i * 0.01},107.2"));
            return id;
        }).ToArray();
    }

    /// <summary>
    /// After asserting the add succeeded, CheckLine is asked with the stops in the order (to,
    /// from). Its text is returned as the connection's id for later calls.
    /// </summary>
    static string Connect(string from, string to, string length, string points)
    {
        Assert.Equal("Thêm mới một liên kết thành công", Text(CreateConnection, "AddNewConnection", from, to, length, points));
        return Text(CreateRoute, "CheckLine", to, from);
    }

    [Fact]
    public void CreatesAndEditsAConnection()
    {
        var stops = NewStops(0);
        AdminView("connectioncreate");
        Call(CreateConnection, "load", stops[0]);
        // Field type 2 of the loaded stop is its name.
        Assert.Equal("Trạm R a", Text(CreateConnection, "LoadBusStopDetailType", 2));
        var line = Connect(stops[0], stops[1], "1200", ":11.502,107.2:11.504,107.201:11.506,107.2");
        // CheckLineS frames the stored points with both stops: ":11.5,107.2" for stop a, then the
        // three points given, then ":11.51,107.2" for stop b.
        Assert.Equal(":11.5,107.2:11.502,107.2:11.504,107.201:11.506,107.2:11.51,107.2", Text(CreateRoute, "CheckLineS", stops[0], stops[1]));

        AdminView("connectionedit");
        // Field types 1, 2 and 4 of the connection are its from stop, to stop and length.
        Assert.Equal(new[] { stops[0], stops[1], "1200" }, new[] { 1, 2, 4 }.Select(t => Text(EditConnection, "LoadLineContent", int.Parse(line), t)));
        Assert.Equal(new[] { "11.5", "107.2", "11.51", "107.2" }, new[] { 1, 2, 3, 4 }.Select(t => Text(EditConnection, "LoadCoor", t)));
        // LoadX lists every X on the line, the two stop ends included, so three stored points give
        // five values.
        Assert.Equal(new[] { "11.5", "11.502", "11.504", "11.506", "11.51" }, List(EditConnection, "LoadX"));
        Assert.Equal("Chỉnh sửa liên kết thành công", Text(EditConnection, "EditConnection", line, stops[0], stops[1], "1500", ":11.503,107.202:11.507,107.202"));
        Assert.Equal("1500", Text(EditConnection, "LoadLineContent", int.Parse(line), 4));
        // After the edit only the two new points lie between the stops, so the old three points
        // are gone from LoadY.
        Assert.Equal(new[] { "107.2", "107.202", "107.202", "107.2" }, List(EditConnection, "LoadY"));
    }

    [Fact]
    public void ConnectionChecksAnswerTheCodesWords()
    {
        var stops = NewStops(0.1);
        AdminView("connectioncreate");
        // Refused in turn: a connection from a stop to itself, one with no points, and one whose
        // length is not a number.
        Assert.Equal("Fail", Text(CreateConnection, "AddNewConnection", stops[0], stops[0], "100", ":11.6,107.2"));
        Assert.Equal("Fail", Text(CreateConnection, "AddNewConnection", stops[0], stops[1], "100", ""));
        Assert.Equal("Fail", Text(CreateConnection, "AddNewConnection", stops[0], stops[1], "xa", ":11.6,107.2"));
        Connect(stops[0], stops[1], "100", ":11.605,107.2");
        // The same pair with the same points a second time gets the add-failure answer.
        Assert.Equal("Thêm mới một liên kết thất bại", Text(CreateConnection, "AddNewConnection", stops[0], stops[1], "100", ":11.605,107.2"));
        // Both edits name connection 1 and are expected to be refused, by the same-stop check and
        // then by the length check.
        Assert.Equal("Fail BS1 = BS2", Text(EditConnection, "EditConnection", "1", stops[0], stops[0], "100", ":11.6,107.2"));
        Assert.Equal("Fail2", Text(EditConnection, "EditConnection", "1", stops[0], stops[1], "xa", ":11.6,107.2"));
    }

    [Fact]
    public void CreatesListsLocksAndEditsARoute()
    {
        var stops = NewStops(0.2);
        AdminView("connectioncreate");
        var ab = Connect(stops[0], stops[1], "1000", ":11.705,107.2");
        var bc = Connect(stops[1], stops[2], "1000", ":11.715,107.2");
        var ca = Connect(stops[2], stops[0], "2000", ":11.71,107.21");

        AdminView("routecreate");
        // A route number from 900 to 999 that changes between runs.
        var number = (900 + DateTime.Now.Ticks % 100).ToString();
        // The nine route fields that follow the number in addRoute and EditRoute. The two
        // connection lists come after them.
        string[] Fields(string name) => [name, "Phổ thông", "2 km", "40 chuyến/ngày", "30 phút", "15 phút", "06:00 - 18:00", "Xe 30 chỗ", "Công ty R"];
        Assert.Equal("Thêm tuyến xe mới thành công", Text(CreateRoute, "addRoute", [number, .. Fields("Tuyến Thử R"), $":{ab}:{bc}", $":{ca}"]));
        // A second route with the same number is refused.
        Assert.Equal("Số trạm xe đã bị trùng", Text(CreateRoute, "addRoute", [number, .. Fields("Lặp"), $":{ab}", ""]));

        var table = AdminView("routeviewlist");
        // Takes the row id from the list cell just before the route's number and name, in a row
        // whose status still reads "Mở". An empty match fails the NotEqual below.
        var id = Regex.Match(table, $@"<td id=(\d+) onclick=clickeditforroute\(this.id\)>.*\n<td style=color:#333>{number}</td>\n<td style=color:#333>Tuyến Thử R</td>\n<td>.*Mở ").Groups[1].Value;
        Assert.NotEqual("", id);
        // The search is given the name in lower case and still finds it.
        Assert.Contains("Tuyến Thử R", Text(Admin, "searchbusroute", "thử r"));

        Call(PC, "loadBusRouteByRouteID", id);
        Assert.Equal(new[] { "30 phút", "15 phút" }, new[] { Text(PC, "BusRoute_ThoiGianChuyen"), Text(PC, "BusRoute_GianCach") });

        AdminView("routedetailed");
        Call(RouteList, "load", int.Parse(id));
        // Another visitor loads route 1 in between. The reads below must still describe this
        // visitor's route.
        AsAnotherVisitor(() => { AdminView("routedetailed"); Call(RouteList, "load", 1); });
        Assert.Equal("True", Text(Detail, "LoadStatus"));
        Assert.Contains("11.705", List(Detail, "LoadX", 1));
        Assert.Contains("11.715", List(Detail, "LoadX", 1));
        Assert.Contains("107.21", List(Detail, "LoadY", 2));
        // The map line begins at stop a, 11.5 + 0.2 = 11.7.
        Assert.StartsWith("11.7,107.2", Text(Detail, "LoadMap"));
        // LoadMap is the outbound X and Y lists paired up as "x,y" and joined with ':'.
        Assert.Equal(List(Detail, "LoadX", 1).Zip(List(Detail, "LoadY", 1), (x, y) => x + "," + y), Text(Detail, "LoadMap").Split(':'));

        // Status 0 locks the route: the list shows "Khóa", LoadStatus reads False, and the route
        // leaves the public route list.
        Call(RouteList, "UpdateBusRouteStatus", int.Parse(id), 0);
        Assert.Matches($@"<td style=color:#333>Tuyến Thử R</td>\n<td>.*Khóa ", AdminView("routeviewlist"));
        Call(RouteList, "load", int.Parse(id));
        Assert.Equal("False", Text(Detail, "LoadStatus"));
        Call(PC, "loadAllBusRoute");
        Assert.DoesNotContain(id, List(PC, "loadAllBusRoute_RouteID"));

        AdminView("routedetailed_enable");
        Call(RouteList, "load", int.Parse(id));
        Assert.Equal("Đã chỉnh sửa tuyến xe thành công", Text(Detail, "EditRoute", [int.Parse(number), .. Fields("Tuyến Thử R"), $":{ab}:{bc}", $":{ca}"]));
        // The query's first outbound row has bs_order 1.
        Assert.Equal(1, Scalar($"select bs_order from bus_route_detail where br_id = {id} and not turn"));
        // With an empty outbound list and only ca on the return, the route keeps a single detail
        // row.
        Assert.Equal("Đã chỉnh sửa tuyến xe thành công", Text(Detail, "EditRoute", [int.Parse(number), .. Fields("Tuyến Thử R"), "", $":{ca}"]));
        Assert.Equal(1L, Scalar($"select count(*) from bus_route_detail where br_id = {id}"));
        Assert.Equal("Đã chỉnh sửa tuyến xe thành công", Text(Detail, "EditRoute", [int.Parse(number), .. Fields("Tuyến Thử Sửa"), $":{ab}", ""]));
        Assert.Contains($"<td style=color:#333>Tuyến Thử Sửa</td>", AdminView("routeviewlist"));
        Call(RouteList, "load", int.Parse(id));
        // After the route keeps only ab, the point of bc (X 11.715) no longer shows on the
        // outbound line.
        Assert.DoesNotContain("11.715", List(Detail, "LoadX", 1));
    }

    [Fact]
    public void ARouteNumberMustBeANewNumber()
    {
        AdminView("routecreate");
        // A number that is not numeric is refused before the duplicate check. "10" is refused as a
        // route number the test network already has.
        Assert.Equal("Số tuyến xe phải là số", Text(CreateRoute, "addRoute", "mười", "Tên", "", "", "", "", "", "", "", "", ":1", ""));
        Assert.Equal("Số trạm xe đã bị trùng", Text(CreateRoute, "addRoute", "10", "Tên", "", "", "", "", "", "", "", "", ":1", ""));
    }
}
