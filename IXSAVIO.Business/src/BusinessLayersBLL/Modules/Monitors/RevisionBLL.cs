/*
 * Lists revision rows for a date range and a branch list, and stores a visit's revision reason in
 * its a44 column. MarkPrint clears that column whenever the print flag changes.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Business.BusinessLayersBLL;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public class RevisionBLL : IXSAVIOBaseBLL, IRevisionBLL
    {
        public RevisionBLL(string LabID) : base(LabID)
        {
        }
        public async Task<List<AK_Revision_Result>> GetAllRevisionData(DateRangeWithBranchsList model)
        {

            using (var DB = new MELMEBEXContext(conString))
            {
                return   await DB.AK_Revision(model);
            }
        }
        public async Task<UpdateReasonResponse> UpdateReason(UpdateReasonParameters model)
        {

            using (var DB = new MELMEBEXContext(conString))
            {
                var Req = DB.REQs.FirstOrDefault(x => x.DOCID == model.VisitId);
                Req.a44 = model.Reason;
                // Written even when unchanged, so the same reason again is saved as success.
                DB.Entry(Req).Property(x => x.a44).IsModified = true;
                // Only the one REQ row is marked, so any count other than 1 means the row was not
                // written and the answer is "failed".
                return (await DB.SaveChangesAsync()) == 1 ? new UpdateReasonResponse("success") : new UpdateReasonResponse("failed");
            }
        }
    }
}
