/*
 * Checks the public pages against the seeded test network: stops with their routes, way finding by
 * each criterion on both page kinds, name search, route browsing, and one route's stops and path.
 * Per-visitor data are read back through list and text calls after a loading call. Several tests
 * check that another visitor's load in between leaves those reads unchanged. StoredWays runs once
 * before the class's tests, as its xUnit class fixture.
 */
using Xunit;
using static Site;

// P1-P5: the public pages over the test network (tests/seed.sql), with the ways stored as the admin stores them.
public class StoredWays
{
    public StoredWays()
    {
        // Delete and Calculate need a signed-in visitor, so sign-in comes first. The stored ways
        // are cleared and then computed again.
        SignIn("user", "user");
        Call(Admin, "Delete");
        Call(Admin, "Calculate");
    }
}

public class PublicTests : IClassFixture<StoredWays>
{
    [Fact]
    public void EveryStopShowsWithTheRoutesThroughIt()
    {
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        var ids = List(PC, "loadAllBusStopID").ToList();
        // The lists are parallel, so a stop's routes sit at the same index as its id.
        var routes = List(PC, "loadAllBusStopListRouteByStop");
        // The index reads as the number of stops.
        Assert.Equal(ids.Count.ToString(), Text(PC, "loadAllBusStopIndex"));
        Assert.Equal("10,20", routes[ids.IndexOf("S01")]);
        Assert.Equal("20,30", routes[ids.IndexOf("S05")]);
        // S06 lies on no route, so its routes text is empty.
        Assert.Equal("", routes[ids.IndexOf("S06")]);
        Assert.Equal("<b>S05</b><br>Công viên Tao Đàn", List(PC, "loadAllBusStopName")[ids.IndexOf("S05")]);
        Assert.Equal("10.775", List(PC, "loadAllBusStopCoorX")[ids.IndexOf("S05")]);
        Assert.Equal("106.675", List(PC, "loadAllBusStopCoorY")[ids.IndexOf("S05")]);
    }

    // Shortest (20 then 10, 2200), fewest stops (20 then 30: two lines), fewest route changes (10 alone, though longer
    // and with more stops); each stop carries the route of the line leaving it, and the directions name the changes.
    [Theory]
    [InlineData("0", "S01 S05 S03 S04", "20 20 10 10", "Lên <b>tuyến số 20 </b>ở trạm xe tại Bến Thành", "Sau đó, lên <b>tuyến số 10 tại </b>trạm xe tại Nhà Thờ Đức Bà", 5)]
    [InlineData("1", "S01 S05 S04", "20 30 30", "Lên <b>tuyến số 20 </b>ở trạm xe tại Bến Thành", "Sau đó, lên <b>tuyến số 30 tại </b>trạm xe tại Công viên Tao Đàn", 4)]
    [InlineData("2", "S01 S02 S03 S04", "10 10 10 10", "Lên <b>tuyến số 10 </b>ở trạm xe tại Bến Thành", "- trạm xe tại Chợ Lớn<br>- trạm xe tại Nhà Thờ Đức Bà", 5)]
    public void FindsTheWayByEachCriterionOnPcAndMobile(string type, string stops, string routes, string boarding, string then, int points)
    {
        // The same checks run for both page types.
        foreach (var page in new[] { PC, "MobileWebPackage.ResultM" })
        {
            Page(page == PC ? "/BUS.GUI/PCWebPackage/Default.aspx" : $"/BUS.GUI/MobileWebPackage/ResultM.aspx?type={type}&begin=S01&end=S04");
            var directions = Text(page, "LoadBusStopByBS_Begin_End", type, "S01", "S04");
            Assert.StartsWith(boarding, directions);
            Assert.Contains(then, directions);
            Assert.Equal(stops, string.Join(" ", List(page, "LoadBusStopByBS_Begin_End_ID")));
            Assert.Equal(routes, string.Join(" ", List(page, "LoadBusStopByBS_Begin_End_Number")));
            // The index equals the number of stops on the way, for example 3 for "S01 S05 S04".
            Assert.Equal(stops.Split(' ').Length, Call(page, "LoadBusStopByBS_Begin_End_Index").GetInt32());
            // The path is loaded separately, and its points start at S01's coordinates.
            Call(page, "LoadBusPathByBusStop", type, "S01", "S04");
            Assert.Equal(points, Call(page, "loadPoint_Index").GetInt32());
            Assert.Equal(new[] { "10.76", "106.66" }, new[] { List(page, "loadPoint_CoorX")[0], List(page, "loadPoint_CoorY")[0] });
            Assert.All(List(page, "loadPoint_RouteType"), t => Assert.Equal("1", t));
        }
    }

    [Fact]
    public void APairWithNoWayAnswersNoResult()
    {
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        // S06 lies on no route, so no way leads from it.
        Assert.Equal("Không có kết quả nào phù hợp.", Text(PC, "LoadBusStopByBS_Begin_End", "0", "S06", "S01"));
        Assert.Empty(List(PC, "LoadBusStopByBS_Begin_End_ID"));
    }

    [Fact]
    public void FindsStopsByName()
    {
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        var routes = List(PC, "LoadBusStopDetailByName", "chợ");
        // Another visitor runs a way search in between. This visitor's ID list must still hold the
        // stops found by name.
        AsAnotherVisitor(() => { Page("/BUS.GUI/PCWebPackage/Default.aspx"); Text(PC, "LoadBusStopByBS_Begin_End", "0", "S01", "S04"); });
        // The name search fills the same ID list that the way search reads.
        var ids = List(PC, "LoadBusStopByBS_Begin_End_ID");
        Assert.Equal(new[] { "S02", "S12", "S22" }, ids);
        Assert.Equal(new[] { "10", "40", "60" }, routes);
        Assert.Equal("10.77", List(PC, "LoadBusStopByBS_Begin_End_CoorX")[0]);
    }

    [Fact]
    public void BrowsesTheOpenRoutesAndOneRoutesDetailsOnPcAndMobile()
    {
        foreach (var page in new[] { PC, "MobileWebPackage.SearchM" })
        {
            Page(page == PC ? "/BUS.GUI/PCWebPackage/Default.aspx" : "/BUS.GUI/MobileWebPackage/SearchM.aspx");
            Call(page, "loadAllBusRoute");
            var names = List(page, "loadAllBusRoute_RouteName").ToList();
            Assert.Contains("10. Bến Thành - Thảo Cầm Viên", names);
            // No listed name begins with "0.".
            Assert.DoesNotContain(names, n => n.StartsWith("0."));
            // Loads the route by the id found at the same index as its name.
            Call(page, "loadBusRouteByRouteID", List(page, "loadAllBusRoute_RouteID")[names.IndexOf("10. Bến Thành - Thảo Cầm Viên")]);
            var detail = new[] { "SoTuyen", "TenTuyen", "LoaiHinhHoatDong", "CuLy", "SoChuyen", "ThoiGianChuyen", "GianCach",
                "ThoiGianHoatDong", "LoaiXe", "GhiChu", "LuotDi", "LuotVe" }.Select(f => Text(page, "BusRoute_" + f));
            Assert.Equal(new[] { "10", "Bến Thành - Thảo Cầm Viên", "Phổ thông", "3 km", "120 chuyến/ngày", "20 phút", "10 phút",
                "05:00 - 20:00", "Xe 40 chỗ", "Công ty A", "Bến Thành - Chợ Lớn - Nhà Thờ - Thảo Cầm Viên",
                "Thảo Cầm Viên - Nhà Thờ - Chợ Lớn - Bến Thành" }, detail);
        }
    }

    [Fact]
    public void ShowsOneRoutesStopsAndPath()
    {
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        // The loading call returns null, and its values are then read through the list calls.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, Call(PC, "loadBusStop_ByRouteID", "1").ValueKind);
        AsAnotherVisitor(() => { Page("/BUS.GUI/PCWebPackage/Default.aspx"); Call(PC, "loadBusStop_ByRouteID", "2"); });
        // Route id 1 gives the stops S01 to S04 in order.
        Assert.Equal(new[] { "S01", "S02", "S03", "S04" }, List(PC, "loadBusStopByRoute_ID"));
        Assert.Equal("<b>S02</b><br>Chợ Lớn", List(PC, "loadBusStopByRoute_Name")[1]);
        Assert.Equal(new[] { "10.76", "10.77", "10.78", "10.79" }, List(PC, "loadBusStopByRouteID_CoorX"));
        Assert.Equal(System.Text.Json.JsonValueKind.Null, Call(PC, "loadBusRoute_ByRouteID", "1").ValueKind);
        // The path holds five X values: the stops' and the points between them.
        Assert.Equal(new[] { "10.76", "10.765", "10.775", "10.785", "10.79" }, List(PC, "loadBusRoute_CoorX"));
        // An unknown route id answers this message.
        Assert.Equal("Không có kết quả phù hợp", Text(PC, "loadBusStop_ByRouteID", "99"));
    }
}
