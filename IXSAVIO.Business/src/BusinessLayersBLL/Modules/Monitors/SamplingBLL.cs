/*
 * Records who pulled a visit's samples, in three kinds (pull, second pull and pull under), each
 * with its own user and time columns on the REQ row. A claim is taken only when that kind is free,
 * and it is released only by the user who holds it; any clash answers "thief". Pull and pull under
 * also set PULLSECOND when one of the visit's tests is listed in PullSecondTests, which
 * CheckSecond finds through its own context.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Business.BusinessLayersBLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public class SamplingBLL : IXSAVIOBaseBLL, ISamplingBLL
    {
        public SamplingBLL(string MyLabID) : base(MyLabID) { }
        public List<AK_SamplingData_Result> GetAllSamplingData(DateTime dateFrom, DateTime dateTo, int pid)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                return DB.AK_SamplingData(dateFrom, dateTo, pid).ToList();
            }
        }
        public bool CheckSecond(string docid)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var testsForReq = DB.REQDETs.Where(x => x.DOCID == docid).Select(x => x.TESTCODE).ToList();
                var AllSecondTestsCodes = DB.PullSecondTests.Select(x => x.Testcode).ToList();
                // True when at least one test code of the visit appears in PullSecondTests. Both
                // lists are loaded into memory and compared there, and a visit without tests gives
                // false.
                return testsForReq.Any(x => AllSecondTestsCodes.Any(y => y == x));
            }
        }
        public SamplingOperationResponse Operations(SamplingOperationParameters model)
        {
            
            // User id 0 is refused before any database work.
            if (model.UserId == 0) return new SamplingOperationResponse("faild");
            using (var DB = new MELMEBEXContext(conString))
            {
                var r = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if (r == null) return new SamplingOperationResponse("faild");
                if (model.Type == 1) // pull
                {
                    if (r.pull.HasValue) return new SamplingOperationResponse("thief");
                    r.pull = model.UserId;
                    r.pull_at = model.ClientDate;
                    if (CheckSecond(model.VisitId)) r.PULLSECOND = 1;
                }
                else if (model.Type == 2) //pullSecond
                {
                    if (r.pullsecond_by.HasValue) return new SamplingOperationResponse("thief");
                    r.pullsecond_by = model.UserId;
                    r.PullSecond_AT = model.ClientDate;
                }
                else if (model.Type == 3) // pullUnder
                {
                    if (r.pullunder_BY.HasValue) return new SamplingOperationResponse("thief");
                    r.pullunder_BY = model.UserId;
                    r.pullunder_AT = model.ClientDate;
                    if (CheckSecond(model.VisitId)) r.PULLSECOND = 1;
                }
                else if (model.Type == 11)//unpull
                {
                    // Releasing leaves PULLSECOND as it is. When no user holds the claim, the
                    // stored null never equals the user id, so releasing a free claim also answers
                    // "thief".
                    if (r.pull != model.UserId) return new SamplingOperationResponse("thief");
                    r.pull = null;
                    r.pull_at = null;
                }
                else if (model.Type == 22)// unpullSecond
                {
                    if (r.pullsecond_by != model.UserId) return new SamplingOperationResponse("thief");
                    r.pullsecond_by = null;
                    r.PullSecond_AT = null;
                }
                else if (model.Type == 33)// unpullUnder
                {
                    if (r.pullunder_BY != model.UserId) return new SamplingOperationResponse("thief");
                    r.pullunder_BY = null;
                    r.pullunder_AT = null;
                }

                // A Type other than 1, 2, 3, 11, 22 or 33 changes nothing, so SaveChanges returns
                // 0 and the answer is "faild". A success echoes the Type back.
                return (DB.SaveChanges() > 0) ? new SamplingOperationResponse("success", model.Type, 1) : new SamplingOperationResponse("faild");
            }
        }







    }
}
