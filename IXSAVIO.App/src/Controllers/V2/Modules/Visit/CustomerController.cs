/*
 * Exposes customer-maintenance operations as HTTP endpoints. Each action passes its request model
 * or identifier to the customer business layer, waits for the result and returns it to the caller
 * unchanged. After each call it queues an operation-log entry on the thread pool through the
 * logging business layer, carrying the acting user's id, a page and log-type pair, the result, a
 * timestamp and the raw input. Logging is started with a discarded Task.Run, so the response does
 * not wait for the log write, and an exception thrown by that write never reaches the caller. Both
 * services are injected once and shared by all actions; the controller keeps no other state.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Customer;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// Each action follows the same order: call the business layer first, then start the log task,
    /// then return. The log therefore always records the result that the caller receives.
    /// </summary>
    public class CustomerController : MYEKOAPIControllerBase
    {
        #region Declerations

        /// <summary>
        /// Customer business layer. Every action delegates its real work here, and the value it
        /// returns becomes the HTTP response body.
        /// </summary>
        private readonly ICustomerBLL service;
        /// <summary>
        /// Logging business layer, used only inside the background Task.Run calls to persist an
        /// operation-log entry after each action.
        /// </summary>
        private readonly ILoggingBLL logService;

        #endregion Declerations

        #region Cons
        /// <summary>
        /// The HTTP context accessor is passed up to the base class, and GetUserID is then used
        /// throughout to stamp the acting user on logs and on the create and delete calls.
        /// </summary>
        public CustomerController(
            IHttpContextAccessor httpContextAccessor,
            ICustomerBLL service,
            ILoggingBLL logService
            ) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        #endregion Cons

        #region Function
        [HttpGet]
        public async Task<int> PrintCustomerCardQueue(string CustomerId)
        {
            // The integer result from the business layer is returned as is. The log records this
            // result, with the CustomerId wrapped in an anonymous object as the input, because
            // this action has no request model.
            var data = await service.AddNewCardPrintQueue(CustomerId);
            // The discard assignment lets the action return without awaiting the log. Because
            // DateTime.Now and GetUserID() are inside the lambda, they are evaluated when the
            // background task runs, not when the request arrived.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.PrintCustomerCardInQueueResult, new
            {
                data = data
            }), DateTime.Now, new
            {
                CustomerId = CustomerId
            }));
            return data;
        }

        [HttpPost]
        public async Task<int> MarkAsWhatsappCustomer(UpdateCustomerAsWhatsappCustomerParameters model)
        {
            // In this action the first log object holds only the result, while the model itself
            // goes in as the final input argument.
            var data = await service.MarkAsWhatsappCustomer(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.MarkAsWhatsappCustomerResult, new
            {
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerRelationShip(UpdateCustomerRelationshipParameters model)
        {
            var data = await service.UpdateCustomerRelationShip(model);
            // From here on, most actions put both the model and the result into the logged payload
            // and also pass the model again as the input argument.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerRelationShipResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerTitle(UpdateCustomerTitleParameters model)
        {
            var data = await service.UpdateCustomerTitle(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerTitleResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerGender(UpdateCustomerGenderParameters model)
        {
            var data = await service.UpdateCustomerGender(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerGenderResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> SendTelephoneToAddress(UpdateCustomerSendTelephoneToAddressParameters model)
        {
            var data = await service.SendTelephoneToAddress(model);
            // This entry is logged under the CustomerControlPanel_Box page with the
            // UpdateCustomerTitleResult log type, not a telephone-specific type. Anyone filtering
            // logs has to look there.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.CustomerControlPanel_Box, LogDataTypeEnum.UpdateCustomerTitleResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<bool> ConvertCustomerRemainingPoints(ConvertCustomerRemainingPointsParameters model)
        {
            // Returns a boolean rather than a row count, which is the only difference in shape
            // from the integer update actions above.
            var data = await service.ConvertCustomerRemainingPoints(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.ConvertCustomerRemainingPointsResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<bool> AddAditionalCustomerData(AddAdditonalCustomerDataRequest model)
        {
            var data = await service.AddAditionalCustomerData(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.AdditonalCustomerDataCreateResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<SwitchAdditionalCustomerDataWithOriginalDataResponse> SwitchAdditionalCustomerDataWithOriginalData(SwitchAdditionalCustomerDataWithOriginalDataRequest model)
        {
            var data = await service.SwitchAdditionalCustomerDataWithOriginalData(model);
            // The log type here is the same AdditonalCustomerDataCreateResult used by
            // AddAditionalCustomerData, so switch and add operations share one log category.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.AdditonalCustomerDataCreateResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }
        
        [HttpPost]
        public async Task<bool> RemoveAditionalCustomerData(RemoveAdditonalCustomerDataRequest model)
        {
            var data = await service.RemoveAditionalCustomerData(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.AdditonalCustomerDataDeleteResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<CreateCustomerResponse> SaveCustomer(CreateCustomerParameters model)
        {
            // The current user's id is passed into creation itself, not only into the log, so the
            // business layer can attribute the new customer to that user.
            var data = await service.CreateCustomer(model, GetUserID());
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.CustomerCreate, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerName(UpdateCustomerNameParameters model)
        {
            var data = await service.UpdateCustomerCustomerName(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerNameResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerAddress(UpdateCustomerAddressParameters model)
        {
            var data = await service.UpdateCustomerAddress(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerAddressResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerFileCode(UpdateCustomerFileCodeParameters model)
        {
            var data = await service.UpdateCustomerFileCode(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerFileCodeResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerMobileNumber(UpdateCustomerMobileNumberParameters model)
        {
            var data = await service.UpdateCustomerMobileNumber(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerMobileNumberResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerWhatsappNumber(UpdateCustomerWhatsappNumberParameters model)
        {
            var data = await service.UpdateCustomerWhatsappNumber(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerWhatsappNumberResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerTelephoneNumber(UpdateCustomerTelephoneParameters model)
        {
            var data = await service.UpdateCustomerTelephoneNumber(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerTelephoneNumberResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public CalculateCustomerAgeByAgeAndTypeResponse CalculateCustomerBirthDate(CalculateCustomerAgeByAgeAndTypeRequest model)
        {
            // This is the only synchronous action: the birth date is computed by the business
            // layer without awaiting. The log is still sent to the background.
            var data = service.CalculateBirthDate(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.CustomerBirthDate, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<List<KO_GetCustomerVisitsByCustCode>> GetCustomerVisits(string CustomerCode)
        {
            // CustomerCode arrives as a plain string and is logged inside an anonymous wrapper, as
            // in PrintCustomerCardQueue.
            var data = await service.GetCustomerVisits(CustomerCode);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.GetCustomerVisitsResult, new
            {
                result = data,
            }), DateTime.Now, new
            {
                CustomerCode = CustomerCode
            }));
            return data;
        }

        [HttpPost]
        public async Task<int> UpdateCustomerBirthDate(UpdateCustomerBirthDateRequest model)
        {
            var data = await service.UpdateCustomerBirthDate(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.UpdateCustomerBirthDateResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<List<KO_GetCustomerTop20ByName_Result>> CustomerSearch(CustomerSearchRequest customerSearch)
        {
            // The lookup is called without await and its list is returned directly. The third
            // argument is true only when the search text begins with "01": "01234" gives true,
            // "Ahmed" gives false. CustomerSearchText must not be null, since StartsWith is called
            // on it before the business layer sees it.
            var data = service.GetCustomerByName(customerSearch.CustomerSearchText, customerSearch.IsAdvancedSearch, customerSearch.CustomerSearchText.StartsWith("01"));
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.CustomerSearchResult, new
            {
                customerSearch = customerSearch,
                result = data,
            }), DateTime.Now, customerSearch));
            return data;
        }

        [HttpPost]
        public async Task<int> DeleteCustomer(DeleteCustomerRequest model)
        {
            // As in SaveCustomer, the acting user's id goes into the delete call itself as well as
            // into the log entry.
            var data = await service.DeleteCustomer(model, GetUserID());
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.CustomerDeleteResult, new
            {
                model = model,
                result = data,
            }), DateTime.Now, model));
            return data;
        }

        [HttpPost]
        public async Task<CalcCustomerResponse> CalcCustomerData(string CustomerCode)
        {
            // The anonymous object `new { CustomerCode }` takes its property name from the
            // variable, so the logged input has the same shape as the explicitly named wrappers in
            // the other string-parameter actions.
            var response = await service.CalcCustomerData(CustomerCode);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Customer_Customer, LogDataTypeEnum.CustomerCalcResult, new
            {
                result = response,
            }), DateTime.Now, new
            {
                CustomerCode
            }));
            return response;
        }
        #endregion Function
    }
}
