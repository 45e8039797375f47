/*
 * Starts the web host. It gives the shared helper the configuration, points the static connection
 * string at the default lab, and registers controllers, SignalR, AutoMapper and the business
 * services. It then rebinds every business service that has a string constructor parameter, so
 * that each request builds that service for its own lab. JWT bearer authentication checks the
 * token signature, and on hub paths it also reads the token from the query string. After the build
 * it makes sure the database exists, wires the middleware and hubs, and starts the Telegram server
 * only when that section is configured.
 */
using System.Text;
using IXSAVIO.App.Helper;
using IXSAVIO.App.SignalR.Hubs;
using IXSAVIO.Business;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Helper.ErrorManagement;
using IXSAVIO.Mapper;
using IXSAVIO.Model.Model;
using IXSAVIO.Notifications.Telegram;
using IXSAVIO.Util;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);
// This is set before the connection string lookup below, which goes through the same helper class.
IXSAVIOHelperUtilities.Configuration = builder.Configuration;
var defaultLabId = builder.Configuration["DefaultLabId"];
MELMEBEXContext.ConnectionString = IXSAVIOHelperUtilities.GetValueOfColumnBySeystemSecretID("SystemConectionString", defaultLabId);

builder.Services.AddControllers();
builder.Services.AddSignalR();
builder.Services.AddHttpContextAccessor();
builder.Services.AddAutoMapper(cfg => cfg.AddProfile<AutoMapperProfile>());
builder.Services.AddScoped(_ => new MELMEBEXContext());
// This call must come first, because the loop below only rebinds services that are already
// registered, and each one it rebinds becomes scoped.
builder.Services.AddBLLServices();
// Business classes built with a lab id get the request's: the token's SecretLabId, else the default lab.
foreach (var service in builder.Services.Where(s => s.ImplementationType?.GetConstructors().Any(c => c.GetParameters().Any(p => p.ParameterType == typeof(string))) == true).ToList())
    builder.Services.Replace(ServiceDescriptor.Scoped(service.ServiceType, sp => ActivatorUtilities.CreateInstance(sp, service.ImplementationType,
        sp.GetRequiredService<IHttpContextAccessor>().HttpContext?.User.FindFirst("SecretLabId")?.Value ?? defaultLabId)));
// Actions log after they return (fire and forget): the log gets a context of its own that outlives the request.
builder.Services.AddScoped<ILoggingBLL>(_ => new LoggingBLL(new MELMEBEXContext()));

builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
{
    options.TokenValidationParameters = new TokenValidationParameters
    {
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes("YOUR_JWT_SIGNING_KEY_PLACEHOLDER")),
        ValidateIssuer = false,
        ValidateAudience = false,
        ValidateLifetime = false,
        RequireExpirationTime = false
    };
    options.Events = new JwtBearerEvents
    {
        OnMessageReceived = context =>
        {
            // SignalR browser connections send the token as access_token in the query string. The
            // ??= operator keeps a token that already came in a header.
            if (context.HttpContext.Request.Path.StartsWithSegments("/hubs"))
                context.Token ??= context.Request.Query["access_token"];
            return Task.CompletedTask;
        }
    };
});

var app = builder.Build();
// The context is scoped, so a scope is needed to resolve it outside a request; the scope is
// disposed once the database exists.
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<MELMEBEXContext>().Database.EnsureCreated();

app.AddGlobalErrorHandler();
app.UseStaticFiles();
// Authentication runs before authorization so that the user is known when the access rules are
// checked.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<AuthHub>("/hubs/auth");
app.MapHub<chatHub>("/hubs/chat");
// The Telegram server stops on the host's ApplicationStopping token.
if (app.Configuration.GetSection("Telegram").Exists())
    TelegramServer.Start(app.Lifetime.ApplicationStopping);
app.Run();

public partial class Program { }
