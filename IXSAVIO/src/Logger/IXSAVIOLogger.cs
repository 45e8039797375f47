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
    /// Plain static logger for every part (API, business layer, Telegram, desktop): each line goes to the console.
    /// It never throws.
    /// </summary>
    public static class IXSAVIOLogger
    {
        public static void LogError(string message) => Log(message, LogTypeEnum.info, LogLevelEnum.normal);

        public static void Log(string message, LogTypeEnum type, LogLevelEnum level)
        {
            try
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{type}/{level}] {message}");
            }
            catch
            {
            }
        }
    }
}
