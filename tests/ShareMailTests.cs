/*
 * Covers sharing a found way and the contact mail. saveUserInfo keeps one user_log row per id and
 * moves its time forward on each call. TakePicture stores a copy of the given image under
 * fb-pics-shared, and the capture pages then show this visitor's latest picture and texts, not
 * another visitor's. The mail test looks for the messages in the folder where the local mail
 * server stores them. It then stops that server to see a failed send, and starts it again.
 */
using Xunit;
using static Site;

// P6 share a found way, P7 write to the site by e-mail.
public class ShareMailTests
{
    [Fact]
    public void SharingLogsTheUserAndShowsTheSavedPicture()
    {
        // For example "1000" followed by up to six digits, so each run gets a new Facebook id.
        var id = "1000" + DateTime.Now.Ticks % 1000000;
        Page("/BUS.GUI/PCWebPackage/Default.aspx");
        Call(PC, "saveUserInfo", id);
        var first = (DateTime)Scalar($"select datetime from user_log where facebook_id = '{id}'");
        Call(PC, "saveUserInfo", id);
        Assert.Equal(1L, Scalar($"select count(*) from user_log where facebook_id = '{id}'"));
        // The second call must have stored a later time on the same row. This holds only if the
        // stored clock has moved on between the two calls.
        Assert.True((DateTime)Scalar($"select datetime from user_log where facebook_id = '{id}'") > first);
        Call(PC, "TakePicture", id, Root + "/Images/map.png", "Lên <b>tuyến số 20</b>", "S01 - S04");
        AsAnotherVisitor(() =>
        {
            Page("/BUS.GUI/MobileWebPackage/default.aspx");
            Call("MobileWebPackage.DefaultM", "TakePicture", "2" + id, Root + "/Images/map.png", "Lên <b>tuyến số 30</b>", "S05 - S04");
        });

        var html = Page("/BUS.GUI/PCWebPackage/Default.aspx?view=capture");
        var picture = System.Text.RegularExpressions.Regex.Match(html, $"src='../../(fb-pics-shared/{id}[^']*.png)'").Groups[1].Value;
        // The saved picture is byte for byte the image given.
        Assert.Equal(File.ReadAllBytes(Folder("site/Images/map.png")), File.ReadAllBytes(Folder("site/" + picture)));
        Assert.Equal(picture, Text("PCWebPackage.WC_CaptureUI", "getImgAddress"));
        Assert.Equal("S01 - S04", Text("PCWebPackage.WC_CaptureUI", "getDivTieuDe"));
        Assert.Equal("Lên <b>tuyến số 20</b>", Text("PCWebPackage.WC_CaptureUI", "getDivDuongDi"));

        Page("/BUS.GUI/MobileWebPackage/default.aspx");
        Call("MobileWebPackage.DefaultM", "saveUserInfo", id + "1");
        Call("MobileWebPackage.DefaultM", "TakePicture", id + "1", Root + "/Images/map.png", "Lên <b>tuyến số 10</b>", "S01 - S02");
        foreach (var page in new[] { "CaptureM", "ShareM" })
            Assert.Contains($"src='../../fb-pics-shared/{id}1", Page($"/BUS.GUI/MobileWebPackage/{page}.aspx"));
        // The mobile visitor's latest TakePicture, S01 - S02, is what the capture control now
        // shows.
        Assert.Equal("S01 - S02", Text("PCWebPackage.WC_CaptureUI", "getDivTieuDe"));
        Assert.Equal(1L, Scalar($"select count(*) from user_log where facebook_id = '{id}1'"));
    }

    [Fact]
    public void MessagesFromEachPageReachTheMailServer()
    {
        var pages = new[] { ("PCWebPackage.DefaultU", "/BUS.GUI/PCWebPackage/Default.aspx"),
            ("MobileWebPackage.DefaultM", "/BUS.GUI/MobileWebPackage/default.aspx"), ("MobileWebPackage.EmailM", "/BUS.GUI/MobileWebPackage/EmailM.aspx") };
        var mark = DateTime.Now.Ticks.ToString();
        foreach (var (type, path) in pages)
        {
            Page(path);
            Assert.True(Call(type, "SendingMail", "an@example.vn", "contact.sender@mailer.example", "Nguyễn Văn An", $"{type} {mark}").GetBoolean());
        }
        // A message with no text still answers true. Lacking mark, it is not counted below.
        Assert.True(Call("MobileWebPackage.EmailM", "SendingMail", "an@example.vn", "contact.sender@mailer.example", "Nguyễn Văn An", "").GetBoolean());

        string[] received = [];
        // Polls up to 60 times, 500 ms apart (about 30 s), until one .txt per page carries this
        // run's mark. Line ends are made "\n" so the body checks below match.
        for (var i = 0; i < 60 && received.Length < pages.Length; i++, Thread.Sleep(500))
            received = Directory.GetFiles(Folder(".run/mail"), "*.txt").Select(f => File.ReadAllText(f).Replace("\r\n", "\n")).Where(m => m.Contains(mark)).ToArray();
        Assert.Equal(pages.Length, received.Length);
        foreach (var (type, _) in pages)
            Assert.Contains(received, m => m.Contains("From: Nguyễn Văn An\nEmail: an@example.vn\nQuestion: \n" + type + " " + mark));

        // with the mail server down the page is told that nothing was sent; the server is started again as start.sh does
        var pid = Folder(".run/smtp.pid");
        // Ends the mail server whose process id start-up wrote to smtp.pid, and waits for it to
        // exit.
        using (var smtp = System.Diagnostics.Process.GetProcessById(int.Parse(File.ReadAllText(pid)))) { smtp.Kill(); smtp.WaitForExit(); }
        try
        {
            Assert.False(Call("MobileWebPackage.EmailM", "SendingMail", "an@example.vn", "contact.sender@mailer.example", "Nguyễn Văn An", mark).GetBoolean());
        }
        finally
        {
            var run = Folder(".run");
            // Runs in finally, so the server comes back even if the assertion fails. The new
            // process id is written over the old one.
            File.WriteAllText(pid, System.Diagnostics.Process.Start("dotnet", $"{run}/smtp/Smtp.dll 2525 {run}/mail {run}/certs/cert.pem {run}/certs/key.pem").Id.ToString());
            // Waits up to 100 tries 200 ms apart, about 20 s, until port 2525 accepts a
            // connection.
            for (var (up, i) = (false, 0); !up && i < 100; i++, Thread.Sleep(200))
                try { new System.Net.Sockets.TcpClient("127.0.0.1", 2525).Dispose(); up = true; } catch (System.Net.Sockets.SocketException) { }
        }
    }
}
