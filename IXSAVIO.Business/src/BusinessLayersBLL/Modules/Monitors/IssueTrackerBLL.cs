/*
 * Lists the KO_getAllissues rows for one user id. ToList runs the query while the per-call context
 * is still open, because the context is disposed when the method returns.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Business.BusinessLayersBLL;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public class IssueTrackerBLL : IXSAVIOBaseBLL, IIssueTrackerBLL
    {
        public IssueTrackerBLL(string LabID) : base(LabID)
        {
        }
        public List<KO_getAllissues_Result> GetAllIssues(int UserId)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                return DB.KO_getAllissues(UserId).ToList();
            }
        }
    }
}
