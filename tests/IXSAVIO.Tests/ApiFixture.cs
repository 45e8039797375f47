/*
 * Gives the tests one running API on its own new PostgreSQL database. The constructor creates the
 * database and loads the procedures script. It then points the lab connection string and the
 * Telegram base URL (an in-process Telegram-style server) at them through environment variables,
 * and only after that builds the host with the first client. Finally it seeds one user with one
 * permission through the context, logs in and keeps the bearer token on Client. Dispose stops both
 * hosts and drops the database.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using Microsoft.AspNetCore.Mvc.Testing;
using Npgsql;

namespace IXSAVIO.Tests;

/// <summary>
/// Starts the API in process against a fresh stand-in database (a new PostgreSQL database with the procedures loaded),
/// adds a first user through the context as the README says, and logs in through /Secuirty/Authenticate.
/// The Telegram stand-in runs beside it (TelegramUrl); the API's bot and notifications talk to it.
/// </summary>
public class ApiFixture : WebApplicationFactory<Program>
{
    public const string LabId = "LAB-LOCAL";
    public const string UserName = "tester";
    public const string Password = "secret";
    public string ConnectionString { get; }
    public HttpClient Client { get; }
    public int UserId { get; }
    public string TelegramUrl { get; }
    readonly Microsoft.AspNetCore.Builder.WebApplication telegram;

    public ApiFixture()
    {
        // Five levels up from the test output folder
        // (tests/IXSAVIO.Tests/bin/<configuration>/<framework>) reaches the folder that holds both
        // projects.
        var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        using var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(root, "IXSAVIO.App/appsettings.json")));
        var builder = new NpgsqlConnectionStringBuilder(settings.RootElement.GetProperty("Labs").GetProperty(LabId).GetProperty("SystemConectionString").GetString());
        // Ten lowercase hex characters keep the name a valid unquoted identifier and unique per
        // run; the CREATE runs on the database named in appsettings, before the builder is
        // switched to the new one.
        var database = "ixsavio_test_" + Guid.NewGuid().ToString("N")[..10];
        Execute(builder.ConnectionString, $"CREATE DATABASE {database}");
        builder.Database = database;
        ConnectionString = builder.ConnectionString;
        Execute(ConnectionString, File.ReadAllText(Path.Combine(root, "IXSAVIO.Model/Database/procedures.sql")));
        // Set before CreateClient below, because the factory builds the host on the first client;
        // double underscores are the environment form of the nested Labs key read above.
        Environment.SetEnvironmentVariable($"Labs__{LabId}__SystemConectionString", ConnectionString);
        (telegram, TelegramUrl) = TelegramStandIn.BotApi.Start().Result;
        Environment.SetEnvironmentVariable("Telegram__BaseUrl", TelegramUrl);

        Client = CreateClient();
        using (var db = Db())
        {
            var user = new user { username = UserName, userpass = Password, userfname = "مختبر", Active = true };
            db.users.Add(user);
            var permission = new A_Permission { PermissionCode = "localhost", PermissionName = "login", isAcive = true };
            db.A_Permissions.Add(permission);
            db.SaveChanges();
            // Needs a second SaveChanges because it uses the ids the first one generated.
            db.A_UserPermissions.Add(new A_UserPermission { UserID = user.userid, PermissionID = permission.PermissionID });
            db.SaveChanges();
            UserId = user.userid;
        }
        var login = Login(UserName, Password, false);
        Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.Token);
    }

    public MELMEBEXContext Db() => new MELMEBEXContext();

    public LoginResponse Login(string username, string password, bool isDesktop, bool addons = false)
    {
        // A new client, so the login request never carries the bearer header later set on Client.
        var response = CreateClient().PostAsJsonAsync("/Secuirty/Authenticate",
            new LoginRequest { username = username, password = password, labid = LabId, IsDesktop = isDesktop, addons = addons }).Result;
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<LoginResponse>().Result;
    }

    /// <summary>Waits for what an action writes after it returned (fire-and-forget logs).</summary>
    public static T Eventually<T>(Func<T> read, Func<T, bool> done)
    {
        var value = read();
        // Polls up to 100 times, 100 ms apart (about ten seconds), and returns the last value even
        // if done never held, so the caller must still assert on it.
        for (int i = 0; i < 100 && !done(value); i++)
        {
            Thread.Sleep(100);
            value = read();
        }
        return value;
    }

    protected override void Dispose(bool disposing)
    {
        // The API host goes first and the pools are cleared so no connection holds the database;
        // the drop runs from postgres because a connection can't drop its own database, and FORCE
        // ends any session still open.
        base.Dispose(disposing);
        telegram.StopAsync().Wait();
        telegram.DisposeAsync().AsTask().Wait();
        var builder = new NpgsqlConnectionStringBuilder(ConnectionString);
        var database = builder.Database;
        builder.Database = "postgres";
        NpgsqlConnection.ClearAllPools();
        Execute(builder.ConnectionString, $"DROP DATABASE IF EXISTS {database} WITH (FORCE)");
    }

    static void Execute(string connectionString, string sql)
    {
        using var connection = new NpgsqlConnection(connectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }
}

/// <summary>
/// xUnit builds one ApiFixture for every class in this collection and runs those classes one after
/// another, not in parallel.
/// </summary>
[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture> { }
