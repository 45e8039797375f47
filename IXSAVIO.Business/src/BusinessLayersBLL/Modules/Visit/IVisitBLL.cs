/*
 * Declares the visit operations without implementing them. HomeVisitBLL calls CreateVisitAsync and
 * reads the response's Result and VisitId. Visits are named by string ids, and the bulk marking
 * operations return lists of visit-id results.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    /// <summary>
    /// Visits: create, update and delete a visit, its papers (details, receipt, barcodes, comment logs),
    /// the workflow marks over one or many visits, the edits and the visit counts.
    /// </summary>
    public interface IVisitBLL
    {
        List<AK_GetVisitDetailsWithTests_Result> GetVisitDetailsWithTests(string visitID);
        /// <summary>
        /// A null userId is accepted here, while GetDeletedVisitsForAll takes no user at all.
        /// </summary>
        Task<List<KO_GetDeletedVisitsByUserId_Result>> GetDeletedVisitsForUser(int? userId);
        Task<List<KO_GetDeletedVisitsByUserId_Result>> GetDeletedVisitsForAll();
        Task<int> GetCurrntVisitCounts(System.DateTime dateTime);
        /// <summary>
        /// Each Mark method and each Update...Comment method takes one parameter object and returns
        /// a list of ResultWithVisitIdResponse.
        /// </summary>
        Task<List<ResultWithVisitIdResponse>> MarkPrint(PrintRequestParameters model);
        Task<List<ResultWithVisitIdResponse>> MarkFollowUp(FollowUpRequestParameters model);
        Task<List<ResultWithVisitIdResponse>> UpdateFollowUpComment(FollowUpCommentRequestParameters model);
        Task<List<ResultWithVisitIdResponse>> UpdateProthComment(ProthCommentRequestParameters model);
        /// <summary>
        /// MarkDeliver and MarkWhatsApp return cash-later results instead of plain visit-id
        /// results.
        /// </summary>
        Task<List<ResultWithCashLaterResponse>> MarkDeliver(DeliverRequestParameters model);
        Task<List<KO_GetReceiptByVisitId>> GetReceiptByVisitId(string visitId);
        Task<List<KO_GetVisitBarcodes>> VisitBarcode(string visitId);
        Task<ResultWithVisitIdResponse> UpdateComment(UpdateVisitCommentRequest model);
        /// <summary>
        /// Returns a plain ResultResponse, which carries no visit id.
        /// </summary>
        Task<ResultResponse> UpdateVisitTestToLabToLab(UpdateVisitTestToBeLabToLabRequest model);
        Task<ResultWithVisitIdResponse> UpdateVisitDoctor(UpdateVisitDoctortParameters model);
        Task<ResultWithVisitIdResponse> UpdateVisitDeel(UpdateVisitDeeltParameters model);
        Task<ResultWithVisitIdResponse> UpdateVisitTreatment(UpdateVisitTreatmentParameters model);
        Task<List<ResultWithVisitIdResponse>> MarkComputerIn(MarkComputerInRequest model);
        Task<List<ResultWithVisitIdResponse>> MarkComputerBy(MarkComputerByRequest model);
        /// <summary>
        /// Takes userId separately from model.CurrentUserId; HomeVisitBLL passes the same id to
        /// both.
        /// </summary>
        Task<ResultWithVisitIdResponse> CreateVisitAsync(CreateVisitParameters model, int userId);
        Task<ResultWithVisitIdResponse> UpdateVisitAsync(UpdateVisitParameters model);
        /// <summary>
        /// oldVisit has the type that GetVisitDetailsWithTests returns, so the rows read by that
        /// method can be handed in here.
        /// </summary>
        Task<ResultWithVisitIdResponse> DeleteVisitAsync(DeleteVisitParameters model, int userId, List<AK_GetVisitDetailsWithTests_Result> oldVisit);
        Task<ResultWithVisitIdResponse> UpdateLater(UpdateVisitLaterRequest model);
        Task<ResultWithVisitIdResponse> RefundAmount(RefundAmoundRequest model);
        Task<ResultWithVisitIdResponse> ReviewOneTest(OneTestRequest model);
        Task<ResultWithVisitIdResponse> DeliverOneTest(OneTestRequest model);
        Task<List<KO_GetCommentsLogsForVisit_Result>> GetCommentsLogsForVisit(string visitId);
        Task<List<ResultWithVisitIdResponse>> MarkReview(ReviewParameter model);
        Task<List<ResultWithCashLaterResponse>> MarkWhatsApp(MarkWhatsAppParameters model);
        /// <summary>
        /// Deliverd is synchronous and returns a string; doLater stays true unless the caller
        /// passes false.
        /// </summary>
        string Deliverd(int userid, string docid, System.DateTime clientDate, bool doLater = true);
    }
}
