/*
 * Declares one asynchronous call that returns daily visit rows for a request.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IDailyVisitsBLL
    {
        Task<List<KHA_DailyVisits_Result>> DailyVisits(DailyVisitsRequest model);
    }
}
