/*
 * Declares one call that lists issue rows for a given user id.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IIssueTrackerBLL
    {
        List<KO_getAllissues_Result> GetAllIssues(int UserId);
    }
}
