/*
 * Exposes medical test operations as HTTP endpoints, each handing its request to the injected
 * tests service and returning that service's result unchanged. Reads such as search, pricing by
 * price list, paging, grouping and test configuration return directly. Pricing by deal ids,
 * create, update, delete, export and saving configuration also start an operation log entry. The
 * entry is tagged with the MedicalTests page and an action-specific log type, and records the
 * caller's user id, local time, the result wrapped as data, and the request. The log task is not
 * awaited, so the response never waits for it.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.MedicalTests;
using IXSAVIO.Model.ViewModel.Shared;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.MedicalTests
{
    /// <summary>
    /// With this template each action is reached at the controller name without its Controller
    /// suffix, then the method name, e.g. MedicalTests/CreateTest or
    /// MedicalTests/GetTestByStartWithName.
    /// </summary>
    [Route("[Controller]/[action]")]
    public class MedicalTestsController : MYEKOAPIControllerBase
    {
        /// <summary>
        /// Performs every query and change; the controller keeps no state of its own beyond these
        /// two services.
        /// </summary>
        private readonly IMedicalTestsBLL service;
        /// <summary>
        /// Used only to write operation log entries after calls that change or export data, or
        /// price by deal ids.
        /// </summary>
        private readonly ILoggingBLL logService;

        public MedicalTestsController(IHttpContextAccessor httpContextAccessor, IMedicalTestsBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }

        [HttpPost]
        public async Task<List<AK_GetTestByStartWith_Result>> GetTestByStartWithName(GetTestByStartWithNameRequest model)
        {
            var result = await service.GetTestByStartWith(model);
            return result;
        }

        [HttpPost]
        public async Task<List<AK_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCode(GetPriceForTestsByListOfTestCodePriceListIdsRequest model)
        {
            var result = await service.GetPriceForTestsByListOfTestCode(model);
            return result;
        }

        [HttpPost]
        public async Task<List<KO_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCodeByDeelIds(GetPriceForTestsByListOfTestCodeDealIdsRequest model)
        {
            var result = await service.GetPriceForTestsByListOfTestCodeByDeelIds(model);
            // The log write runs as a separate thread-pool task that is neither awaited nor
            // observed, so the result below is returned without waiting and any exception from the
            // log call stays inside that task.
            Task.Run(() =>
            {
                // The whole price list returned is logged under the data property, next to the
                // request model.
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.GetPriceForTestsByListOfTestCodeByDeelIds, new { data = result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPost]
        public async Task<int> CreateTest(CreateOrUpdateTestRequest request)
        {
            var result = await service.CreateTest(request);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.CreateTest, new { data = result }), DateTime.Now, request);
            });
            return result;
        }

        [HttpPost]
        public async Task<int> UpdateTest(CreateOrUpdateTestRequest request)
        {
            var result = await service.UpdateTest(request);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.UpdateTest, new { data = result }), DateTime.Now, request);
            });
            return result;
        }

        [HttpPost]
        public async Task<Model.ViewModel.Shared.PaginatedList<GetAllMedicalTestsResponse>> GetAllTests(DataTableFilitration request)
        {
            var result = await service.GetAllTests(request);
            return result;
        }

        [HttpGet]
        public async Task<List<GroupWithTests>> GetAllGroupsWithTests()
        {
            var result = await service.GetAllGroupsWithTests();
            return result;
        }

        [HttpPost]
        public async Task<int> DeleteTest(int id)
        {
            // Loading the test first lets a missing id skip the delete entirely, and gives the log
            // the test as it was before removal instead of only its id.
            var test = await service.GetTestById(id);
            if (test != null)
            {
                var result = await service.DeleteTest(id);
                Task.Run(() =>
                {
                    // The logged request payload is the loaded test object, not the raw id that
                    // was posted.
                    return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.DeleteTest, new { data = result }), DateTime.Now, test);
                });
                return result;
            }

            // Reached only when no test was found for the id: nothing is deleted and nothing is
            // logged.
            return 0;
        }

        [HttpPost]
        public async Task<FileDto> ExportTests(DataTableFilitration model)
        {
            // The file object returned by the export is itself what gets logged as data.
            var result = await service.ExportTests(model);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.Export, new { data = result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPost]
        public async Task<bool> SaveTestConfigTask(PatientResultTestConfigurationRequest model)
        {
            var result = await service.SaveTestConfigTask(model);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.MedicalTests, LogDataTypeEnum.SaveTestConfigTask, new { data = result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPost]
        public async Task<PatientResultTestConfiguration> GetTestConfigTask(GetTestConfigRequest model)
        {
            // Read-only, so no log entry is written.
            var result = await service.GetTestConfigTask(model);
            return result;
        }
    }
}
