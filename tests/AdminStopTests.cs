/*
 * Signs in and then drives the admin bus-stop controls by their Ajax methods: list, search,
 * detail, status, create with its checks, edit with its checks, and import. Each stop made here
 * gets the id "T" + Mark + a one-letter suffix, so each test's stops differ from those of other
 * tests and earlier runs. The detail reads follow a "load" of the chosen stop.
 */
using System.Net;
using Xunit;
using static Site;

// A1 sign-in, A2-A5 the bus stops. Stops made here lie at X 11.0x, away from the test network.
public class AdminStopTests
{
    const string ViewList = "AdminPackage.WC_BusStopViewListUI", Create = "AdminPackage.WC_BusStopCreateUI";
    /// <summary>
    /// Read once per run because the field is static. Ticks ending in 00042 give "42", so ids such
    /// as "T42a" result.
    /// </summary>
    static readonly string Mark = (DateTime.Now.Ticks % 100000).ToString();

    /// <summary>
    /// Asserts the add succeeded and returns the id it used.
    /// </summary>
    static string NewStop(string suffix, string name, string coord)
    {
        Assert.Equal("Thêm trạm thành công", Text(Create, "AddNewBusStop", "T" + Mark + suffix, name, coord));
        return "T" + Mark + suffix;
    }

    [Fact]
    public void SignInReachesTheAdminPageOnlyWithTheRightPassword()
    {
        // The login page is visited before anything else in this test.
        Page("/BUS.GUI/AdminPackage/LoginUI.aspx");
        var visit = Get("/BUS.GUI/AdminPackage/DefaultA.aspx");
        Assert.Equal(HttpStatusCode.Redirect, visit.StatusCode);
        Assert.EndsWith("/BUS.GUI/AdminPackage/LoginUI.aspx", visit.Headers.Location.ToString());
        // A wrong password answers 200 rather than a redirect, and the admin page still redirects
        // afterwards.
        Assert.Equal(HttpStatusCode.OK, SignIn("user", "wrong").StatusCode);
        Assert.Equal(HttpStatusCode.Redirect, Get("/BUS.GUI/AdminPackage/DefaultA.aspx").StatusCode);
        var signIn = SignIn("user", "user");
        Assert.Equal(HttpStatusCode.Redirect, signIn.StatusCode);
        Assert.EndsWith("/BUS.GUI/AdminPackage/DefaultA.aspx", signIn.Headers.Location.ToString());
        Assert.Contains("Quản trị bản đồ xe buýt", Page("/BUS.GUI/AdminPackage/DefaultA.aspx"));
        AsAnotherVisitor(() =>
        {
            Assert.Equal(HttpStatusCode.Redirect, Get("/BUS.GUI/AdminPackage/DefaultA.aspx").StatusCode);
            // Delete fails for a visitor who has not signed in. The error field carries the
            // message of an UnauthorizedAccessException.
            Assert.Equal("Attempted to perform an unauthorized operation.", Answer(Admin, "Delete").GetProperty("error").GetString());
        });
    }

    [Fact]
    public void ListsSearchesShowsAndChangesTheStatusOfStops()
    {
        AdminView("stopcreate");
        var first = NewStop("a", "Trạm Thử Một", "11.01,107.0");
        var second = NewStop("b", "Trạm Thử Hai", "11.02,107.0");
        Assert.Contains($"<td style=color:#333>{second}</td>", Text(Admin, "loadbslist"));
        var found = Text(Admin, "searchbusstop", "thử");
        Assert.Contains($">{first}</td>", found);
        Assert.Contains($">{second}</td>", found);
        // "thử" does not match the test network's S01.
        Assert.DoesNotContain(">S01</td>", found);
        Assert.Contains(first, List(ViewList, "loadAllBusStopInfo"));
        var routeStops = System.Text.RegularExpressions.Regex.Matches(Text(ViewList, "LoadBusStopByBRID", 1), "<td id =\"([^\"]+)\"").Select(m => m.Groups[1].Value);
        // Route id 1 lists its stops out and then back, so each stop appears twice.
        Assert.Equal(new[] { "S01", "S02", "S03", "S04", "S04", "S03", "S02", "S01" }, routeStops);

        AdminView("stopdetailed");
        Call(ViewList, "load", first);
        // Another visitor loads S01 in between, yet the reads below still describe this visitor's
        // stop.
        AsAnotherVisitor(() => { AdminView("stopdetailed"); Call(ViewList, "load", "S01"); });
        // Field types 1 to 5 are id, name, X, Y and status. 107.0 reads back as "107".
        Assert.Equal(new[] { first, "Trạm Thử Một", "11.01", "107", "1" }, new[] { 1, 2, 3, 4, 5 }.Select(t => Text(ViewList, "LoadBusStopDetailType", t)));

        // Steps through statuses 2, 3 and 1 with the word and colour each shows, and ends at 1 so
        // the stop is left open.
        foreach (var (status, shown) in new[] { (2, "Khóa"), (3, "Đã Xóa"), (1, "Mở") })
        {
            Call(ViewList, "UpdateBusStopStatus", first, status);
            Assert.Contains($"id='status{first}' onclick='fnChangeBusStopStatus(this.title,this.id)' title='{first}'><span style='color:{(status == 1 ? "green" : status == 2 ? "red" : "gray")}; font-weight:bold'>{shown} ", Text(Admin, "loadbslist"));
        }
    }

    [Fact]
    public void CreatesAStopWithItsChecks()
    {
        AdminView("stopcreate");
        var stop = NewStop("c", "Trạm Thử Ba", "11.03,107.0");
        Assert.Contains($">{stop}</td>", Text(Admin, "loadbslist"));
        Assert.Equal($"Trạm {stop} đã tồn tại hoặc trùng tọa độ", Text(Create, "AddNewBusStop", stop, "Khác", "11.04,107.0"));
        // A new id at the coordinates of an existing stop gets the same answer as a duplicate id,
        // naming the new id.
        Assert.Equal("Trạm T1 đã tồn tại hoặc trùng tọa độ", Text(Create, "AddNewBusStop", "T1", "Khác", "11.03,107.0"));
        // "T12345678901" has 12 characters.
        Assert.Equal("Mã trạm dài quá 10 kí tự", Text(Create, "AddNewBusStop", "T12345678901", "Khác", "11.05,107.0"));
        Assert.Equal("Tên trạm dài quá 50 kí tự", Text(Create, "AddNewBusStop", "T" + Mark + "x", new string('a', 51), "11.06,107.0"));
    }

    [Fact]
    public void EditsAStopWithItsChecks()
    {
        AdminView("stopcreate");
        var stop = NewStop("d", "Trạm Thử Bốn", "11.07,107.0");
        AdminView("stopdetailed_enable");
        Call(ViewList, "load", stop);
        Assert.Equal("Chỉnh sửa trạm thành công", Text("AdminPackage.WC_BusStopViewDetailUI", "UpdateBusStop", stop, "Trạm Đã Sửa", "11.08,107.01", 4));
        Call(ViewList, "load", stop);
        // After the update the status field still reads "1".
        Assert.Equal(new[] { "Trạm Đã Sửa", "11.08", "107.01", "1" }, new[] { 2, 3, 4, 5 }.Select(t => Text(ViewList, "LoadBusStopDetailType", t)));
        // 10.76,106.66 are S01's coordinates, so the edit is refused and names S01.
        Assert.Equal($"Trạm {stop}trùng tọa độ với trạm S01", Text("AdminPackage.WC_BusStopViewDetailUI", "UpdateBusStop", stop, "X", "10.76,106.66", 4));
        Assert.Equal("Tên trạm dài quá 50 kí tự", Text("AdminPackage.WC_BusStopViewDetailUI", "UpdateBusStop", stop, new string('a', 51), "11.08,107.01", 4));
    }

    [Fact]
    public void ImportChecksTheUploadBeforeReadingAndAddsTheChosenRows()
    {
        var html = AdminView("stopcreate");
        string Upload(string name, string type)
        {
            var form = new MultipartFormDataContent();
            // Posts the page's hidden fields back except __EVENTTARGET. That field is replaced
            // next, so it is not sent twice.
            foreach (var field in HiddenFields(html).Where(f => f.Key != "__EVENTTARGET")) form.Add(new StringContent(field.Value), field.Key);
            form.Add(new StringContent("stopcreate$Button1"), "__EVENTTARGET");
            var file = new ByteArrayContent("S99,Trạm"u8.ToArray());
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
            // With a null name no file part is added at all.
            if (name != null) form.Add(file, "stopcreate$File1", name);
            // Decoded so that Vietnamese text sent as HTML entities compares as plain text.
            return WebUtility.HtmlDecode(PostBack("/BUS.GUI/AdminPackage/DefaultA.aspx?viewtype=stopcreate", form).Content.ReadAsStringAsync().Result);
        }
        // A .csv upload gets the "file 2" answer whatever content type it declares. No file at all
        // gets the "file 1" answer.
        Assert.Contains("Vui lòng chọn file 2", Upload("stops.csv", "text/csv"));
        Assert.Contains("Vui lòng chọn file 2", Upload("stops.csv", "application/vnd.ms-excel"));
        Assert.Contains("Vui lòng chọn file 1", Upload(null, "text/csv"));

        Assert.Contains("Lỗi: File excel không hợp lệ", WebUtility.HtmlDecode(AdminView("stopimport")));
        Assert.Equal("Thêm trạm thành công", Text("AdminPackage.WC_BusStopImportResultUI", "AddNewBusStop", "T" + Mark + "e", "Trạm Nhập", "11.09,107.0"));
        Assert.Contains($">T{Mark}e</td>", Text(Admin, "loadbslist"));
    }
}
