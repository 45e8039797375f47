/*
 * Integration tests that seed visit rows straight into the database through the fixture's context,
 * then call the monitor routes over the shared HTTP client and check both the JSON answers and the
 * rows left behind. Each test takes a fresh branch number from NewBranch and works on a fixed day,
 * so any list it reads holds only its own visits plus decoys placed on the neighbouring branch, on
 * another day or in another state. Visit and Req write and reread REQ rows, each with its own
 * short-lived context, while Post asserts a success status and returns the body as a JsonElement.
 * Two tests call the business classes directly instead of a route: one to write page-visit logs
 * and one for the branch statistics.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Tests;

/// <summary>Sampling, review, revision and WhatsApp monitors, the WhatsApp outbox, the operation events and the dashboard statistics.</summary>
[Collection("api")]
public class MonitorsTests(ApiFixture api)
{
    /// <summary>
    /// Every monitor visit is dated on this day, and each request's range runs from its midnight to
    /// the next midnight, so visits seeded at Day.AddDays(-3), -1 or +2 fall outside the range and
    /// act as decoys.
    /// </summary>
    static readonly DateTime Day = new(2031, 3, 10, 9, 0, 0);
    /// <summary>
    /// Starts at a random multiple of ten between 1,000,000 and 9,999,990, so separate runs against
    /// the same database are unlikely to pick the same branches.
    /// </summary>
    static int lastBranch = Random.Shared.Next(100_000, 1_000_000) * 10;

    /// <summary>
    /// Steps atomically by ten, so each call owns a block of ten numbers. For example, a start of
    /// 3,000,000 gives 3,000,010 for a test's visits, 3,000,011 (branch + 1) for its decoys, and
    /// 3,000,020 for the next call.
    /// </summary>
    static int NewBranch() => Interlocked.Add(ref lastBranch, 10);

    /// <summary>Seeds a visit (REQ row) of the branch on the date, as the visits screen would have written it.</summary>
    string Visit(int branch, DateTime date, Action<REQ> set = null, params int[] testCodes)
    {
        // The id is "M" plus twelve hex characters, and the delivery and creation dates equal the
        // visit date. The random day serial lies in 1..998. The set action runs after these
        // defaults, so it can override any of them, as one test does with DaySerial.
        var req = new REQ { DOCID = "M" + Guid.NewGuid().ToString("N")[..12], PID = branch, DOCDATE = date, CREATED_AT = date, DELVDATE = date, DaySerial = Random.Shared.Next(1, 999), CUSTNAME = "زائر" };
        set?.Invoke(req);
        using var db = api.Db();
        db.REQs.Add(req);
        // Adds one REQDET row per test code, with the same visit id, branch and date; with no
        // codes the visit gets no tests.
        foreach (var code in testCodes)
            db.REQDETs.Add(new REQDET { DOCID = req.DOCID, TESTCODE = code, PID = branch, DOCDATE = date, DEVDATE = date });
        // The row is saved before returning, so the API, which reads through its own context,
        // already sees it.
        db.SaveChanges();
        return req.DOCID;
    }

    /// <summary>
    /// Rereads the row with a new context so that values the API wrote are seen; Single throws if
    /// the visit does not exist.
    /// </summary>
    REQ Req(string visitId)
    {
        using var db = api.Db();
        return db.REQs.Single(r => r.DOCID == visitId);
    }

    /// <summary>
    /// Uses the fixture's client unless another one, logged in as a different user, is passed. On a
    /// non-success status the test fails with the response body as its message.
    /// </summary>
    async Task<JsonElement> Post(string route, object body, HttpClient client = null)
    {
        var response = await (client ?? api.Client).PostAsJsonAsync(route, body);
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// Web defaults let the camel-cased JSON property names bind to the result classes.
    /// </summary>
    async Task<List<T>> List<T>(string route, object body) => (await Post(route, body)).Deserialize<List<T>>(JsonSerializerOptions.Web);

    /// <summary>
    /// As these tests use it, Type 1 pulls the sample, Type 2 pulls the second sample and Type 11
    /// undoes the pull. The client time is two hours after Day, which is the value later expected
    /// in pull_at.
    /// </summary>
    Task<JsonElement> Sampling(string visitId, int type, int userId) =>
        Post("/Sampling/SamplingOperations", new { VisitId = visitId, Type = type, CurrentUserId = userId, ClientDateTime = Day.AddHours(2) });

    [Fact]
    public async Task SamplingMonitorListsTheVisitsStillToPullAndEachPullChangesIt()
    {
        var branch = NewBranch();
        var secondTest = Random.Shared.Next(100_000, 1_000_000);
        using (var db = api.Db())
        {
            // Registers a random test code as one that needs a second pull, so a visit that
            // contains it stays on the monitor after its first pull.
            db.PullSecondTests.Add(new PullSecondTest { Testcode = secondTest, TestCap = "GTT-2h" });
            db.SaveChanges();
        }
        // Only once and twice should be listed; the other three are already pulled by another
        // user, three days earlier, or on the neighbouring branch.
        var once = Visit(branch, Day);
        var twice = Visit(branch, Day.AddHours(1), null, secondTest);
        Visit(branch, Day, r => r.pull = api.UserId + 1);
        Visit(branch, Day.AddDays(-3));
        Visit(branch + 1, Day);
        var range = new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchId = branch };

        // The expected order, once before twice, follows their times: Day, then one hour later.
        Assert.Equal([once, twice], (await List<AK_SamplingData_Result>("/Sampling/LoadAllSampling", range)).Select(v => v.VisitId));

        var pulled = await Sampling(once, 1, api.UserId);
        Assert.Equal("success", pulled.GetProperty("result").GetString());
        Assert.Equal(1, pulled.GetProperty("visitCount").GetInt32());
        Assert.Equal("success", (await Sampling(twice, 1, api.UserId)).GetProperty("result").GetString());
        // After both first pulls, once leaves the list, while twice stays with its puller and
        // NeedPullSecond set because its second test is still pending.
        var left = Assert.Single(await List<AK_SamplingData_Result>("/Sampling/LoadAllSampling", range));
        Assert.Equal((twice, api.UserId, true), (left.VisitId, left.PullBy, left.NeedPullSecond));
        Assert.Equal((api.UserId, Day.AddHours(2)), (Req(once).pull, Req(once).pull_at));

        // Recording the second pull takes the last visit off the list, and the visit keeps
        // PULLSECOND 1 and the user who pulled it.
        Assert.Equal("success", (await Sampling(twice, 2, api.UserId)).GetProperty("result").GetString());
        Assert.Empty(await List<AK_SamplingData_Result>("/Sampling/LoadAllSampling", range));
        Assert.Equal((1, api.UserId), (Req(twice).PULLSECOND, Req(twice).pullsecond_by));

        // Undoing the first pull puts once back on the monitor and clears its pull user.
        var undone = await Sampling(once, 11, api.UserId);
        Assert.Equal(("success", 11, 1), (undone.GetProperty("result").GetString(), undone.GetProperty("samplingType").GetInt32(), undone.GetProperty("visitCount").GetInt32()));
        Assert.Equal([once], (await List<AK_SamplingData_Result>("/Sampling/LoadAllSampling", range)).Select(v => v.VisitId));
        Assert.Null(Req(once).pull);
        // Polls until two logs mention once, one for the pull and one for the undo; both must
        // carry the same page and data type ids.
        var logs = ApiFixture.Eventually(() => { using var db = api.Db(); return db.OperationLogs.Where(l => l.ObjectDetails.Contains(once)).ToList(); }, l => l.Count == 2);
        Assert.All(logs, l => Assert.Contains("\"PageId\":2,\"DataType\":49", l.FullDesctiption));
    }

    [Fact]
    public async Task AVisitPulledByAnotherUserIsNeitherPulledNorUnpulled()
    {
        // The visit is already pulled by a user other than the caller.
        var visit = Visit(NewBranch(), Day, r => r.pull = api.UserId + 1);

        // Both pulling and undoing answer "thief" and leave the other user's pull in place.
        Assert.Equal("thief", (await Sampling(visit, 1, api.UserId)).GetProperty("result").GetString());
        Assert.Equal("thief", (await Sampling(visit, 11, api.UserId)).GetProperty("result").GetString());
        Assert.Equal(api.UserId + 1, Req(visit).pull);
    }

    [Fact]
    public async Task ASamplingOperationWithoutUserOrOnAnUnknownVisitFails()
    {
        var visit = Visit(NewBranch(), Day);

        // A user id of 0 and an unknown visit id both answer "faild", and the real visit stays
        // unpulled.
        Assert.Equal("faild", (await Sampling(visit, 1, 0)).GetProperty("result").GetString());
        Assert.Equal("faild", (await Sampling("NO-SUCH-VISIT", 1, api.UserId)).GetProperty("result").GetString());
        Assert.Null(Req(visit).pull);
    }

    [Fact]
    public async Task ReviewMonitorListsThePrintedVisitsNotReviewedYetOfTheBranches()
    {
        // Two branches, so the request covers a list of branches rather than a single one.
        var (branch, other) = (NewBranch(), NewBranch());
        // Only printed visits (Quest7) that are not yet reviewed (Quest5) should be listed. The
        // decoys below are already reviewed, not printed, on a branch not asked for, or two days
        // later.
        var toReview = Visit(branch, Day, r => r.Quest7 = true);
        var inOther = Visit(other, Day.AddHours(3), r => r.Quest7 = true);
        Visit(branch, Day, r => { r.Quest7 = true; r.Quest5 = true; r.tzrf = 7; });
        Visit(branch, Day, r => r.Quest7 = false);
        Visit(branch + 1, Day, r => r.Quest7 = true);
        Visit(branch, Day.AddDays(2), r => r.Quest7 = true);
        var model = new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchIDs = new[] { branch, other } };

        var listed = await List<AK_Review_Result>("/Review/GetAllReview", model);
        // Results are ordered by time: the visit on branch at Day comes before the visit on other
        // three hours later.
        Assert.Equal([(toReview, branch), (inOther, other)], listed.Select(v => (v.VisitId, v.BranchId)));

        // Marking sets Quest5 and stores the marking user in tzrf, as checked two lines below.
        var review = new ReviewParameter { VisitsId = [toReview], Review = true, UserId = api.UserId, ClientDate = Day.AddHours(5) };
        Assert.Equal("Review Success", (await Post("/Visit/MarkReview", review))[0].GetProperty("messages")[0].GetString());
        Assert.Equal([inOther], (await List<AK_Review_Result>("/Review/GetAllReview", model)).Select(v => v.VisitId));
        Assert.Equal((true, api.UserId), (Req(toReview).Quest5, Req(toReview).tzrf));

        // Cancelling the same visit puts it back on the monitor, so both visits are listed again.
        review.Review = false;
        Assert.Equal("Reviewed Canceled", (await Post("/Visit/MarkReview", review))[0].GetProperty("messages")[0].GetString());
        Assert.Equal(2, (await List<AK_Review_Result>("/Review/GetAllReview", model)).Count);
    }

    [Fact]
    public async Task RevisionMonitorListsTheReadyVisitsNotPrintedYetAndShowsTheReasonGiven()
    {
        var branch = NewBranch();
        // computerin_by comes back as ResultReadyBy. Only this ready, unprinted visit is listed;
        // the decoys are not ready, already printed, a day earlier, or on the neighbouring branch.
        var ready = Visit(branch, Day, r => r.computerin_by = 5);
        Visit(branch, Day);
        Visit(branch, Day, r => { r.computerin_by = 5; r.Quest7 = true; });
        Visit(branch, Day.AddDays(-1), r => r.computerin_by = 5);
        Visit(branch + 1, Day, r => r.computerin_by = 5);
        var model = new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchIDs = new[] { branch } };

        var listed = Assert.Single(await List<AK_Revision_Result>("/Revision/GetAllRevision", model));
        Assert.Equal((ready, (int?)5, (string)null), (listed.VisitId, listed.ResultReadyBy, listed.RevisionReason));

        // The reason is stored in the visit's a44 column and is read back as RevisionReason.
        var updated = await Post("/Revision/UpdateReason", new { VisitId = ready, Reason = "عينة متحللة", CurrentUserId = api.UserId, ClientDateTime = Day });
        Assert.Equal((int)ResultResponseEnum.Success, updated.GetProperty("result").GetInt32());
        Assert.Equal("عينة متحللة", Req(ready).a44);
        Assert.Equal("عينة متحللة", Assert.Single(await List<AK_Revision_Result>("/Revision/GetAllRevision", model)).RevisionReason);
    }

    [Fact]
    public async Task WhatsappMonitorListsThePrintedVisitsNotSentYetAndMarkingOneTakesItOff()
    {
        var branch = NewBranch();
        var customer = "MC" + Guid.NewGuid().ToString("N")[..10];
        using (var db = api.Db())
        {
            // This customer row supplies the name, mobile and file code (ename) shown for the
            // visit whose CUSTCODE points to it.
            db.CUSTOMERS.Add(new CUSTOMER { CUSTCODE = customer, CUSTNAME = "سارة", CUSTMOB = "0599000111", ename = "F-17" });
            db.SaveChanges();
        }
        var plain = Visit(branch, Day, r => { r.Quest7 = true; r.CUSTCODE = customer; });
        var deal = Visit(branch, Day.AddHours(1), r => { r.Quest7 = true; r.DEELID = 3; });
        var later = Visit(branch, Day.AddHours(2), r => { r.Quest7 = true; r.LATER = 50; });
        // Decoys: already sent (WhatsApp_by set), not printed, and on the neighbouring branch.
        Visit(branch, Day, r => { r.Quest7 = true; r.WhatsApp_by = 9; });
        Visit(branch, Day, r => r.Quest7 = false);
        Visit(branch + 1, Day, r => r.Quest7 = true);
        // Deal visits and visits with money left still appear here, because WithDeel and WithLater
        // are not sent.
        var model = new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchIDs = new[] { branch }, IsPrinted = true, IsSentByWhatsapp = false };

        var listed = await List<AK_Whatsapp_result>("/Whatsapp/GetAllWhatsappNeededVisits", model);
        Assert.Equal([plain, deal, later], listed.Select(v => v.VisitId));
        Assert.Equal(("سارة", "0599000111", "F-17", true), (listed[0].CustomerName, listed[0].Mobile, listed[0].FileCode, listed[0].Printed));

        // The answer holds one entry per visit id, each with a list of messages, and the visit's
        // WhatsApp_by becomes the marking user.
        var marked = await Post("/Visit/MarkWhatsApp", new MarkWhatsAppParameters { VisitsId = [plain], WhatsappCheck = true, WhatsAppBy = api.UserId, ClientDateTime = Day });
        Assert.Equal("WhatsappSuccess", Assert.Single(marked.EnumerateArray()).GetProperty("messages")[0].GetString());
        Assert.Equal([deal, later], (await List<AK_Whatsapp_result>("/Whatsapp/GetAllWhatsappNeededVisits", model)).Select(v => v.VisitId));
        Assert.Equal(api.UserId, Req(plain).WhatsApp_by);
    }

    [Fact]
    public async Task AVisitWithNoPrintedFlagIsAnsweredNotPrintedAndTheOthersAreStillMarked()
    {
        var branch = NewBranch();
        var printed = Visit(branch, Day, r => r.Quest7 = true);
        // Quest7 is left null, and the day serial is set to the branch number so the quick code
        // below can name this visit by serial and date.
        var unflagged = Visit(branch, Day, r => r.DaySerial = branch);

        // Each visit gets its own answer, so the answers are keyed by visit id and not read by
        // position.
        var marked = await Post("/Visit/MarkWhatsApp", new MarkWhatsAppParameters { VisitsId = [printed, unflagged], WhatsappCheck = true, WhatsAppBy = api.UserId, ClientDateTime = Day });
        var answers = marked.EnumerateArray().ToDictionary(v => v.GetProperty("visitId").GetString(), v => v.GetProperty("messages")[0].GetString());
        Assert.Equal(("WhatsappSuccess", "Not Print"), (answers[printed], answers[unflagged]));
        Assert.Equal((api.UserId, (int?)null), (Req(printed).WhatsApp_by, Req(unflagged).WhatsApp_by));

        // The quick code is the day serial, then w, then day, month and year separated by w. The
        // same unflagged visit is answered Not Print on this route as well.
        var quickCode = await Post("/Search/QuickCode", new { QuicCodeString = $"{branch}w{Day.Day}w{Day.Month}w{Day.Year}", ClientDate = Day });
        Assert.Equal(("WhatsappDeliver", "Not Print"), (quickCode.GetProperty("Operation").GetString(), quickCode.GetProperty("Result").GetString()));
    }

    [Fact]
    public async Task WhatsappFiltersLeftNullApplyNoConditionAndFalseLeavesOutDealsAndLater()
    {
        var branch = NewBranch();
        var plain = Visit(branch, Day, r => r.Quest7 = true);
        var deal = Visit(branch, Day.AddHours(1), r => { r.Quest7 = true; r.DEELID = 3; });
        var later = Visit(branch, Day.AddHours(2), r => { r.Quest7 = true; r.LATER = 50; });
        var sent = Visit(branch, Day.AddHours(3), r => { r.Quest7 = true; r.WhatsApp_by = 9; });
        var unprinted = Visit(branch, Day.AddHours(4));

        // With the flag filters left null, no condition applies, so all five visits come back in
        // time order, including the sent and unprinted ones.
        var all = await List<AK_Whatsapp_result>("/Whatsapp/GetAllWhatsappNeededVisits", new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchIDs = new[] { branch } });
        Assert.Equal([plain, deal, later, sent, unprinted], all.Select(v => v.VisitId));
        // Whatsapp carries the sender id stored in WhatsApp_by.
        Assert.Equal(9, all[3].Whatsapp);

        var narrowed = await List<AK_Whatsapp_result>("/Whatsapp/GetAllWhatsappNeededVisits",
            new { DateFrom = Day.Date, DateTo = Day.Date.AddDays(1), BranchIDs = new[] { branch }, IsPrinted = true, WithDeel = false, WithLater = false });
        // WithDeel and WithLater set to false drop the deal visit and the visit with money left,
        // and IsPrinted drops the unprinted one. The sent visit stays because IsSentByWhatsapp is
        // left null.
        Assert.Equal([plain, sent], narrowed.Select(v => v.VisitId));
    }

    [Fact]
    public async Task SendingAWhatsappMessagePutsItInTheOutbox()
    {
        // A random recipient lets the outbox row be found by MessageTo alone.
        var to = "9705" + Random.Shared.Next(10_000_000, 99_999_999);

        var sent = await Post("/SendWhatsapp/SendWhatsappMessage", new { MessageTo = to, MessageBody = "نتيجتك جاهزة", ImageURl = "http://127.0.0.1/r.png", Type = 2 });

        Assert.True(sent.GetBoolean());
        using var db = api.Db();
        var queued = Assert.Single(db.MessageQueues.Where(m => m.MessageTo == to));
        // The queued row keeps the body, image and type from the request, with channel id 1 and
        // IsSended false.
        Assert.Equal(("نتيجتك جاهزة", "http://127.0.0.1/r.png", 1, 2, false), (queued.MessageBody, queued.ImageURL, queued.ChannelID, queued.Type, queued.IsSended));
    }

    [Fact]
    public async Task WhatsappTemplatesAreStoredAndReturnedAtLogin()
    {
        // Two different values in turn show that the second call replaces the stored setting
        // rather than keeping the first.
        foreach (var templates in new[] { "[{\"name\":\"ready\",\"text\":\"" + Guid.NewGuid() + "\"}]", "[{\"name\":\"ready\",\"text\":\"" + Guid.NewGuid() + "\"}]" })
        {
            var updated = await Post("/SendWhatsapp/UpdateWhatsAppTemplates", new { WhatsAppTemplates = templates });

            Assert.Equal((int)ResultResponseEnum.Success, updated.GetProperty("result").GetInt32());
            using (var db = api.Db())
                Assert.Equal(templates, db.Settings.Single(s => s.SettingKey == "WhatsAppTemplates").SettingValue);
            // A login that asks for addons returns the stored templates, so clients get the new
            // value at their next login.
            Assert.Equal(templates, api.Login(ApiFixture.UserName, ApiFixture.Password, false, addons: true).LoginAddons.WhatsAppTemplates);
        }
    }

    [Fact]
    public async Task OperationEventsListWhatWasDoneOnAPageAndTheUsersMostVisitedPages()
    {
        // A new user is created so that its events and page counts are separate from the fixture
        // user's; it is given the permission whose code is "localhost".
        var name = "events" + Guid.NewGuid().ToString("N")[..8];
        using (var db = api.Db())
        {
            var user = new user { username = name, userpass = ApiFixture.Password, userfname = "مستخدم", Active = true };
            db.users.Add(user);
            db.SaveChanges();
            db.A_UserPermissions.Add(new A_UserPermission { UserID = user.userid, PermissionID = db.A_Permissions.First(p => p.PermissionCode == "localhost").PermissionID });
            db.SaveChanges();
        }
        var client = api.CreateClient();
        // A separate client carrying this user's token, so the message sent below is logged under
        // the new user.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", api.Login(name, ApiFixture.Password, false).Token);
        int userId;
        using (var db = api.Db())
            userId = db.users.Single(u => u.username == name).userid;
        // Page visits as AuthHub.logRouting writes them: six pages, visited 6, 5, 4, 3, 2 and 1 times.
        var pages = new[] { PageEnum.Visit, PageEnum.Dashboard, PageEnum.AKWhatsappMonitor, PageEnum.Doctors, PageEnum.PriceList, PageEnum.Membership };
        // Page i is written pages.Length - i times at minute i*10+n, which gives 6+5+4+3+2+1 = 21
        // logs that never share a time.
        for (int i = 0; i < pages.Length; i++)
            for (int n = 0; n < pages.Length - i; n++)
            {
                var visit = new LogParameters { PageId = pages[i], CurrentUserId = userId, ClientDateTime = Day.AddMinutes(i * 10 + n) };
                using var db = api.Db();
                // Writes each log through LoggingBLL with the Bool data type, the same way page
                // visits are logged, instead of through a route.
                await new LoggingBLL(db).SaveOperationLog(visit.CurrentUserId, LogHandler.LogHandlerFunc(visit.PageId, LogDataTypeEnum.Bool, visit), visit.ClientDateTime, visit);
            }
        var to = "9706" + Random.Shared.Next(10_000_000, 99_999_999);
        // This send is the only non-Bool event expected for the user on the WhatsApp monitor page.
        Assert.True((await Post("/SendWhatsapp/SendWhatsappMessage", new { MessageTo = to, MessageBody = "hi", Type = 1 }, client)).GetBoolean());

        // Polls the page's events until one from the new user appears.
        var events = ApiFixture.Eventually(() => client.GetFromJsonAsync<List<KHA_LoadPageEvent>>($"/OperationEvents/LoadPageEvents?PageId={(int)PageEnum.AKWhatsappMonitor}").Result,
            e => e.Any(x => x.UserId == userId));
        var sent = Assert.Single(events, e => e.UserId == userId);
        Assert.Equal((name, (int)LogDataTypeEnum.SendMessage), (sent.UserName, sent.DataType));
        // No Bool entries are listed, so the page-visit logs written above are kept out of the
        // page events.
        Assert.DoesNotContain(events, e => e.DataType == (int)LogDataTypeEnum.Bool);

        // With UserId 0 the test expects the calling user's pages, because the counts checked are
        // the new user's.
        var most = await client.GetFromJsonAsync<List<KHA_LoadMost5PageVisit>>("/OperationEvents/LoadMost5PageVisit?UserId=0");
        // The top five of six pages, most visited first: Visit 6, Dashboard 5 and so on down to
        // PriceList 2; Membership, visited once, is cut.
        Assert.Equal(pages.Take(5).Select((p, i) => ((int)p, 6 - i)), most.Select(m => (m.PageId, m.VisitCount)));
        // The Visit page's last log is i=0, n=5, so LastVisit is Day plus 5 minutes.
        Assert.Equal(Day.AddMinutes(5), most[0].LastVisit);
    }

    [Fact]
    public void ABranchWithExpensesButNoDashboardRowsGetsItsExpenseAndNetCards()
    {
        // The statistics are computed for every branch, so the day is one no other test writes to.
        var branch = NewBranch();
        // A random day within a ten-year span that no other test uses, so the one-hour window
        // around it holds only this branch's rows.
        var day = new DateTime(2044, 1, 1).AddDays(Random.Shared.Next(3650));
        using (var db = api.Db())
        {
            db.Pranches.Add(new Branch { PID = branch, PNAME = "فرع المصروفات", created_at = day, modify_at = day });
            // A single payment of doc type 8 and value 150 is the branch's only row on that day.
            db.PAYMENTS.Add(new PAYMENT { DOCID = "E" + Guid.NewGuid().ToString("N")[..12], PID = branch, DOCTYPE = 8, DOCDATE = day, THEVALUE = 150 });
            db.SaveChanges();
        }
        using var statistics = api.Db();
        // The window is one hour either side of the day's midnight, and Single checks that only
        // this branch reports anything in it.
        var entry = Assert.Single(new StatisticsBLL(statistics).GetAllDataByBranch(new GetStatisticsByBranchRequest { DateFrom = day.AddHours(-1), DateTo = day.AddHours(1), Branch = (BranchEnum)branch }));
        Assert.Equal("فرع المصروفات", entry.BranchName);
        // The first card carries the 150 expense and the second carries -150, the net figure when
        // there is no income.
        Assert.Equal([(8, 150), (12222206, -150)], entry.Details.Select(d => (d.Type, (int)d.Total)));
    }
}
