/*
 * Drives the user, permission, profile and chat endpoints of the API hosted by the shared fixture,
 * checking both the JSON replies and the rows left in the database. NewUser inserts uniquely named
 * users straight into the database. ClientOf grants such a user the "localhost" permission and
 * logs it in, giving an HttpClient of its own. Get and Post go through the fixture's shared client
 * and block on their tasks. The profile test also writes into the web root folder and removes the
 * file again. The chat test opens a SignalR hub connection with a user's token.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Model.Model;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;

namespace IXSAVIO.Tests;

/// <summary>
/// The "api" collection makes xUnit give every class in it the same ApiFixture instance. It also
/// runs those classes one after another rather than in parallel.
/// </summary>
[Collection("api")]
public class UsersTests(ApiFixture api)
{
    /// <summary>
    /// These are the codes the user and permission endpoints put in the "result" property of their
    /// reply. A refusal still arrives with an HTTP success status, as RenamingAMissingUserFails
    /// shows.
    /// </summary>
    const int Success = 0, Failed = 1;

    /// <summary>
    /// Inserts an active user without going through the API. The username is "u" plus the first 12
    /// hex digits of a fresh GUID, so users from different tests and runs don't collide. The
    /// returned entity carries the userid filled in by SaveChanges.
    /// </summary>
    user NewUser(string fname)
    {
        using var db = api.Db();
        var user = new user { username = "u" + Guid.NewGuid().ToString("N")[..12], userpass = "pw", userfname = fname, Active = true };
        db.users.Add(user);
        db.SaveChanges();
        return user;
    }

    /// <summary>A client logged in as a user of its own (the login needs the "localhost" permission).</summary>
    HttpClient ClientOf(user user)
    {
        // First throws if no permission has the code "localhost". The grant is saved, and its
        // context disposed, before the login below.
        using (var db = api.Db())
        {
            db.A_UserPermissions.Add(new A_UserPermission { UserID = user.userid, PermissionID = db.A_Permissions.First(p => p.PermissionCode == "localhost").PermissionID });
            db.SaveChanges();
        }
        var client = api.CreateClient();
        // Only the login's token is kept, as the Bearer header of this new client. The fixture's
        // shared Client is left as it was.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", api.Login(user.username, user.userpass, false).Token);
        return client;
    }

    /// <summary>
    /// GetFromJsonAsync throws on a non-success status, so an HTTP error fails the calling test.
    /// </summary>
    JsonElement Get(string url) => api.Client.GetFromJsonAsync<JsonElement>(url).Result;

    int Post(string url, object body)
    {
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        // Throwing here keeps an HTTP error from being read as a result code.
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<JsonElement>().Result.GetProperty("result").GetInt32();
    }

    [Fact]
    public void ListedUserIsRenamed()
    {
        var user = NewUser("قبل");
        // The list reports the user's userfname as userNameAr.
        Assert.Contains(Get("/User/GetAllUsers").EnumerateArray(), u => u.GetProperty("userId").GetInt32() == user.userid && u.GetProperty("userNameAr").GetString() == "قبل");

        Assert.Equal(Success, Post("/User/UpdateUserName", new { UserId = user.userid, UserNameEn = "After", UserNameAr = "بعد" }));

        var listed = Get("/User/GetAllUsers").EnumerateArray().Single(u => u.GetProperty("userId").GetInt32() == user.userid);
        Assert.Equal("After", listed.GetProperty("userNameEn").GetString());
        Assert.Equal("بعد", listed.GetProperty("userNameAr").GetString());
        // Renaming leaves the login name untouched.
        Assert.Equal(user.username, listed.GetProperty("userName").GetString());
        using var db = api.Db();
        var stored = db.users.Single(u => u.userid == user.userid);
        // The English name goes to UserNameEn, while the Arabic one overwrites userfname, the same
        // column the list reads.
        Assert.Equal(("After", "بعد"), (stored.UserNameEn, stored.userfname));
    }

    [Fact]
    public void RenamingAMissingUserFails()
    {
        // No user has id -5. The endpoint answers with result 1 rather than an error status, which
        // Post would turn into an exception.
        Assert.Equal(Failed, Post("/User/UpdateUserName", new { UserId = -5, UserNameEn = "x", UserNameAr = "x" }));
    }

    [Fact]
    public void AddedPermissionIsListed()
    {
        var code = "perm-" + Guid.NewGuid().ToString("N")[..8];
        Assert.Equal(Success, Post("/Permissions/AddNewPermission", new { PermissionName = "name " + code, PermissionDetails = "details", PermissionCode = code }));

        Assert.Contains(Get("/Permissions/GetAllPermissions").EnumerateArray(), p => p.GetProperty("permissionCode").GetString() == code);
        using var db = api.Db();
        var stored = db.A_Permissions.Single(p => p.PermissionCode == code);
        Assert.True(stored.isAcive);
        // Adding a permission also writes exactly one grant row for it, with UserID 0 rather than
        // the calling user.
        Assert.Equal(new[] { 0 }, db.A_UserPermissions.Where(up => up.PermissionID == stored.PermissionID).Select(up => up.UserID).ToArray());
    }

    [Fact]
    public void PermissionIsGrantedToAUserAndTakenAway()
    {
        var code = "grant-" + Guid.NewGuid().ToString("N")[..8];
        // The result is not checked here. If the permission was not stored, the Single below fails
        // instead.
        Post("/Permissions/AddNewPermission", new { PermissionName = "name " + code, PermissionDetails = "details", PermissionCode = code });
        int permissionId;
        using (var db = api.Db())
            permissionId = db.A_Permissions.Single(p => p.PermissionCode == code).PermissionID;
        var user = NewUser("موظف");
        // Each list holds every permission, or every user, with an isGranted flag, so Single finds
        // the row even before any grant exists.
        bool ForUser() => Get($"/UserPermissions/GetAllUserPermissions?EmployeeUserId={user.userid}").EnumerateArray()
            .Single(p => p.GetProperty("permissionID").GetInt32() == permissionId).GetProperty("isGranted").GetBoolean();
        bool ForPermission() => Get($"/UserPermissions/GetAllPermissionUsers?permissionId={permissionId}").EnumerateArray()
            .Single(u => u.GetProperty("userid").GetInt32() == user.userid).GetProperty("isGranted").GetBoolean();
        Assert.False(ForUser());
        Assert.False(ForPermission());

        // The array is the permission's whole new set of users. It keeps user 0 next to the new
        // user, and the user-0 row is checked again at the end.
        Assert.Equal(Success, Post("/UserPermissions/AddUsersOnPermission", new { PermissionId = permissionId, AllNewUpdatedUsers = new[] { 0, user.userid } }));
        Assert.True(ForUser());
        Assert.True(ForPermission());
        using (var db = api.Db())
            Assert.Equal(new[] { permissionId }, db.A_UserPermissions.Where(up => up.UserID == user.userid).Select(up => up.PermissionID).ToArray());

        // An empty array replaces the user's whole set of permissions, which takes the grant away
        // again.
        Assert.Equal(Success, Post("/UserPermissions/AddPermissionsOnUser", new { UserId = user.userid, AllNewUpdatedPermission = new int[0] }));
        Assert.False(ForUser());
        Assert.False(ForPermission());
        using (var db = api.Db())
        {
            Assert.False(db.A_UserPermissions.Any(up => up.UserID == user.userid));
            // Only the named user's rows go; the user-0 row for the permission stays.
            Assert.True(db.A_UserPermissions.Any(up => up.UserID == 0 && up.PermissionID == permissionId));
        }
    }

    [Fact]
    public async Task ProfileSettingsLastOperationAndImage()
    {
        var user = NewUser("ملف");
        var client = ClientOf(user);
        var settings = "{\"theme\":\"" + Guid.NewGuid().ToString("N") + "\"}";

        // No user id is sent, so the settings saved are those of the user this client is logged in
        // as.
        var saved = await client.PostAsJsonAsync("/Profile/UpdateUserAppSettings", new { UserAppSettings = settings });
        Assert.Equal(Success, (await saved.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("result").GetInt32());
        Assert.Equal(settings, await client.GetStringAsync("/Profile/GetUserAppSettings"));
        using (var db = api.Db())
            Assert.Equal(settings, db.users.Single(u => u.userid == user.userid).UserAppSettings);
        // Splitting {"theme":"<guid>"} on '"' gives {, theme, :, <guid> and }, so index 3 is the
        // GUID. The operation log must hold exactly one entry mentioning it, and is read through
        // ApiFixture.Eventually with that condition.
        var last = ApiFixture.Eventually(() => client.GetFromJsonAsync<JsonElement>("/Profile/GetLastOperationForUser").Result,
            l => l.GetArrayLength() == 1 && l[0].GetProperty("objectDetails").GetString().Contains(settings.Split('"')[3]));
        Assert.Contains("\"PageId\"", last[0].GetProperty("fullDesctiption").GetString());
        Assert.False(string.IsNullOrEmpty(last[0].GetProperty("time").GetString()));

        var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
        // The query names another user: the image is still the caller's own.
        var userId = "test" + Guid.NewGuid().ToString("N")[..8];
        // The expected folder is Upload/UserImage under the web root, followed by the lab id in
        // lower case.
        var folder = Path.Combine(api.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "Upload/UserImage", ApiFixture.LabId.ToLower());
        var file = Path.Combine(folder, "User_" + user.userid + ".png");
        try
        {
            // The body is the base64 text of the bytes, sent as a JSON string. The reply "1" marks
            // success.
            var written = await client.PostAsJsonAsync($"/Profile/UpdateProfileImage?secretLabId={ApiFixture.LabId}&userId={userId}", Convert.ToBase64String(image));
            Assert.Equal("1", await written.Content.ReadAsStringAsync());
            Assert.Equal(image, File.ReadAllBytes(file));
            Assert.False(File.Exists(Path.Combine(folder, "User_" + userId + ".png")));
        }
        finally
        {
            // File.Delete does not throw for a missing file, so both paths are cleared whether or
            // not the asserts passed.
            File.Delete(file);
            File.Delete(Path.Combine(folder, "User_" + userId + ".png"));
        }
    }

    [Fact]
    public async Task ProfileImageOutsideTheImageFolderIsRefused()
    {
        // With secretLabId "..", the path Upload/UserImage/.. would resolve to Upload itself. So
        // the request must get 400, and no User_x.png may appear in Upload.
        var response = await api.Client.PostAsJsonAsync("/Profile/UpdateProfileImage?secretLabId=..&userId=x", Convert.ToBase64String(new byte[] { 1 }));
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.False(File.Exists(Path.Combine(api.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "Upload", "User_x.png")));
    }

    [Fact]
    public async Task ChatListMarksOnlineTheUsersWithAnOpenHubConnection()
    {
        var online = NewUser("متصل");
        var offline = NewUser("غير متصل");
        // ClientOf grants "localhost" and logs the user in; only its token is kept, to
        // authenticate the hub.
        var token = ClientOf(online).DefaultRequestHeaders.Authorization.Parameter;
        var hub = new HubConnectionBuilder().WithUrl(api.Server.BaseAddress + "hubs/auth?access_token=" + token, o =>
        {
            // Requests reach the in-memory test server through its handler, and the transport is
            // fixed to long polling rather than negotiated.
            o.HttpMessageHandlerFactory = _ => api.Server.CreateHandler();
            o.Transports = HttpTransportType.LongPolling;
        }).Build();
        await hub.StartAsync();
        // Every chat user appears once in the list, whether online or not.
        JsonElement Listed(user user) => Get("/ChatUsers/GetAllChatUsers").EnumerateArray().Single(u => u.GetProperty("userid").GetInt32() == user.userid);

        // The flag is read through ApiFixture.Eventually with the condition that it is true.
        Assert.True(ApiFixture.Eventually(() => Listed(online).GetProperty("isOnline").GetBoolean(), o => o));
        Assert.False(Listed(offline).GetProperty("isOnline").GetBoolean());
        Assert.Equal("غير متصل", Listed(offline).GetProperty("userfname").GetString());
        await hub.DisposeAsync();
        // Once the hub is disposed, the same user's flag is expected to turn false.
        Assert.False(ApiFixture.Eventually(() => Listed(online).GetProperty("isOnline").GetBoolean(), o => !o));
    }
}
