using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    /// <summary>
    /// Returns every price list.
    /// </summary>
    public interface IPriceListsBLL
    {
        Task<List<GetAllPriceListsResponse>> GetAllPriceLists();
    }
}
