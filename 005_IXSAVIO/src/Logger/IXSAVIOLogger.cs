namespace IXSAVIO.Logger
{
    public enum LogTypeEnum
    {
        info = 1,
        exception = 2
    }

    public enum LogLevelEnum
    {
        normal = 1,
        notify = 2
    }

    /// <summary>
    /// Plain static logger for every part (API, business layer, Telegram, desktop): each line goes to the
    /// console and to a daily file under Logs/ beside the program. It never throws.
    /// </summary>
    public static class IXSAVIOLogger
    {
        private static readonly object fileLock = new object();

        public static void LogError(string message) => Log(message, LogTypeEnum.info, LogLevelEnum.normal);

        public static void Log(string message, LogTypeEnum type, LogLevelEnum level)
        {
            try
            {
                var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{type}/{level}] {message}";
                Console.WriteLine(line);
                var folder = Path.Combine(AppContext.BaseDirectory, "Logs");
                lock (fileLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, $"log_{DateTime.Now:yyyy-MM-dd}.txt"), line + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
