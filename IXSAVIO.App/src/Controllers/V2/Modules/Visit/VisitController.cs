/*
 * Exposes HTTP endpoints for visits (details, deleted lists, receipts, barcodes, comment logs and
 * status changes) and passes each request straight to the visit business service. Read endpoints
 * return the service result unchanged. Write endpoints first await the service call, then start an
 * operation-log write on a background task and return without waiting for it. Each log entry gets
 * the user id, a descriptor built from a page, an action type and the service result, the client's
 * timestamp, and the request model. The log is started only after the service result exists, so
 * that result can be part of the entry.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    public class VisitController : MYEKOAPIControllerBase
    {
        /// <summary>
        /// Business service that every endpoint delegates to, both for reads and for state changes.
        /// </summary>
        private readonly IVisitBLL service;
        /// <summary>
        /// Used only inside the fire-and-forget Task.Run calls, so its calls never delay a
        /// response.
        /// </summary>
        private readonly ILoggingBLL logService;

        /// <summary>
        /// The context accessor goes to the base class, which the endpoints reach through
        /// GetUserID.
        /// </summary>
        public VisitController(IHttpContextAccessor httpContextAccessor,
            IVisitBLL service,
            ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        /// <summary>
        /// Unlike the other endpoints, this one is synchronous and blocks the request thread until
        /// the service returns the visit rows with their tests.
        /// </summary>
        [HttpGet]
        public List<AK_GetVisitDetailsWithTests_Result> GetVisitDetailsByID(string VisitID)
        {
            var result = service.GetVisitDetailsWithTests(VisitID);
            return result;
        }
        /// <summary>
        /// The nullable id is passed through unchanged, so the service decides what a missing
        /// UserId means.
        /// </summary>
        [HttpGet]
        public async Task<List<KO_GetDeletedVisitsByUserId_Result>> GetDeletedVisitsByUserId(int? UserId)
        {
            var result = await service.GetDeletedVisitsForUser(UserId);
            return result;
        }

        /// <summary>
        /// Returns the same row type as the per-user query, but calls the service method that takes
        /// no user filter.
        /// </summary>
        [HttpGet]
        public async Task<List<KO_GetDeletedVisitsByUserId_Result>> GetAllDeletedVisits()
        {
            var result = await service.GetDeletedVisitsForAll();
            return result;
        }
        /// <summary>
        /// Only DateFrom from the range reaches the service, and its task is returned directly
        /// without being awaited here.
        /// </summary>
        [HttpPost]
        public Task<int> GetCurrntVisitCounts(DateRange model)
        {
            var result = service.GetCurrntVisitCounts(model.DateFrom);
            return result;
        }

        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> MarkPrint(PrintRequestParameters model)
        {
            var result = await service.MarkPrint(model);
            // The discard makes the log write fire-and-forget, so an exception thrown while
            // logging is never seen by this request and the caller still gets the result.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.Update, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> MarkFolloowUp(FollowUpRequestParameters model)
        {
            // The user id is stamped onto the model before the service call, replacing any value
            // the client sent, so the service and the log entry both use the same id.
            model.CurrentUserId = GetUserID();
            var result = await service.MarkFollowUp(model);
            _ = Task.Run(() => logService.SaveOperationLog(model.CurrentUserId, LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.FollowUpCheck, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> UpdateFollowUpComment(FollowUpCommentRequestParameters model)
        {
            // The server-side user id overwrites the model's CurrentUserId, and the log reuses
            // that field rather than calling GetUserID again.
            model.CurrentUserId = GetUserID();
            var result = await service.UpdateFollowUpComment(model);
            _ = Task.Run(() => logService.SaveOperationLog(model.CurrentUserId, LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateFollowUpComment, new { data = result }), model.ClientDateTime, model));

            return result;
        }

        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> UpdateProthComment(ProthCommentRequestParameters model)
        {
            // Same stamping as the follow-up endpoints: the model's CurrentUserId is what the
            // service and the log both read.
            model.CurrentUserId = GetUserID();
            var result = await service.UpdateProthComment(model);
            _ = Task.Run(() => logService.SaveOperationLog(model.CurrentUserId, LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateProthComment, new { data = result }), model.ClientDateTime, model));

            return result;
        }


        [HttpPost]
        public async Task<List<ResultWithCashLaterResponse>> MarkDeliverd(DeliverRequestParameters model)
        {
            // The model carries the server-side user id, so the delivery change and its log are
            // tied to the same user.
            model.CurrentUserId = GetUserID();
            var result = await service.MarkDeliver(model);
            // The Deliver flag picks the log type: true records DeliverCheck and false records
            // CancelDeliverCheck, so one endpoint covers both marking and unmarking.
            _ = Task.Run(() => logService.SaveOperationLog(model.CurrentUserId, LogHandler.LogHandlerFunc(PageEnum.Visit, model.Deliver ? LogDataTypeEnum.DeliverCheck : LogDataTypeEnum.CancelDeliverCheck, new { data = result }), model.ClientDateTime, model));
            return result;
        }
        /// <summary>
        /// visitId is a simple string parameter even on this POST, so model binding looks for it
        /// outside a JSON body.
        /// </summary>
        [HttpPost]
        public async Task<List<KO_GetReceiptByVisitId>> GetReceiptByVisitId(string visitId)
        {
            var result = await service.GetReceiptByVisitId(visitId);
            return result;
        }
        /// <summary>
        /// Returns the barcode rows that the service's VisitBarcode call produces for one visit.
        /// </summary>
        [HttpPost]
        public async Task<List<KO_GetVisitBarcodes>> GetBarcodesByVisitId(string visitId)
        {
            var result = await service.VisitBarcode(visitId);
            return result;
        }

        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateComment(UpdateVisitCommentRequest model)
        {
            // The model is passed to the service without a user id, so the current user appears
            // only in the log entry.
            var result = await service.UpdateComment(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateComment, new { data = result }), model.ClientDateTime, model));
            return result;
        }

        [HttpPost]
        public async Task<ResultResponse> UpdateVisitTestToLabToLab(UpdateVisitTestToBeLabToLabRequest model)
        {
            // Unlike most write endpoints, this one returns a plain ResultResponse and not a
            // result carrying a visit id.
            var result = await service.UpdateVisitTestToLabToLab(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateTestToBeLabToLab, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateVisitDoctor(UpdateVisitDoctortParameters model)
        {
            var result = await service.UpdateVisitDoctor(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateDoctor, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateVisitDeel(UpdateVisitDeeltParameters model)
        {
            var result = await service.UpdateVisitDeel(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateDeel, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateCustomerTreatment(UpdateVisitTreatmentParameters model)
        {
            var result = await service.UpdateVisitTreatment(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateCustomerTreatment, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> MarkComputerIn(MarkComputerInRequest model)
        {
            // The log type is AddAnalyzerIN, which keeps this action apart from the AddAnalyzer
            // entries written by MarkComputerBy.
            var result = await service.MarkComputerIn(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.AddAnalyzerIN, new { data = result }), model.ClientDateTime, model));
            return result;
        }
        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> MarkComputerBy(MarkComputerByRequest model)
        {
            var result = await service.MarkComputerBy(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.AddAnalyzer, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> SaveVisit(CreateVisitParameters model)
        {
            // For creation, the user id is passed as a separate argument to the service and is not
            // written onto the model.
            var result = await service.CreateVisitAsync(model, GetUserID());
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.Create, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateVisit(UpdateVisitParameters model)
        {
            // A full update is logged as FullUpdate, which keeps it apart from the single-field
            // update endpoints above.
            var result = await service.UpdateVisitAsync(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.FullUpdate, new { data = result }), model.ClientDateTime, model));

            return result;
        }
        [HttpPost]
        public async Task<ResultWithVisitIdResponse> DeleteVisit(DeleteVisitParameters model)
        {
            // The visit snapshot is read before the delete runs, so it holds the state from before
            // the change. It is passed to the service and stored in the log as oldVisit next to
            // the request, which is logged as newValue.
            var oldVisit = service.GetVisitDetailsWithTests(model.VisitId);
            var result = await service.DeleteVisitAsync(model, GetUserID(), oldVisit);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.Delete, new { data = result }), model.ClientDateTime, new { newValue = model, oldVisit }));

            return result;
        }

        [HttpPost]
        public async Task<ResultWithVisitIdResponse> UpdateLater(UpdateVisitLaterRequest model)
        {
            // The service result is the only response; the log entry below records it with the
            // request.
            var result = await service.UpdateLater(model);

            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.UpdateComment, new { data = result }), model.ClientDateTime, model));

            return result;
        }





        [HttpPost]
        public async Task<ResultWithVisitIdResponse> RefundAmount(RefundAmoundRequest model)
        {
            // The refund is logged under the IsRefund type with the service result and the
            // request.
            var result = await service.RefundAmount(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.IsRefund, new { data = result }), model.ClientDateTime, model));
            return result;
        }

        [HttpPost]
        public async Task<ResultWithVisitIdResponse> ReviewOneTest(OneTestRequest model)
        {
            var result = await service.ReviewOneTest(model);
            // This block-bodied lambda returns whatever the log call returns, so it behaves like
            // the expression-bodied lambdas used by the other endpoints.
            _ = Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.OneReviewCheck, new { data = result }), model.ClientDateTime, model);

            });
            return result;
        }

        [HttpPost]
        public async Task<ResultWithVisitIdResponse> DeliverOneTest(OneTestRequest model)
        {
            // Delivers one test instead of a whole visit and logs it as OneDeliverCheck.
            var result = await service.DeliverOneTest(model);
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Visit, LogDataTypeEnum.OneDeliverCheck, new { data = result }), model.ClientDateTime, model));
            return result;
        }

        [HttpGet]
        public async Task<List<KO_GetCommentsLogsForVisit_Result>> GetCommentsLogsForVisit(string visitId)
        {
            // A read-only endpoint, so nothing is logged.
            var result = await service.GetCommentsLogsForVisit(visitId);
            return result;
        }


        [HttpPost]
        public async Task<List<ResultWithVisitIdResponse>> MarkReview(ReviewParameter model)
        {
            var result = await service.MarkReview(model);
            // The Review flag picks ReviewCheck or CancelReviewCheck, and the entry is filed under
            // the Dashboard page, not the Visit page.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Dashboard, model.Review ? LogDataTypeEnum.ReviewCheck : LogDataTypeEnum.CancelReviewCheck, new { data = result }), model.ClientDateTime, model));
            return result;
        }
        [HttpPost]
        public async Task<List<ResultWithCashLaterResponse>> MarkWhatsApp(MarkWhatsAppParameters model)
        {
            var result = await service.MarkWhatsApp(model);
            // WhatsappCheck chooses between marking and cancelling in the log, and the entry is
            // filed under the HomeCollection page.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.HomeCollection, model.WhatsappCheck ? LogDataTypeEnum.WhatsappCheck : LogDataTypeEnum.CancelWhatsappCheck, new { data = result }), model.ClientDateTime, model));
            return result;
        }
    }
}
