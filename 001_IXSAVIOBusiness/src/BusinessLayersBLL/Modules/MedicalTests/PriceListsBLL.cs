using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    /// <summary>
    /// Price list lookups.
    /// </summary>
    public class PriceListsBLL : IXSAVIOBaseBLL, IPriceListsBLL
    {
        public PriceListsBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Returns only active lists, as ID and name pairs.
        /// </summary>
        public async Task<List<GetAllPriceListsResponse>> GetAllPriceLists()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.prices.Where(x => x.isActive == true)
                .Select(x => new GetAllPriceListsResponse
                {
                    PriceListID = x.docid,
                    PriceListName = x.docname
                })
                .ToListAsync();
        }
    }
}
