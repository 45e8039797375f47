/*
 * Tests the SignalR hubs and the Telegram bot through the in-memory test server. Connect opens a
 * long-polling connection to a hub, sending the token either in the query string or through the
 * access token provider. It registers a handler for each client event in Events, and each handler
 * queues the event name with its JSON arguments. Users are added with a permission and logged in
 * to get tokens, and SignalRContext.clientUserss is polled until their connections are registered.
 * Telegram traffic goes through a fake server at TelegramUrl: Tell injects a chat message and
 * waits for the bot's replies, which Sent reads back.
 */
using System.Collections.Concurrent;
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SignalRModel;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;

namespace IXSAVIO.Tests;

[Collection("api")]
public class HubsTests(ApiFixture api)
{
    /// <summary>
    /// The reply the bot is expected to send a chat it has no configuration for, compared verbatim.
    /// </summary>
    const string Activation = "مع اول تعامل مع التيليجرام برجاء التواصل مع المبرمج لتفعيل الخدمة";

    /// <summary>
    /// Maps each client event name to its argument count. Connect registers a handler with exactly
    /// that many JsonElement parameters, so a name or count that differs from what a hub sends
    /// leaves that event unrecorded.
    /// </summary>
    static readonly Dictionary<string, int> Events = new()
    {
        ["reciveMessage"] = 3, ["reciveNotification"] = 1, ["recivefromconsole"] = 3, ["logout"] = 0,
        ["reciveChangeLogNewNumber"] = 1, ["reciveUpdateAllDailyVisitsCount"] = 1, ["reciveFollowUpResultForVisit"] = 1,
        ["noDesktopAppConnected"] = 1, ["printbc"] = 1, ["printbcByData"] = 1, ["printReceipt"] = 1, ["createandopen"] = 1,
        ["openfile"] = 1, ["opencollectionfiles"] = 1, ["openfiles"] = 1,
        ["ReceiveMessage"] = 2, ["addNewMessageToPage"] = 2, ["addNewLogToMainLog"] = 4, ["OpenFileWithPC"] = 4,
    };

    record Client(HubConnection Hub, ConcurrentQueue<(string Name, JsonElement[] Args)> Got)
    {
        /// <summary>
        /// Event names in arrival order, used for exact sequence comparisons.
        /// </summary>
        public List<string> Names => Got.Select(g => g.Name).ToList();
    }

    async Task<Client> Connect(string hub, string token = null, bool header = false)
    {
        var got = new ConcurrentQueue<(string, JsonElement[])>();
        // With header false, the token goes in the access_token query parameter. With header true,
        // the URL carries none and the token comes from AccessTokenProvider instead.
        var hubConnection = new HubConnectionBuilder().WithUrl(api.Server.BaseAddress + "hubs/" + hub + (token != null && !header ? "?access_token=" + token : ""), o =>
        {
            // The test server's handler routes requests to the in-memory host. Long polling runs
            // over plain HTTP requests, which that handler carries.
            o.HttpMessageHandlerFactory = _ => api.Server.CreateHandler();
            o.Transports = HttpTransportType.LongPolling;
            if (header)
                o.AccessTokenProvider = () => Task.FromResult(token);
        }).Build();
        foreach (var (name, count) in Events)
            hubConnection.On(name, Enumerable.Repeat(typeof(JsonElement), count).ToArray(), (args, _) => { got.Enqueue((name, args.Cast<JsonElement>().ToArray())); return Task.CompletedTask; }, null);
        await hubConnection.StartAsync();
        return new Client(hubConnection, got);
    }

    int AddUser()
    {
        using var db = api.Db();
        var user = new user { username = "hub" + Guid.NewGuid().ToString("N")[..8], userpass = "pw", userfname = "hub", Active = true };
        db.users.Add(user);
        db.SaveChanges();
        // The new user is given the permission whose code is "localhost". First throws if no such
        // permission exists.
        db.A_UserPermissions.Add(new A_UserPermission { UserID = user.userid, PermissionID = db.A_Permissions.First(p => p.PermissionCode == "localhost").PermissionID });
        db.SaveChanges();
        return user.userid;
    }

    string Token(int userId, bool isDesktop)
    {
        using var db = api.Db();
        // Every added user has the password "pw". isDesktop selects a desktop or web login, which
        // shows later as two device types on the same user.
        return api.Login(db.users.First(u => u.userid == userId).username, "pw", isDesktop).Token;
    }

    /// <summary>
    /// Returns once done reports true under Eventually's retries, and fails the test otherwise.
    /// </summary>
    static void WaitFor(Func<bool> done) => Assert.True(ApiFixture.Eventually(done, d => d));

    [Fact]
    public async Task AuthHubReachesTheConnectionsEachMethodNames()
    {
        // The fixture's user is user 1, one of the admins that sendLogMessage notifies.
        string me = api.UserId.ToString(), other = AddUser().ToString();
        // The desktop session for the fixture user sends its token in the header rather than the
        // query string.
        var desktop = await Connect("auth", api.Login(ApiFixture.UserName, ApiFixture.Password, true).Token, header: true);
        // A desktop alone: notifyapp finds no web app to tell.
        await desktop.Hub.InvokeAsync("notifyapp", "print", desktop.Hub.ConnectionId, "p1", "p2");
        var web = await Connect("auth", api.Login(ApiFixture.UserName, ApiFixture.Password, false).Token);
        var otherWeb = await Connect("auth", Token(int.Parse(other), false));
        // Waits for three connections in all: my desktop and web sessions plus the other user's
        // web session.
        WaitFor(() => SignalRContext.clientUserss.ToList().Where(c => c.UserId == me || c.UserId == other).Sum(c => c.ConnectionsIds.Count) == 3);

        // The other user sends me a chat message, which reaches my web session, and a series of
        // print and file commands, each of which reaches only my desktop session.
        await otherWeb.Hub.InvokeAsync("SendMessage", "hello", me, other, "other");
        await otherWeb.Hub.InvokeAsync("printBarcode", "V1", me);
        await otherWeb.Hub.InvokeAsync("printBarcodeByData", new List<KO_GetVisitBarcodes> { new() }, me);
        await otherWeb.Hub.InvokeAsync("printReceipt", "V1", me);
        await otherWeb.Hub.InvokeAsync("createCustomerFile", "C1", me);
        await otherWeb.Hub.InvokeAsync("openfile", "F1", me);
        await otherWeb.Hub.InvokeAsync("opencollectionfiles", new OpenCollectionFiles { From = 1, To = 3 }, me);
        await otherWeb.Hub.InvokeAsync("openfiles", new List<string> { "F1", "F2" }, me);
        // The other user has only a web session, so this openfile reaches no desktop, and my web
        // session gets noDesktopAppConnected instead.
        await web.Hub.InvokeAsync("openfile", "F1", other);
        // With a web session now present, notifyapp relays its three string arguments to my web
        // session as recivefromconsole.
        await desktop.Hub.InvokeAsync("notifyapp", "print", desktop.Hub.ConnectionId, "p1", "p2");
        // These three calls broadcast to every connection, including the sender's, so all three
        // sessions receive them.
        await otherWeb.Hub.InvokeAsync("setNumberForAll", 5);
        await otherWeb.Hub.InvokeAsync("updateDailyVisitsCount", 7);
        await otherWeb.Hub.InvokeAsync("setFollowUpResultForVisit", "V1", 2);
        var note = "note " + Guid.NewGuid();
        // The note is later expected among the messages the fake Telegram server received for chat
        // 1000.
        await otherWeb.Hub.InvokeAsync("sendLogMessage", note);
        var logDate = new DateTime(2001, 2, 3, 4, 5, 6);
        // logRouting stores an operation log for the other user at the given client time, with the
        // serialised parameters as its description.
        await otherWeb.Hub.InvokeAsync("logRouting", new LogParameters { CurrentUserId = int.Parse(other), ClientDateTime = logDate, PageId = PageEnum.Dashboard });
        // Another user's logout leaves my sessions; my own logs them out.
        await otherWeb.Hub.InvokeAsync("logout", me);
        Assert.Contains(SignalRContext.clientUserss.ToList(), c => c.UserId == me);
        // My own logout sends logout to both my sessions and takes me out of the registry, which
        // the last check below confirms.
        await web.Hub.InvokeAsync("logout", me);

        // The sequences must match exactly. Web gets the message, the missing-desktop notice and
        // the console relay, then the broadcasts, the notification and logout. Desktop gets the
        // seven commands, the broadcasts and logout. The other web session gets only the
        // broadcasts.
        string[] all = ["reciveChangeLogNewNumber", "reciveUpdateAllDailyVisitsCount", "reciveFollowUpResultForVisit"];
        var forWeb = new[] { "reciveMessage", "noDesktopAppConnected", "recivefromconsole" }.Concat(all).Concat(["reciveNotification", "logout"]).ToList();
        var forDesktop = new[] { "printbc", "printbcByData", "printReceipt", "createandopen", "openfile", "opencollectionfiles", "openfiles" }.Concat(all).Append("logout").ToList();
        WaitFor(() => web.Got.Count >= forWeb.Count && desktop.Got.Count >= forDesktop.Count && otherWeb.Got.Count >= all.Length);
        // A short pause after the counts are reached gives any extra event time to arrive, so the
        // exact comparisons would catch it.
        await Task.Delay(300);
        Assert.Equal(forWeb, web.Names);
        Assert.Equal(forDesktop, desktop.Names);
        Assert.Equal(all, otherWeb.Names);
        // SendMessage's arguments arrive reordered: sender ID, then sender name, then text.
        Assert.Equal([other, "other", "hello"], web.Got.First().Args.Select(a => a.GetString()));
        Assert.Equal(["print", "p1", "p2"], web.Got.First(g => g.Name == "recivefromconsole").Args.Select(a => a.GetString()));
        Assert.Equal(["F1", "F2"], desktop.Got.First(g => g.Name == "openfiles").Args[0].EnumerateArray().Select(a => a.GetString()));
        // The collection range arrives with camel-case property names, so To is read as "to".
        Assert.Equal(3, desktop.Got.First(g => g.Name == "opencollectionfiles").Args[0].GetProperty("to").GetInt32());
        Assert.DoesNotContain(SignalRContext.clientUserss.ToList(), c => c.UserId == me);

        Assert.Contains(await Sent(), m => m.GetProperty("chat_id").ToString() == "1000" && m.GetProperty("text").GetString() == note);
        using var db = api.Db();
        // Polling reuses the one open context. The description must hold the numeric PageId as
        // serialised JSON.
        Assert.Contains(ApiFixture.Eventually(() => db.OperationLogs.Where(l => l.CreatedBy == int.Parse(other) && l.CreatedAt == logDate).ToList(), l => l.Count > 0),
            l => l.FullDesctiption.Contains("\"PageId\":" + (int)PageEnum.Dashboard));
        foreach (var c in new[] { web, desktop, otherWeb })
            await c.Hub.DisposeAsync();
    }

    [Fact]
    public async Task ChatHubBroadcastsToEveryConnection()
    {
        // The chat hub accepts connections without a token.
        var first = await Connect("chat");
        var second = await Connect("chat");

        await first.Hub.InvokeAsync("SendMessage", "u", "m");
        await first.Hub.InvokeAsync("Send", "n", "m");
        // InvokeCoreAsync passes eleven arguments as one array. The broadcast keeps only the first
        // four, with the date reduced to its time of day.
        await first.Hub.InvokeCoreAsync("AddingLog", ["red", new DateTime(2024, 1, 2, 13, 14, 15), "log", 3, "d", "c", 1, "t", "f", "o", "lab"]);
        await first.Hub.InvokeAsync("OpenFileWindowsWithPC", "PC1", 4, "Q1", "lab");

        string[] expected = ["ReceiveMessage", "addNewMessageToPage", "addNewLogToMainLog", "OpenFileWithPC"];
        // Every connection, the sender's included, gets all four events in the same order.
        WaitFor(() => first.Got.Count >= 4 && second.Got.Count >= 4);
        Assert.Equal(expected, first.Names);
        Assert.Equal(expected, second.Names);
        Assert.Equal(["red", "13:14:15", "log", "3"], second.Got.ElementAt(2).Args.Select(a => a.ToString()));
        Assert.Equal(["PC1", "4", "Q1", "lab"], second.Got.ElementAt(3).Args.Select(a => a.ToString()));
        await first.Hub.DisposeAsync();
        await second.Hub.DisposeAsync();
    }

    [Fact]
    public async Task HubClientRouteListsAndDropsAUsersConnections()
    {
        int userId = AddUser();
        var web = await Connect("auth", Token(userId, false));
        var desktop = await Connect("auth", Token(userId, true), header: true);
        // One user's web and desktop sessions share one registry entry holding two connections.
        WaitFor(() => SignalRContext.clientUserss.ToList().Any(c => c.UserId == userId.ToString() && c.ConnectionsIds.Count == 2));

        var listed = (await api.Client.GetFromJsonAsync<JsonElement>("/api/HubClient")).EnumerateArray().Single(c => c.GetProperty("userId").GetString() == userId.ToString());
        // The two sessions report device types 0 and 1. Sorting makes the listing order
        // irrelevant.
        Assert.Equal([0, 1], listed.GetProperty("connectionsIds").EnumerateArray().Select(c => c.GetProperty("connectionDeviceType").GetInt32()).Order());
        // Posting the user ID drops all of that user's connections and returns true. The second
        // post finds nothing and returns false.
        Assert.True(await (await api.Client.PostAsync($"/api/HubClient?UserId={userId}", null)).Content.ReadFromJsonAsync<bool>());
        Assert.DoesNotContain((await api.Client.GetFromJsonAsync<JsonElement>("/api/HubClient")).EnumerateArray(), c => c.GetProperty("userId").GetString() == userId.ToString());
        Assert.False(await (await api.Client.PostAsync($"/api/HubClient?UserId={userId}", null)).Content.ReadFromJsonAsync<bool>());
        await web.Hub.DisposeAsync();
        await desktop.Hub.DisposeAsync();
    }

    async Task<List<JsonElement>> Sent()
    {
        using var http = new HttpClient();
        // The fake Telegram server's /_sent returns every message the bot has sent, under result.
        return (await http.GetFromJsonAsync<JsonElement>(api.TelegramUrl + "/_sent")).GetProperty("result").EnumerateArray().ToList();
    }

    async Task<List<JsonElement>> Tell(long chatId, string text, int answers)
    {
        using var http = new HttpClient();
        // Counting this chat's messages before injecting lets only the replies to the new message
        // be returned. answers is how many replies to wait for.
        int before = (await Sent()).Count(m => m.GetProperty("chat_id").GetInt64() == chatId);
        (await http.PostAsJsonAsync(api.TelegramUrl + "/_inject", new { chat_id = chatId, username = "chat" + chatId, text })).EnsureSuccessStatusCode();
        var sent = ApiFixture.Eventually(() => Sent().Result.Where(m => m.GetProperty("chat_id").GetInt64() == chatId).ToList(), s => s.Count >= before + answers);
        return sent.Skip(before).ToList();
    }

    [Fact]
    public async Task TelegramBotActivatesAChatThenAnswersItsMenus()
    {
        // A random chat ID keeps this chat's configuration row and messages apart from other runs
        // on the same database.
        long chatId = Random.Shared.NextInt64(1_000_000, 9_000_000_000);
        using (var db = api.Db())
        {
            // Two cash rows in drawer 7: 250 dated now and 175 dated three days ago at noon, so
            // the day menus must tell them apart.
            db.CASHERS.Add(new CASHER { DOCID = "TG" + chatId, CYEAR = DateTime.Now.Year, PID = 5, DOCDATE = DateTime.Now, DOCSERIAL = 1, BOXID = 1, CREATED_AT = DateTime.Now,
                CREATED_BY = api.UserId, DOCTYPE = 2, DrawerID = 7, ORIGINAL_DATE = DateTime.Now, THEVALUE = 250 });
            db.CASHERS.Add(new CASHER { DOCID = "TGE" + chatId, CYEAR = DateTime.Now.Year, PID = 5, DOCDATE = DateTime.Today.AddDays(-3).AddHours(12), DOCSERIAL = 2, BOXID = 1,
                CREATED_AT = DateTime.Now, CREATED_BY = api.UserId, DOCTYPE = 2, DrawerID = 7, ORIGINAL_DATE = DateTime.Now, THEVALUE = 175 });
            db.SaveChanges();
        }

        // The first /start from an unknown chat draws three replies, all the activation text, plus
        // a notice to chat 1000 naming the chat's username and message.
        var first = await Tell(chatId, "/start", 3);
        Assert.All(first, m => Assert.Equal(Activation, m.GetProperty("text").GetString()));
        WaitFor(() => Sent().Result.Any(m => m.GetProperty("chat_id").ToString() == "1000" && m.GetProperty("text").GetString() == $"User > chat{chatId}| Message/start"));
        using (var db = api.Db())
        {
            // First contact stored a configuration row holding the chat ID with no user. A second
            // /start before linking gets a different, fixed reply.
            var config = db.TConfigs.Single(t => t.TConfigObj.Contains(chatId.ToString()));
            Assert.Null(config.TUserID);
            Assert.Equal("نـأسف ليس لديك اي صلاحيات للتعامل مع التيليجرام", (await Tell(chatId, "/start", 1)).Single().GetProperty("text").GetString());
            // Linking the row to a user and name lets the next /start open the menu.
            config.TUserID = api.UserId;
            config.TConfigUName = "tester";
            db.SaveChanges();
        }

        var menu = (await Tell(chatId, "/start", 1)).Single();
        Assert.Equal("قم بإختـيار من القائمة", menu.GetProperty("text").GetString());
        Assert.Equal(["كل تفاصيل اليوم", "الادراج", "الفروع", "اوقات اخري"],
            menu.GetProperty("reply_markup").GetProperty("keyboard")[0].EnumerateArray().Select(b => b.GetProperty("text").GetString()));
        // The day summary must show the 250 taken today in both asserted lines. A net of 250 shows
        // that the older 175 is excluded.
        var today = (await Tell(chatId, "كل تفاصيل اليوم", 1)).Single().GetProperty("text").GetString();
        Assert.Contains(" ---- فرع طلعت حرب ---- " + Environment.NewLine + Environment.NewLine + "تحصيل ديون 250", today);
        Assert.Contains("الصـافي 250", today);
        var drawer = (await Tell(chatId, "الدرج السابع", 1)).Single().GetProperty("text").GetString();
        Assert.Contains("اجمالي حساب الدرج 250", drawer);
        Assert.Contains(" تحصيل دين  ", drawer);
        var branches = (await Tell(chatId, "الفروع", 1)).Single().GetProperty("reply_markup").GetProperty("keyboard")[0];
        Assert.Contains("فرع طلعت حرب", branches.EnumerateArray().Select(b => b.GetProperty("text").GetString()));
        Assert.Contains("250", (await Tell(chatId, "فرع طلعت حرب", 1)).Single().GetProperty("text").GetString());
        // The other-days menu has eight buttons, the last being today as dd-MM-yyyy. Counting back
        // from index 7, days[4] is three days earlier, the day of the 175 row, and its report
        // excludes today's 250.
        var days = (await Tell(chatId, "اوقات اخري", 1)).Single().GetProperty("reply_markup").GetProperty("keyboard")[0]
            .EnumerateArray().Select(b => b.GetProperty("text").GetString()).ToList();
        Assert.Equal(8, days.Count);
        Assert.Equal("Date " + DateTime.Today.ToString("dd-MM-yyyy"), days.Last());
        var earlier = (await Tell(chatId, days[4], 1)).Single().GetProperty("text").GetString();
        Assert.Contains(" ---- فرع طلعت حرب ---- " + Environment.NewLine + Environment.NewLine + "تحصيل ديون 175", earlier);
        Assert.DoesNotContain("250", earlier);
    }
}
