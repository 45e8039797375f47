/*
 * Declares revision operations: loading revision rows for a date range over a list of branches,
 * and updating a reason.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IRevisionBLL
    {
        Task<List<AK_Revision_Result>> GetAllRevisionData(DateRangeWithBranchsList model);
        Task<UpdateReasonResponse> UpdateReason(UpdateReasonParameters model);
    }
}
