// Stand-in for the Telegram Bot API on this machine (the real one can't be reached): see the README.
// POST {baseUrl}/bot{token}/getMe | getUpdates | sendMessage with a JSON body, answered {"ok":true,"result":...};
// getUpdates drops the updates whose id is below "offset" and holds up to a second while there is none.
// For tests: POST /_inject {"chat_id":555,"username":"x","text":"/start"} queues an incoming message (answers its
// update_id); GET /_sent lists the bodies of the sendMessage calls.
// Run: dotnet run --project stubs/Telegram [-- http://127.0.0.1:5081]; tests call BotApi.Start(url) in process.
using System.Text.Json.Nodes;

namespace TelegramStandIn
{
    public static class BotApi
    {
        public static void Main(string[] args) => Create(args.FirstOrDefault() ?? "http://127.0.0.1:5081").Run();

        /// <summary>Starts it on the url (port 0: a free port) and answers its address.</summary>
        public static async Task<(WebApplication App, string Url)> Start(string url = "http://127.0.0.1:0")
        {
            var app = Create(url);
            await app.StartAsync();
            return (app, app.Urls.First());
        }

        public static WebApplication Create(string url)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            var updates = new List<JsonObject>();
            var sent = new List<JsonNode>();
            int lastId = 0;
            long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            IResult Ok(JsonNode result) => Results.Text(new JsonObject { ["ok"] = true, ["result"] = result }.ToJsonString(), "application/json");
            async Task<JsonObject> Body(HttpRequest request)
            {
                var text = await new StreamReader(request.Body).ReadToEndAsync();
                return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
            }

            app.MapPost("/bot{token}/{method}", async (string method, HttpRequest request) =>
            {
                var body = await Body(request);
                switch (method.ToLowerInvariant())
                {
                    case "getme":
                        return Ok(new JsonObject { ["id"] = 1, ["is_bot"] = true, ["first_name"] = "IXSAVIO", ["username"] = "ixsavio_bot" });
                    case "getupdates":
                        var offset = (long?)body["offset"] ?? 0;
                        for (int i = 0; i < 10; i++)
                        {
                            lock (updates)
                            {
                                updates.RemoveAll(u => (long)u["update_id"] < offset);
                                if (updates.Count > 0)
                                    return Ok(new JsonArray(updates.Take((int?)body["limit"] ?? 100).Select(u => u.DeepClone()).ToArray()));
                            }
                            await Task.Delay(100);
                        }
                        return Ok(new JsonArray());
                    case "sendmessage":
                        lock (sent)
                            sent.Add(body);
                        return Ok(new JsonObject
                        {
                            ["message_id"] = Interlocked.Increment(ref lastId), ["date"] = Now(),
                            ["chat"] = new JsonObject { ["id"] = body["chat_id"]?.DeepClone(), ["type"] = "private" }, ["text"] = body["text"]?.DeepClone()
                        });
                    default:
                        return Results.Json(new { ok = false, error_code = 404, description = "Not Found: method not found" }, statusCode: 404);
                }
            });
            app.MapPost("/_inject", async (HttpRequest request) =>
            {
                var body = await Body(request);
                int id = Interlocked.Increment(ref lastId);
                var user = new JsonObject { ["id"] = body["chat_id"]?.DeepClone(), ["is_bot"] = false, ["first_name"] = body["username"]?.DeepClone(), ["username"] = body["username"]?.DeepClone() };
                var chat = new JsonObject { ["id"] = body["chat_id"]?.DeepClone(), ["type"] = "private", ["first_name"] = body["username"]?.DeepClone(), ["username"] = body["username"]?.DeepClone() };
                lock (updates)
                    updates.Add(new JsonObject
                    {
                        ["update_id"] = (long)id,
                        ["message"] = new JsonObject { ["message_id"] = id, ["date"] = Now(), ["chat"] = chat, ["from"] = user, ["text"] = body["text"]?.DeepClone() }
                    });
                return Ok(id);
            });
            app.MapGet("/_sent", () =>
            {
                lock (sent)
                    return Ok(new JsonArray(sent.Select(s => s.DeepClone()).ToArray()));
            });
            return app;
        }
    }
}
