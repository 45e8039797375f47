using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Membership lookup.
    /// </summary>
    public class MembershipBLL : IXSAVIOBaseBLL
    {
        public MembershipBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Returns every membership row without filtering.
        /// </summary>
        public async Task<List<Membership>> GetAllMemberships()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.memberships.ToListAsync();

        }
    }
}
