/*
 * Serves price list endpoints at PriceLists/{method name}, each delegating to the price list
 * service and returning its result as is. Listing for a dropdown and paged listing are plain
 * reads. Create, update, delete and the two bulk updates from the main price list also start an
 * unawaited log task tagged with the PriceList page. That entry holds the caller's user id, local
 * time, the result and the request. Unlike the medical tests controller, results are wrapped as an
 * anonymous object with a result property rather than data.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Shared;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.MedicalTests
{
    [Route("[Controller]/[action]")]
    public class PriceListsController : MYEKOAPIControllerBase
    {
        private readonly IPriceListsBLL service;
        private readonly ILoggingBLL logService;

        public PriceListsController(IHttpContextAccessor httpContextAccessor,IPriceListsBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }

        [HttpGet]
        public async Task<List<GetAllPriceListsResponse>> GetAllPriceLists()
        {
           // Exposed as GetAllPriceLists, but it returns the service's dropdown variant of the
           // list.
           var result  = await service.GetAllPriceListsForDropDown();
            return result;
        }

        [HttpPost]
        public async Task<PaginatedList<KO_GetListOfPriceLists_Result>> GetListOfPriceLists(GetAllPriceListRequset model)
        {
            var result = await service.GetListOfPriceLists(model);
            return result;
        }

        [HttpPost]
        public async Task<bool> UpdatePriceList(UpdatePriceListRequest model)
        {
            // The caller's user id goes to the service as well as to the log entry, so the
            // business layer receives who made the change.
            var result = await service.UpdatePriceList(model, GetUserID());
            Task.Run(() =>
            {
                // The log task starts only after the update has completed, so the logged result is
                // the service's final answer.
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.PriceList, LogDataTypeEnum.UpdatePriceList, new { result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPost]
        public async Task<bool> DeletePriceList(int priceListId)
        {
            var result = await service.DeletePriceList(priceListId);
            Task.Run(() =>
            {
                // A bare int is wrapped in an anonymous object so the log stores it as a named
                // field, e.g. { priceListId = 7 }.
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.PriceList, LogDataTypeEnum.DeletePriceList, new { result }), DateTime.Now, new { priceListId });
            });
            return result;
        }

        [HttpPost]
        public async Task<bool> CreatePriceList(CreatePriceListRequest model)
        {
            // Create also receives the caller's user id, like UpdatePriceList.
            var result = await service.CreatePriceList(model, GetUserID());
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.PriceList, LogDataTypeEnum.CreatePriceList, new { result }), DateTime.Now, model);
            });
            return result;
        }
    
        /// <summary>
        /// Both ints bind from the query string, e.g. ?SelectedPriceList=3&amp;Precentage=10.
        /// Despite the GET verb, the call is logged like the other changes, with both parameters
        /// wrapped as one anonymous object.
        /// </summary>
        [HttpGet]
        public async Task<List<KO_UpdatePriceListPrecentageFromMainPriceID_Result>> UpdatePriceListPrecentageFromMainPriceID(int SelectedPriceList, int Precentage) 
        {
           var result = await service.UpdatePriceListPrecentageFromMainPriceID(SelectedPriceList,Precentage);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.PriceList, LogDataTypeEnum.UpdatePriceListPrecentageFromMainPriceID, new { result }), DateTime.Now, new { SelectedPriceList, Precentage});
            });
            return result;
        }
        
        /// <summary>
        /// Takes one query parameter; the full returned row list is logged together with the
        /// selected price list id.
        /// </summary>
        [HttpGet]
        public async Task<List<KO_UpdatePriceListByMainPriceList_Result>> UpdatePriceListByMainPriceList(int selectedPriceList)
        {
            var result = await service.UpdatePriceListByMainPriceList(selectedPriceList);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.PriceList, LogDataTypeEnum.UpdatePriceListByMainPriceList, new { result }), DateTime.Now, new { selectedPriceList});
            });
            return result;
        }
    }
}
