using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    /// <summary>
    /// Home visit requests: add, update, list, check, delete, and convert one into a visit.
    /// </summary>
    public interface IHomeVisitBLL
    {
        Task<bool> AddNewHomeVisit(HomeVisitEditorRequest model, int userId);
        Task<bool> UpdateHomeVisit(HomeVisitEditorRequest model);
        Task<List<KO_GetAllHomeVisitRequest_Result>> GetAllHomeVisitRequest();
        Task<bool> ConvertHomeVisitRequestToVisit(ConvertHomeVisitToVisitRequest model, int userId);
        Task<bool> CheckIfCustomerHasHomeVisitRequest(CheckIfCustomerHasHomeVisitRequest model);
        Task<bool> DeletetHomeVisitRequest(int homeVisitRequestId);
    }
}
