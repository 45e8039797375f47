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
                return (await DB.SaveChangesAsync()) == 1 ? new UpdateReasonResponse("success") : new UpdateReasonResponse("failed");
            }
        }
    }
}
