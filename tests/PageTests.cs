/*
 * End-to-end tests that start the site once, rebuild its SQLite file before each test and drive
 * the review page with raw HTTP requests, checking both the returned HTML and the stored rows. One
 * HttpClient per test instance carries the session from sign-in through later postbacks. Post
 * rebuilds each form from the previous response, so the calls in a test must follow the page's own
 * order.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Drives the page as a browser does, on the site that start.sh serves, over a database made fresh per test.
public class PageTests
{
    /// <summary>
    /// Climbs from the usual bin/configuration/framework output folder to the repository root.
    /// </summary>
    static readonly string Src = Path.GetFullPath(AppContext.BaseDirectory + "../../../../src/");
    const string Site = "http://127.0.0.1:8089/", Page = Site + "FrmtsbInspect_tsbInspect/Default.aspx?MenuID=M1";
    const string Keys = "INSERT INTO vw_InspectData(tsbYear,tsbApplyNo,tsbApplySeq,tsbDecideNo,tsbDecideSeq";
    /// <summary>
    /// Runs once before the first test; the tests take the site as reachable once the script exits.
    /// </summary>
    static PageTests() { Run("sh", "../start.sh", "8089"); }
    readonly HttpClient web = new();

    static string Run(string cmd, params string[] args)
    {
        var p = Process.Start(new ProcessStartInfo(cmd, args) { WorkingDirectory = Src, RedirectStandardOutput = true })!;
        // Reading all output before WaitForExit keeps a full pipe from stalling the child process.
        string o = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return o;
    }

    /// <summary>
    /// The database path is relative to Src; sqlite3 prints rows pipe-separated, one per line, as
    /// in "1|1|1000".
    /// </summary>
    static string Sql(params string[] sql) => Run("sqlite3", ["App_Data/tsbInspect.db", .. sql]);

    // User 1 may use M1; plans of 115 and 114; items 1 (A-001, unit D1), 2 (B-002), 3 (A-003); reviews as (item, flag).
    static void Db(string more = "", params (int, string)[] reviews)
    {
        File.Delete(Src + "App_Data/tsbInspect.db");
        // Extra SQL goes in after the seed rows. Each review pair becomes a tsbInspect row under
        // the same key, so (3, "1") stores (115,3,1,1,1) with flag '1'.
        Sql(".read App_Data/schema.sql", "INSERT INTO sysMenuBase VALUES('M1',1,'A');INSERT INTO codDepartName VALUES('D1','資訊處');"
            + "INSERT INTO codPlanCode VALUES(115,'P1','計畫一'),(114,'P0','舊計畫');" + Keys + ",tsbApplyWordNum,tsbWorkUnitNo,核定金額) VALUES"
            + "(115,1,1,1,1,'A-001','D1',1000),(115,2,1,1,1,'B-002','D2',2000),(115,3,1,1,1,'A-003','D2',3000);" + more
            + string.Concat(reviews.Select(r => $"{Keys.Replace("vw_InspectData", "tsbInspect")},tsbAuditFlag) VALUES(115,{r.Item1},1,1,1,'{r.Item2}');")));
    }

    /// <summary>
    /// The redirect to ReturnUrl is followed, so the result is the page's HTML; only SysNo 1 has a
    /// menu row for M1.
    /// </summary>
    Task<string> SignIn(int sysNo) => web.GetStringAsync($"{Site}stubs/SignIn.aspx?SysNo={sysNo}&Year=115&ReturnUrl={Uri.EscapeDataString(Page)}");

    // Posts the form back with its hidden and text fields; check boxes are unticked unless set.
    async Task<string> Post(string html, params (string, string)[] set)
    {
        var f = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]+>"))
            if (!Regex.IsMatch(m.Value, "checkbox|submit")) f[A(m.Value, "name")] = WebUtility.HtmlDecode(A(m.Value, "value"));
        foreach (var (k, v) in set) f[k] = v;
        return await (await web.PostAsync(Page, new FormUrlEncodedContent(f))).Content.ReadAsStringAsync();
    }

    static string A(string tag, string a) => Regex.Match(tag, $" {a}=\"([^\"]*)\"").Groups[1].Value;

    /// <summary>
    /// Row 1 is ctl02 because the header row takes ctl01; this single-digit form holds only up to
    /// row 8.
    /// </summary>
    static string Chk(int row, string c) => $"GridView1$ctl0{row + 1}$chk_{c}";

    [Fact]
    public async Task Enter_NeedsPermission_ListsDefaultYearPlans()
    {
        Db();
        string html = await SignIn(2);
        Assert.Contains("您沒有權限進入此單元。", html);
        Assert.DoesNotContain("GridView1", html);
        html = await SignIn(1);
        Assert.Contains("計畫一", html);
        Assert.DoesNotContain("舊計畫", html);
    }

    [Fact]
    public async Task Search_FiltersByNumberAndStatus_KeptForLaterVisits()
    {
        // A-001 has no review and so counts as 'N', and B-002 fails the number filter, which
        // leaves A-003.
        Db("", (2, "1"), (3, "1"));
        await Post(await SignIn(1), ("txttsbApplyWordNum", "A-"), ("ddlStatus", "1"), ("btnSearch", ""));
        string html = await web.GetStringAsync(Page);
        Assert.Contains("value=\"A-\"", html);
        Assert.Contains("A-003", html);
        Assert.DoesNotContain("A-001", html);
        Assert.DoesNotContain("B-002", html);
    }

    [Fact]
    public async Task Clear_EmptiesCriteria_ListsAll()
    {
        Db();
        string html = await Post(await SignIn(1), ("txttsbApplyWordNum", "A-"), ("btnSearch", ""));
        html = await Post(html, ("btnSearchClear", ""));
        Assert.DoesNotContain("value=\"A-\"", html);
        Assert.Contains("B-002", html);
    }

    [Fact]
    public async Task Rows_ShowStoredReviewAndUnitName()
    {
        Db("", (1, "1"), (2, "0"));
        string html = await SignIn(1);
        Assert.Contains(Chk(1, "yes") + "\" checked", html);
        Assert.Contains(Chk(2, "no") + "\" checked", html);
        Assert.Contains("<td>資訊處</td>", html);
    }

    [Fact]
    public async Task Save_AddsChangesDeletes_AllOrNothing()
    {
        Db("", (3, "1"));
        string html = await Post(await SignIn(1), (Chk(1, "yes"), "on"), (Chk(2, "no"), "on"), (Chk(3, "no"), "on"), ("btnSave", ""));
        Assert.Contains("資料更新成功！", html);
        // New reviews take tsbMoney from the approved amount, while item 3's existing row keeps
        // its empty tsbMoney.
        Assert.Equal("1|1|1000\n2|0|2000\n3|0|\n", Sql("SELECT tsbApplyNo,tsbAuditFlag,tsbMoney FROM tsbInspect"));
        // Posting with no box ticked deletes every review.
        html = await Post(html, ("btnSave", ""));
        Assert.Equal("", Sql("SELECT * FROM tsbInspect"));
        // With item 2 gone from the view, the next save fails and nothing from it is stored.
        Sql("DELETE FROM vw_InspectData WHERE tsbApplyNo=2");
        Assert.Contains("儲存失敗", await Post(html, (Chk(1, "yes"), "on"), (Chk(2, "yes"), "on"), ("btnSave", "")));
        Assert.Equal("", Sql("SELECT * FROM tsbInspect"));
    }

    [Fact]
    public async Task Paging_PageSizeFromSettings()
    {
        // Adds items 4 to 12, twelve in all, so the default page size of 10 leaves a second page.
        Db($"WITH RECURSIVE n(i) AS (SELECT 4 UNION SELECT i+1 FROM n WHERE i<12) {Keys}) SELECT 115,i,1,1,1 FROM n;");
        string html = await SignIn(1);
        Assert.Equal(10, Regex.Matches(html, "chk_yes\"").Count);
        Assert.Contains("Page$2", html);
        File.WriteAllText(Src + "App_Data/Default.xml", "<DefaultPageSettingViewModel><PageSize>5</PageSize></DefaultPageSettingViewModel>");
        try { Assert.Equal(5, Regex.Matches(await web.GetStringAsync(Page), "chk_yes\"").Count); }
        finally { File.Delete(Src + "App_Data/Default.xml"); }
    }
}
