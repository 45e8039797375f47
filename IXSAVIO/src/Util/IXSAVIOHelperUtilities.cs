using Microsoft.Extensions.Configuration;

namespace IXSAVIO.Util
{
    /// <summary>
    /// Answers a lab's settings from the lab registry in the settings ("Labs": { labSecretId: { column: value } }).
    /// The settings are appsettings.json beside the program (or in the current folder) and environment
    /// variables, unless the host hands in its own configuration.
    /// </summary>
    public static class IXSAVIOHelperUtilities
    {
        private static IConfiguration configuration;

        public static IConfiguration Configuration
        {
            get => configuration ??= new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), true)
                .AddJsonFile(Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json"), true)
                .AddEnvironmentVariables()
                .Build();
            set => configuration = value;
        }

        public static string GetValueOfColumnBySeystemSecretID(string columnName, string systemSecretId)
            => Configuration[$"Labs:{systemSecretId}:{columnName}"];
    }
}
