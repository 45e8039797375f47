/*
 * Declares review operations: loading review rows for a date range over a list of branches, and
 * reviewing or cancelling a review, both of which return a ReviewResponse.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IReviewBLL
    {
        Task<List<AK_Review_Result>> GetAllReviewData(DateRangeWithBranchsList model);
        Task<ReviewResponse> CancelReview(ReviewParameter model);
        Task<ReviewResponse> Review(ReviewParameter model);
    }
}
