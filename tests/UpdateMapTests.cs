/*
 * Tests the admin page that adds walking connections between nearby stops. Each test lists the
 * candidate stop pairs, answers every pair with a distance and a time, then counts the walking
 * lines stored in the database. The first test also checks the directions the public page gives
 * once the ways are recalculated.
 */
using Xunit;
using static Site;

// A8: walking connections between nearby stops that share no route (seed: S12/S13 and S22/S23), then every way
// stored again. The page hands back each listed pair's walking distance (m) and time (s) in the listed order.
public class UpdateMapTests
{
    /// <summary>
    /// Signs in as admin, opens the update view and pairs the begin and end stop lists by position.
    /// The index call and the Y-coordinate list must both match the length of the begin list.
    /// </summary>
    static List<(string Begin, string End)> Pairs()
    {
        AdminView("updatebusmap");
        var begin = List(Admin, "LoadVirtualRoute_BSBegin");
        var end = List(Admin, "LoadVirtualRoute_BSEnd");
        Assert.Equal(begin.Length, Call(Admin, "LoadVirtualRoute_Index").GetInt32());
        Assert.Equal(begin.Length, List(Admin, "LoadVirtualRoute_BSEnd_CoorY").Length);
        return begin.Zip(end).ToList();
    }

    /// <summary>
    /// Counts the walking lines (route type 2) that run from one stop to another.
    /// </summary>
    static long Walks(string from, string to) =>
        (long)Scalar($"select count(*) from line l join bus_route_detail d using (line_id) join bus_route r using (br_id) where r.route_type_id = 2 and l.bs_started = '{from}' and l.bs_end = '{to}'");

    [Fact]
    public void WalkingConnectionsJoinNearbyRoutesIntoOneWay()
    {
        var pairs = Pairs();
        Assert.Contains(("S12", "S13"), pairs);
        Assert.Contains(("S13", "S12"), pairs);
        // Pairs beginning with S1, such as S12 and S13, get 395 m in 284 s; every other pair gets
        // 2000 m in 1500 s.
        foreach (var pair in pairs)
            Call(Admin, "GetDistanceAndTimeTravel", pair.Begin[..2] == "S1" ? "395" : "2000", pair.Begin[..2] == "S1" ? "284" : "1500");
        Assert.Equal(1, Walks("S12", "S13"));
        Assert.Equal(1, Walks("S13", "S12"));
        Assert.DoesNotContain(("S12", "S13"), Pairs());

        // Clears and recalculates the stored ways, so the new walk can join routes 40 and 50 on
        // the way from S11 to S14.
        Call(Admin, "Delete");
        Call(Admin, "Calculate");
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        var directions = Text(PC, "LoadBusStopByBS_Begin_End", "0", "S11", "S14");
        Assert.Contains("Lên <b>tuyến số 40 </b>ở trạm xe tại Gò Vấp", directions);
        Assert.Contains("<b>Đi bộ đến </b>", directions);
        Assert.Contains("để lên <b>tuyến số 50</b>", directions);
        Assert.Equal(new[] { "S11", "S12", "S13", "S14" }, List(PC, "LoadBusStopByBS_Begin_End_ID"));
        Call(PC, "LoadBusPathByBusStop", "0", "S11", "S14");
        // Two bus points, then two walking points (type 2), then two bus points.
        Assert.Equal(new[] { "1", "1", "2", "2", "1", "1" }, List(PC, "loadPoint_RouteType"));
    }

    [Fact]
    public void AWalkOfFifteenMinutesAddsNoConnectionAndTheNextPairStillGetsItsOwn()
    {
        var pairs = Pairs();
        // S23→S22 must directly follow S22→S23, so each answer is checked against its own
        // neighbour in the list.
        Assert.Equal(pairs.IndexOf(("S22", "S23")) + 1, pairs.IndexOf(("S23", "S22")));
        foreach (var pair in pairs)
        {
            if (pair == ("S23", "S22")) AsAnotherVisitor(() => AdminView("updatebusmap")); // another admin's list is their own
            // S22→S23 gets 2000 m in 900 s (fifteen minutes), while S23→S22 gets 390 m in 281 s.
            Call(Admin, "GetDistanceAndTimeTravel", pair == ("S23", "S22") ? "390" : "2000", pair == ("S23", "S22") ? "281" : "900");
        }
        // The fifteen-minute walk stores no connection, yet the pair after it still gets its own.
        Assert.Equal(0, Walks("S22", "S23"));
        Assert.Equal(1, Walks("S23", "S22"));
    }
}
