using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Membership lookup: the generic lookup operations plus reordering.
    /// </summary>
    public interface IMembershipBLL : ILookUpsBLL<Membership>
    {
        Task<int> ReOrder(ReOrderViewModel model);
    }
}
