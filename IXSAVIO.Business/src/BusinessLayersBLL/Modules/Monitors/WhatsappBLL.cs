/*
 * Marks or unmarks visits as sent by WhatsApp, recording who set the mark and when, and passes
 * WhatsApp searches through to the context. A visit can change only when its Quest7 flag is true.
 * An outstanding LATER balance blocks the change unless the caller allows it, and only the user
 * who set a mark may clear it. The list overload works through many visits, saves once at the end
 * and returns a status for each visit. The single-visit overload returns one status string and
 * saves only when something changes.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
 public class WhatsappBLL : IXSAVIOBaseBLL, IWhatsappBLL
    {
        public WhatsappBLL(string LabID) : base(LabID)
        {

        }
        public async Task<List<AK_Whatsapp_result>> AK_WhatsappSearch(WhatsappParameters model)
        {
            await using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.AK_WhatsappSearch(model);
        }
      
        public List<MarkWhatsAppResponse> WhatsApp(MarkWhatsAppParameters model)
        {
            List<MarkWhatsAppResponse> res = new List<MarkWhatsAppResponse>();
            using MELMEBEXContext con = new MELMEBEXContext(conString);
            // Ids with no matching visit are dropped here, so the response list can be shorter
            // than VisitsId and holds entries only for visits that were found.
            List<REQ> reqList = con.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();

            reqList.ForEach(req =>
            {
                if (req.Quest7 == true)
                {
                    // Unmarking in this overload does not check LATER, unlike the single-visit
                    // overload, which checks it before both branches.
                    if (!model.WhatsappCheck)
                    {
                        if (req.WhatsApp_by == model.WhatsAppBy)
                        {
                            req.WhatsApp_by = null; req.WhatsApp_At = null;
                            res.Add(new MarkWhatsAppResponse(req.DOCID, "UnWhatsappSuccess")); }
                        else
                            res.Add(new MarkWhatsAppResponse(req.DOCID, "YouAreNotUserThatCreateTheAction"));
                    }
                    else
                    {
                        if (!model.EvenifLaterCash)
                            if (req.LATER > 0.0)
                            {
                                // Example: LATER 50 gives "HaveLater:50".
                                res.Add(new MarkWhatsAppResponse(req.DOCID, "HaveLater:" + Convert.ToString(req.LATER)));
                                // Returning from the lambda skips only this visit, and ForEach
                                // goes on to the next one.
                                return;
                            }
                        // A visit that is already marked, even by the same user, is refused rather
                        // than marked again.
                        if (req.WhatsApp_by == null)
                        {
                            req.WhatsApp_by = model.WhatsAppBy;
                            req.WhatsApp_At = model.ClientDateTime; 
                            res.Add(new MarkWhatsAppResponse(req.DOCID, "WhatsappSuccess"));
                        }
                        else
                            res.Add(new MarkWhatsAppResponse(req.DOCID, "YouAreNotUserThatCreateTheAction"));
                    }
                }
                else
                {
                    res.Add(new MarkWhatsAppResponse(req.DOCID, "Not Print"));
                }
            });
            // One save writes every mark and unmark made in the loop; refused visits are left
            // unchanged.
            con.SaveChanges();

            return res;
        }

        /// <summary>
        /// Update WhatsApp status for a visit.
        /// </summary>
        public string WhatsApp(int WhatsAppBy, string VisitId, DateTime ClientDateTime, bool WhatsappCheck, bool evenifLaterCash)
        {
            string response = "";
            using MELMEBEXContext con = new MELMEBEXContext(conString);
            REQ req = con.REQs.Where(r => r.DOCID == VisitId).FirstOrDefault();
            // A visit that is not found and one whose Quest7 is not true both answer "Not Print".
            if (req != null && req.Quest7 == true)
            {
                // The LATER check comes before both branches, so an outstanding balance blocks
                // unmarking as well as marking unless evenifLaterCash is set.
                if (!evenifLaterCash)
                    if (req.LATER>0.0)
                    {
                        response = "HaveLater:" + Convert.ToString(req.LATER);
                        return response;
                    }
                if (!WhatsappCheck)
                {
                    if (req.WhatsApp_by == WhatsAppBy)
                    {
                        req.WhatsApp_by = null;
                        req.WhatsApp_At = null;
                        con.SaveChanges();
                        response = "UnWhatsappSuccess";
                    }
                    else
                        response = "YouAreNotUserThatCreateTheAction";
                }
                else
                {
                    if (req.WhatsApp_by == null)
                    {
                        req.WhatsApp_by = WhatsAppBy;
                        req.WhatsApp_At = ClientDateTime;
                        con.SaveChanges(); response = "WhatsappSuccess";
                    }
                    else
                        response = "YouAreNotUserThatCreateTheAction";
                }
            }
            else
            {
                response =   "Not Print";
            }

            return response;
        }
    }
}
