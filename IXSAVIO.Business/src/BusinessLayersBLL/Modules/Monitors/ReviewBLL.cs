/*
 * Marks and unmarks the review of one printed visit on its REQ row. Quest7 must be true (MarkPrint
 * sets it), Quest5 is the review flag, and tzrf and tzrf_at hold who reviewed and when. A review
 * belongs to the user who made it, so no other user can review over it or cancel it. Each call
 * opens its own context and saves once.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Business.BusinessLayersBLL;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public class ReviewBLL : IXSAVIOBaseBLL, IReviewBLL
    {
        public ReviewBLL(string LabID) : base(LabID)
        {
        
        }
        public async Task<List<AK_Review_Result>> GetAllReviewData(DateRangeWithBranchsList model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                return await DB.AK_Review(model);
            }
        }
        public async Task<ReviewResponse> Review(ReviewParameter model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if ((bool)req.Quest7)
                {
                    // The same user may review again, which only moves tzrf_at to the new client
                    // date.
                    if (req.tzrf is not null && req.tzrf != model.UserId) return new ReviewResponse("Reviewed Before BY Other");

                    req.Quest5 = true;
                    req.tzrf = model.UserId;
                    req.tzrf_at = model.ClientDate;
                    await DB.SaveChangesAsync();
                    return new ReviewResponse("Review Success");
                }
                return new ReviewResponse("Not Print");
            }
        }
        public async Task<ReviewResponse> CancelReview(ReviewParameter model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if ((bool)req.Quest7)
                {
                    // Only the reviewing user can cancel. On an unreviewed visit tzrf is null,
                    // which never equals a user id, so the answer is "Can not Cancel This".
                    if (req.tzrf != model.UserId) return new ReviewResponse("Can not Cancel This");

                    req.Quest5 = false;
                    req.tzrf = null; 
                    req.tzrf_at = null;
                    await DB.SaveChangesAsync();
                    return new ReviewResponse("Reviewed Canceled");
                }
                return new ReviewResponse("Not Print");
            }
        }
    }
}
