/*
 * Builds a LogFullDescription from a page, a data kind and a reference-type payload in one
 * expression.
 */
using IXSAVIO.Logger.Model;

namespace IXSAVIO.Logger.Helper
{
    public static class LogHandler
    {
        public static LogFullDescription<G> LogHandlerFunc<G>(PageEnum page, LogDataTypeEnum dataType, G data) where G : class
            => new LogFullDescription<G> { PageId = page, DataType = dataType, Data = data };
    }
}
