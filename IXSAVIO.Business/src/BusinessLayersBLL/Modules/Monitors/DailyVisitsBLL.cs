/*
 * Returns the rows of the KHA_DailyVisits call for one request, through a context that is opened
 * on the lab's connection string for that call only and disposed once the awaited result arrives.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Business.BusinessLayersBLL;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public class DailyVisitsBLL : IXSAVIOBaseBLL, IDailyVisitsBLL
    {
        public DailyVisitsBLL(string LabID) : base(LabID)
        {
        }
        public async Task<List<KHA_DailyVisits_Result>> DailyVisits(DailyVisitsRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                return await DB.KHA_DailyVisits(model);
            }
        }
    }
}
