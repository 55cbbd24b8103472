using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

// The site keeps a visitor's state (the sign-in, the loaded lists) in the visitor's session, and the tests are one
// visitor: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the running site (./start.sh with tests/seed.sql) over HTTP as its pages' scripts do: page loads, form posts
// and the Ajax calls of the pages' classes.
static class Site
{
    public const string Root = "http://127.0.0.1:8080";
    public const string PC = "PCWebPackage.DefaultU", Admin = "AdminPackage.DefaultA";
    /// <summary>
    /// Replaced by AsAnotherVisitor. Each client keeps its own cookies and so its own session.
    /// </summary>
    static HttpClient Http = NewVisitor();

    /// <summary>
    /// With redirects off, tests see the 302 answers of sign-in and of the guarded pages.
    /// </summary>
    static HttpClient NewVisitor() => new(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Root), Timeout = TimeSpan.FromMinutes(5) };

    // Steps taken by another visitor (a session of its own), after which the tests' visitor goes on.
    public static void AsAnotherVisitor(Action steps)
    {
        var first = Http;
        Http = NewVisitor();
        // The first visitor is restored even when the steps fail.
        try { steps(); } finally { Http = first; }
    }

    public static HttpResponseMessage Get(string path) => Http.GetAsync(path).Result;

    public static string Page(string path)
    {
        var response = Get(path);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }

    // Type.method(args) as a page's script calls it: the answer, {value, error}.
    public static JsonElement Answer(string type, string method, params object[] args)
    {
        // The arguments go as a positional JSON array.
        var body = new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json");
        var response = Http.PostAsync($"/ajax/BusMapProject.BUS.GUI.{type},BusMapProject.ashx?method={method}", body).Result;
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }

    // The answer's value, the test failing on its error.
    public static JsonElement Call(string type, string method, params object[] args)
    {
        var answer = Answer(type, method, args);
        Assert.True(answer.GetProperty("error").ValueKind == JsonValueKind.Null, answer.GetProperty("error").ToString());
        return answer.GetProperty("value");
    }

    /// <summary>
    /// Gives a string value's raw text and a number's digits.
    /// </summary>
    public static string Text(string type, string method, params object[] args) => Call(type, method, args).ToString();

    public static string[] List(string type, string method, params object[] args) =>
        Call(type, method, args).EnumerateArray().Select(e => e.ToString()).ToArray();

    // A form of the page posted back with its hidden fields.
    public static HttpResponseMessage PostBack(string path, HttpContent form) => Http.PostAsync(path, form).Result;

    public static IEnumerable<KeyValuePair<string, string>> HiddenFields(string html) =>
        Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .Select(m => KeyValuePair.Create(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));

    public static HttpResponseMessage SignIn(string user, string password)
    {
        // The page's hidden fields must go back with the form for the postback to be accepted.
        var fields = HiddenFields(Page("/BUS.GUI/AdminPackage/LoginUI.aspx")).Append(KeyValuePair.Create("username", user))
            .Append(KeyValuePair.Create("password", password));
        return PostBack("/BUS.GUI/AdminPackage/LoginUI.aspx", new FormUrlEncodedContent(fields));
    }

    public static string AdminView(string viewtype)
    {
        // A redirect is the successful sign-in; a wrong password answers 200.
        Assert.Equal(HttpStatusCode.Redirect, SignIn("user", "user").StatusCode);
        return Page("/BUS.GUI/AdminPackage/DefaultA.aspx?viewtype=" + viewtype);
    }

    public static object Scalar(string sql)
    {
        using var connection = new NpgsqlConnection("Host=127.0.0.1;Username=busmap;Password=busmap;Database=busmap");
        connection.Open();
        return new NpgsqlCommand(sql, connection).ExecuteScalar();
    }

    // The project's folder, where the site (site/) and the started services' files (.run/) are.
    public static string Folder(string name)
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "BusMapProject.csproj"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, name);
    }
}
