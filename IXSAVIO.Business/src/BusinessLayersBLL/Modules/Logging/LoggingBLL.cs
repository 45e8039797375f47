/*
 * Saves one audit row per call: the description and the details object are both serialized to JSON
 * text with Newtonsoft and written through the injected database context, stamped with the date
 * the caller passes in rather than the server clock.
 */
using IXSAVIO.Logger;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Logging
{
    public class LoggingBLL : ILoggingBLL
    {
        private readonly MELMEBEXContext DB;
        public LoggingBLL(MELMEBEXContext db) => DB = db;

        public async Task SaveOperationLog<T, G>(int? CreatedBy, LogFullDescription<G> FullDesc, DateTime ClientDate, T ObjectsDetails) where G : class
        {
            OperationLog OperationLog = new OperationLog()
            {
                CreatedAt = ClientDate,
                CreatedBy = CreatedBy,
                ActionType = null,
                CustCode = "",
                Docid = "",
                TestCode = "",
                FullDesctiption = JsonConvert.SerializeObject(FullDesc),
                ObjectDetails = JsonConvert.SerializeObject(ObjectsDetails),
            };
            DB.OperationLogs.Add(OperationLog);
            // Saving here commits the new row right away, and it also commits any other changes
            // the same context is tracking at that moment.
            await DB.SaveChangesAsync();

        }
    }
}
