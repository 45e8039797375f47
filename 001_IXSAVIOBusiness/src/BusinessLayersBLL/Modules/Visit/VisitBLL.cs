using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Business.BusinessLayersBLL;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class VisitBLL : IXSAVIOBaseBLL
    {
        public VisitBLL(string LabID) : base(LabID)
        {
        }

        public List<AK_GetVisitDetailsWithTests_Result> GetVisitDetailsWithTests(string visitID)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                return DB.AK_GetVisitDetailsWithTests(visitID);
            }
        }
        public async Task<UpdateVisitCommentResponse> UpdateComment(UpdateVisitCommentRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                try
                {
                    var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                    if (req != null)
                    {
                        req.COMMENT = model.Comment;
                        return (await DB.SaveChangesAsync()) == 1 ? new UpdateVisitCommentResponse("success") : new UpdateVisitCommentResponse("faild");
                    }
                    return new UpdateVisitCommentResponse("faild");
                }
                catch (System.Exception)
                {
                    return new UpdateVisitCommentResponse("faild");
                }
            }
        }
        public async Task<List<PrintResponse>> MarkPrint(PrintRequestParameters model)
        {
            List<PrintResponse> res = new List<PrintResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    if (req.Quest7 != model.PrintCheck)
                    {
                        req.Quest7 = model.PrintCheck;
                        req.Quest6 = false;
                        req.Quest5 = false;
                        req.a44 = null;
                        req.PRINTED_BY = model.PrintCheck ? model.UserId : null;
                        req.PRINTED_AT = model.PrintCheck ? model.ClientDate : null;
                        res.Add(new PrintResponse(req.DOCID, "success"));
                    }
                    else
                    {
                        res.Add(new PrintResponse(req.DOCID, "faild"));
                    }
                });
                await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<UpdateVisitDoctorResponse> UpdateVisitDoctor(UpdateVisitDoctortParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                req.DOCTORID = model.NewDoctorId;
                return (await DB.SaveChangesAsync()) == 1 ? new UpdateVisitDoctorResponse("success") : new UpdateVisitDoctorResponse("faild");
            }
        }
        public async Task<UpdateVisitTreatmentResponse> UpdateVisitTreatment(UpdateVisitTreatmentParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                switch (model.TreatmentType)
                {
                    case TreatmentType.Acutecot:
                        req.Quest1 = model.Value;
                        break;
                    case TreatmentType.LongtermTreatment:
                        req.Quest2 = model.Value;
                        break;
                    case TreatmentType.ChronicIndicationTreatment:
                        req.Quest3 = model.Value;
                        break;
                }
                return (await DB.SaveChangesAsync()) == 1 ? new UpdateVisitTreatmentResponse("success") : new UpdateVisitTreatmentResponse("faild");
            }
        }
        public async Task<List<MarkComputerInResponse>> MarkComputerIn(MarkComputerInRequest model)
        {
            List<MarkComputerInResponse> res = new List<MarkComputerInResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    if (model.ComputerInCheck)
                    {
                        if (req.computerin_by == null)
                        {
                            req.computerin_by = model.UserId;
                            req.computerin_At = model.ClientDate;
                            res.Add(new MarkComputerInResponse(req.DOCID, "success"));
                        }
                        else
                        {
                            res.Add(new MarkComputerInResponse(req.DOCID, "faild"));
                        }
                    }
                    else
                    {
                        if (req.computerin_by == model.UserId)
                        {
                            req.computerin_by = null;
                            req.computerin_At = null;
                            res.Add(new MarkComputerInResponse(req.DOCID, "unmarksuccess"));
                        }
                        else
                        {
                            res.Add(new MarkComputerInResponse(req.DOCID, "YouCantNot"));
                        }

                    }
                });
                var dbResult = await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<List<MarkComputerByResponse>> MarkComputerBy(MarkComputerByRequest model)
        {
            List<MarkComputerByResponse> res = new List<MarkComputerByResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    if (model.ComputerByCheck)
                    {
                        if (req.computer_by == null)
                        {
                            req.computer_by = model.UserId;
                            req.computer_At = model.ClientDate;
                            res.Add(new MarkComputerByResponse(req.DOCID, "success"));
                        }
                        else
                        {
                            res.Add(new MarkComputerByResponse(req.DOCID, "faild"));
                        }
                    }
                    else
                    {
                        if (req.computer_by == model.UserId)
                        {
                            req.computer_by = null;
                            req.computer_At = null;
                            res.Add(new MarkComputerByResponse(req.DOCID, "unmarksuccess"));
                        }
                        else
                        {
                            res.Add(new MarkComputerByResponse(req.DOCID, "YouCantNot"));
                        }
                    }
                });
                var dbResult = await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<int> GetCurrntVisitCounts(System.DateTime dateTime)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.REQs.Where(x => x.DOCDATE > dateTime && x.PID == 1).CountAsync();
        }

    }
}
