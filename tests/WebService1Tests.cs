/*
 * Exercises a running ASMX service over HTTP: each test posts a form-encoded request to a
 * WebService1.asmx method, then checks the reply body, a file the call writes under src, or text
 * added to a mail log.
 */
using Xunit;

// Calls the service that ./start runs, as a client does
public class WebService1Tests
{
    static readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://localhost:8080/") };
    /// <summary>
    /// Four levels up from the test output directory, used as the repository root.
    /// </summary>
    static readonly string root = Path.Combine(AppContext.BaseDirectory, "../../../..");

    static async Task<string> Post(string method, string form = "")
    {
        var response = await client.PostAsync("WebService1.asmx/" + method, new StringContent(form, null, "application/x-www-form-urlencoded"));
        // Fails the test on any non-success status before the body is read.
        Assert.True(response.IsSuccessStatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    static async Task<string> Written(string file, string method, string form = "")
    {
        file = Path.Combine(root, "src", file);
        // Deleting first means the read afterwards sees only this call's output; File.Delete does
        // nothing if the file is absent.
        File.Delete(file);
        await Post(method, form);
        return File.ReadAllText(file);
    }

    [Fact]
    public async Task StartRegistersWebApiRoutes()
    {
        var response = await client.GetAsync("api/values");
        Assert.Contains("No type was found that matches the controller named 'values'.", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task HelloWorld() =>
        Assert.Contains("<string xmlns=\"http://tempuri.org/\">Hello World</string>", await Post("HelloWorld"));

    [Fact]
    public async Task TestWritesConfigIni() =>
        Assert.Equal("Test0101010\n", await Written("C:\\users\\someuser\\Desktop\\test\\config.ini", "test"));

    [Fact]
    public async Task CreateCSVWritesOneLine() =>
        Assert.Equal("x,\"y \"\"z\"\",\",3\n", await Written("C:\\temp\\test.csv", "CreateCSV", "a=x&b=y+%22z%22,&c=3"));

    [Fact]
    public async Task SendEmailReachesTheStandIn()
    {
        var log = Path.Combine(root, "stubs/mail.log");
        var before = File.ReadAllText(log).Length;
        await Post("SendEmail");
        // Only text appended after the recorded length counts as this call's mail.
        var mail = File.ReadAllText(log).Substring(before);
        Assert.Contains("To: recipient@company.example", mail);
        Assert.Contains("Subject: Hello", mail);
    }
}
