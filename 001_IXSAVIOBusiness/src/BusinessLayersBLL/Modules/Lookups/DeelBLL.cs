using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Dealer lookup for drop-downs.
    /// </summary>
    public class DeelBLL : IXSAVIOBaseBLL
    {
        public DeelBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Projects each dealer to its ID and name, reading only those columns.
        /// </summary>
        public async Task<List<DeelsDropDown>> GetAllDeelsForDropDown()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.Deels.Select(x=> new DeelsDropDown
            {
                DeelId=x.docid,
                DeelName=x.docname,
            }).ToListAsync();
        }
    }
}
