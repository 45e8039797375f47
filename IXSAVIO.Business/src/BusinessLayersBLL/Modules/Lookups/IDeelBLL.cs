using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Deals lookup; create and update take the acting user's id.
    /// </summary>
    public interface IDeelBLL
    {
        Task<List<DealViewModel>> GetAll();
        Task<List<DealViewModel>> GetAllForDropDown();
        Task<DealViewModel> Create(DealViewModel model, int userId);
        Task<int> Update(DealViewModel model, int userId);
        Task<int> Delete(int Id);
        Task<int> ReOrderDeel(ReOrderViewModel model);
    }
}
