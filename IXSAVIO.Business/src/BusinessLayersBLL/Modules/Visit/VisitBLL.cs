/*
 * Keeps a lab visit (a REQ row keyed by DOCID) and the rows that hang off it: test details, result
 * rows, discount lines and payment rows. Each public method opens its own context and saves at
 * most once, so an early return writes nothing. Create and update run SetVisitValues, then
 * AddVisitTests, which ends with AddCasher; update and delete first queue the removal of child
 * rows with RemoveVisitTests. The batch markers answer once for each visit found. Delivery,
 * WhatsApp and review go through ReqBLL, WhatsappBLL and ReviewBLL.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Business.BusinessLayersBLL;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class VisitBLL : IXSAVIOBaseBLL, IVisitBLL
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
        public async Task<ResultWithVisitIdResponse> UpdateComment(UpdateVisitCommentRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                try
                {
                    var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                    if (req != null)
                    {
                        req.COMMENT = model.Comment;
                        // SaveChanges counts changed rows, so setting the same comment again gives
                        // 0 and answers "faild", unlike RevisionBLL.UpdateReason, which forces the
                        // write.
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
        public async Task<List<ResultWithVisitIdResponse>> MarkPrint(PrintRequestParameters model)
        {
            List<ResultWithVisitIdResponse> res = new List<ResultWithVisitIdResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                // Only visits that are found get an entry in the answer, one entry each.
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    // Only a real change of the print flag counts; asking for the state a visit
                    // already has answers "faild" for that visit.
                    if (req.Quest7 != model.PrintCheck)
                    {
                        req.Quest7 = model.PrintCheck;
                        // Any print change, on or off, drops the review flag Quest5 set by
                        // ReviewBLL.Review, drops Quest6, and clears the revision reason a44, so a
                        // reprinted visit has to be reviewed again.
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
                // One save covers the whole batch, after every visit has been decided.
                await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<ResultWithVisitIdResponse> UpdateVisitDoctor(UpdateVisitDoctortParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if (req == null) return new UpdateVisitDoctorResponse("faild");
                req.DOCTORID = model.NewDoctorId;
                // As in UpdateComment, an unchanged doctor id saves 0 rows and answers "faild".
                return (await DB.SaveChangesAsync()) == 1 ? new UpdateVisitDoctorResponse("success") : new UpdateVisitDoctorResponse("faild");
            }
        }
        public async Task<ResultWithVisitIdResponse> UpdateVisitTreatment(UpdateVisitTreatmentParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if (req == null) return new UpdateVisitTreatmentResponse("faild");
                // Quest1, Quest2 and Quest3 are the same flags that SetVisitValues fills from
                // Sugar, Thyroid and Proth. A TreatmentType outside the three cases changes
                // nothing, so the answer is "faild".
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
        public async Task<List<ResultWithVisitIdResponse>> MarkComputerIn(MarkComputerInRequest model)
        {
            List<ResultWithVisitIdResponse> res = new List<ResultWithVisitIdResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    // When ComputerInCheck is true, the mark is claimed for the user only if
                    // nobody holds it. When it is false, the mark is released only for the user
                    // who holds it; anyone else gets "YouCantNot".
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
                await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<List<ResultWithVisitIdResponse>> MarkComputerBy(MarkComputerByRequest model)
        {
            List<ResultWithVisitIdResponse> res = new List<ResultWithVisitIdResponse>();
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(req =>
                {
                    // Same claim and release rules as MarkComputerIn, applied to computer_by and
                    // computer_At.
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
                await DB.SaveChangesAsync();
                return res;
            }
        }
        public async Task<int> GetCurrntVisitCounts(System.DateTime dateTime)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            // Counts only visits of branch (PID) 1 that are dated strictly after the given time.
            return await db.REQs.Where(x => x.DOCDATE > dateTime && x.PID == 1).CountAsync();
        }
        public async Task<List<KO_GetDeletedVisitsByUserId_Result>> GetDeletedVisitsForUser(int? userId)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.KO_GetDeletedVisitsByUserId(userId);
        }
        public async Task<List<KO_GetDeletedVisitsByUserId_Result>> GetDeletedVisitsForAll()
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            // A null user id asks the same call for the deleted visits of every user.
            return await db.KO_GetDeletedVisitsByUserId(null);
        }
        public async Task<ResultWithVisitIdResponse> CreateVisitAsync(CreateVisitParameters model, int userId)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                // The customer is looked up by CUSTCODE, and its code, name, sex and age unit are
                // copied onto the visit.
                CUSTOMER customer = DB.CUSTOMERS.Where(x => x.CUSTCODE == model.CustomerCode).FirstOrDefault();
                if (customer == null) return new ResultWithVisitIdResponse(null, "Customer Not Found");

                // Age in days is taken at the server's current time. For example, 800 days gives Y
                // = 2, age365 = 70, M = 70 / 31 = 2 and D = 70 % 31 = 8, which counts every year
                // as 365 days and every month as 31.
                var pureage = (DateTime.Now - customer.CUSTBIRTH).Days;
                var age365 = pureage % 365;
                // Each serial is the num of the first row of its stored call. Both calls are keyed
                // by the registering branch, and the day serial also by the visit's day.
                var docSerial = DB.KO_GetDocSerialByYear(model.RegisterFromBranchId).FirstOrDefault().num;
                var daySerial = DB.KO_GetDaySerialByPidAndDay(model.RegisterFromBranchId, model.CreateVisitDateTime.ToString("yyyy-MM-dd")).FirstOrDefault().num;
                // DOCID is the visit date's two-digit year, then the branch in two digits, then
                // the serial in five, so branch 3 with serial 42 gives yy + "03" + "00042".
                // SampleNo puts a 1 before the unpadded serial, so 42 gives 142. DELVTIME keeps
                // "09" as literal text, so a create time of 14:35:20 gives "09:35:20".
                REQ req = new REQ
                {
                    CYEAR = DateTime.Now.Year,
                    PID = model.RegisterFromBranchId,
                    DOCSERIAL = docSerial,
                    DOCID = model.CreateVisitDateTime.ToString("yy") + model.RegisterFromBranchId.ToString("00") + docSerial.ToString("00000"),
                    TID = "0",
                    SampleNo = long.Parse("1" + docSerial.ToString()),
                    DaySerial = ReqBLL.CalcDaySerial(model.RegisterFromBranchId, daySerial),
                    DOCDATE = model.CreateVisitDateTime,
                    DOCTIME = model.CreateVisitDateTime.ToString("HH:mm"),
                    DELVDATE = model.CreateVisitDateTime,
                    DELVTIME = model.CreateVisitDateTime.ToString("09:mm:ss"),
                    Y = pureage / 365,
                    M = age365 / 31,
                    D = age365 % 31,
                    PureAge = pureage,
                    Quest6 = false,
                    Quest7 = false,
                    Quest5 = false,
                    A1 = "",
                    A3 = "",
                    A4 = "",
                    a44 = "",
                    CREATED_AT = model.CreateVisitDateTime,
                    CREATED_BY = userId,
                    CUSTCODE = customer.CUSTCODE,
                    CUSTNAME = customer.CUSTNAME,
                    CUSTSEX = customer.CUSTSEX,
                    AGEUNIT = customer.AGEUNIT,
                    MDOIFY_AT = model.CreateVisitDateTime,
                    MODIFY_BY = userId,
                    VERFIY = false,
                    Verfiy_by = 1
                };
                // SetVisitValues must run before AddVisitTests, because AddVisitTests copies the
                // doctor, the deal and the amounts from req into the detail and payment rows.
                SetVisitValues(req, model);
                DB.REQs.Add(req);
                var testsResult = AddVisitTests(DB, req, model, userId);
                // Returning here skips SaveChanges, so neither the visit nor any test already
                // added is written.
                if (testsResult != "success") return new ResultWithVisitIdResponse(req.DOCID, testsResult);

                await DB.SaveChangesAsync();
                return new ResultWithVisitIdAndDaySerialResponse(req.DaySerial, req.DOCID, ResultResponseEnum.Success);
            }
        }
        public async Task<ResultWithVisitIdResponse> UpdateVisitAsync(UpdateVisitParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.FirstOrDefault(x => x.DOCID == model.VisitId);
                if (req == null) return new ResultWithVisitIdResponse(model.VisitId, "Visit Not Found");

                // The modify time is set before AddVisitTests because its result rows and payment
                // row take their dates from MDOIFY_AT, and AddCasher reads MDOIFY_AT.Value.
                SetVisitValues(req, model);
                req.MDOIFY_AT = model.ClientDate;
                req.MODIFY_BY = model.UserId;
                // All child rows are removed and written again from the request. This includes
                // every payment row, so rows added by UpdateLater or RefundAmount are replaced by
                // one row for the current PAIED.
                RemoveVisitTests(DB, model.VisitId);
                var testsResult = AddVisitTests(DB, req, model, model.UserId);
                // An unknown test code returns before saving, so the queued removals are not
                // written either.
                if (testsResult != "success") return new ResultWithVisitIdResponse(req.DOCID, testsResult);

                await DB.SaveChangesAsync();
                return new ResultWithVisitIdAndDaySerialResponse(req.DaySerial, req.DOCID, ResultResponseEnum.Success);
            }
        }
        public async Task<ResultWithVisitIdResponse> DeleteVisitAsync(DeleteVisitParameters model, int userId, List<AK_GetVisitDetailsWithTests_Result> oldVisit)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.FirstOrDefault(x => x.DOCID == model.VisitId);
                if (req == null) return new ResultWithVisitIdResponse(model.VisitId, "Visit Not Found");

                // The deleted visit is kept as a UserDeletedVisits row, with the caller's visit
                // details serialized to JSON, and this row is written in the same save as the
                // removals.
                DB.UserDeletedVisits.Add(new UserDeletedVisits
                {
                    VisitId = req.DOCID,
                    DaySerial = req.DaySerial,
                    Customer = req.CUSTNAME,
                    DeleteReason = model.Reason,
                    VisitObject = JsonConvert.SerializeObject(oldVisit),
                    UserId = userId,
                    VisitCreatedAt = req.CREATED_AT,
                    DeletedAt = model.ClientDateTime
                });
                RemoveVisitTests(DB, model.VisitId);
                DB.REQs.Remove(req);
                await DB.SaveChangesAsync();
                return new ResultWithVisitIdResponse(req.DOCID, "success");
            }
        }
        /// <summary>
        /// The values a visit takes from a create or an update request.
        /// </summary>
        private void SetVisitValues(REQ req, CreateVisitParameters model)
        {
            req.DOCTORID = model.DoctorId;
            req.PRICEID = model.PriceListId;
            req.DEELID = model.DeelId;
            req.THETOTAL = model.Total;
            req.AFTERDISC = model.AfterDealDiscount;
            req.DISCRATE = model.DiscRate;
            req.DISCVALUE = model.DiscValue;
            req.OTHERS = model.Others;
            req.PAIED = model.Paid;
            req.LATER = model.Later;
            // THEVALUE is the total after the deal discount plus others; for example,
            // AfterDealDiscount 90 and Others 10 give 100.
            req.THEVALUE = model.Others + model.AfterDealDiscount;
            // TESTCOUNT counts the tests as sent, before AddVisitTests checks their codes.
            req.TESTCOUNT = model.Tests.Count;
            // An absent comment is stored as a single space.
            req.COMMENT = model.VisitComment == null ? " " : model.VisitComment;
            req.Quest1 = model.Sugar;
            req.Quest2 = model.Thyroid;
            req.Quest3 = model.Proth;
            req.Quest4 = model.IsUrgent;
            req.ProthComment = model.ProthComment;
        }
        /// <summary>
        /// A visit's tests, their result rows, its discount lines and its payment row (as ReqBLL.SaveReq writes
        /// them); answers "success" or which test code is unknown.
        /// </summary>
        private string AddVisitTests(MELMEBEXContext DB, REQ req, CreateVisitParameters model, int userId)
        {
            // The index i starts at 0 in request order and becomes the RESULT row's TESTORDER.
            foreach (var item in model.Tests.Select((value, i) => new { i, value }))
            {
                var test = DB.Tests.FirstOrDefault(x => x.TestCode == item.value.TestCode);
                // The first unknown code stops the loop, so no discount lines or payment row are
                // added. Rows of earlier tests stay in the context, but the callers return without
                // saving.
                if (test == null) return "Test Not Found:" + item.value.TestCode;

                // Copies the visit's header values, with GetValueOrDefault turning null ids and
                // ages into 0. The detail's SampleNo is the DOCID read as a number, while the
                // RESULT row takes the visit's own SampleNo.
                DB.REQDETs.Add(new REQDET
                {
                    TESTCODE = test.TestCode,
                    DOCID = req.DOCID,
                    SLSID = req.SLSID.GetValueOrDefault(),
                    LABID = req.LABID.GetValueOrDefault(),
                    ACCTYPE = req.ACCTYPE.GetValueOrDefault(),
                    DEELID = req.DEELID.GetValueOrDefault(),
                    DOCTORID = req.DOCTORID.GetValueOrDefault(),
                    DOCTYPE = req.DOCTYPE,
                    D = req.D.GetValueOrDefault(),
                    M = req.M.GetValueOrDefault(),
                    Y = req.Y.GetValueOrDefault(),
                    AGEUNIT = req.AGEUNIT,
                    CUSTAGE = req.CUSTAGE,
                    CUSTCODE = req.CUSTCODE,
                    CYEAR = req.CYEAR,
                    PID = req.PID,
                    DEVDATE = DateTime.Now,
                    DELVTIME = req.DELVTIME,
                    DOCTIME = req.DOCTIME,
                    DOCDATE = req.DOCDATE,
                    SampleNo = long.Parse(req.DOCID),
                    TID = "0",
                    DaySerial = req.DaySerial,
                    TESTTYPE = test.TestType
                });

                // The default R1 to R3 values come from the test's result configuration when one
                // exists; otherwise they are empty strings.
                var config = DB.PatientResultTestConfigurations.Where(x => x.TestCode == test.TestCode).FirstOrDefault();
                DB.PatientResults.Add(new PatientResult
                {
                    TestCode = test.TestCode,
                    R1 = config == null ? "" : config.R1Default,
                    R2 = config == null ? "" : config.R2Default,
                    R3 = config == null ? "" : config.R3Default,
                    DOCID = req.DOCID,
                    CreatedAt = req.MDOIFY_AT,
                    VisitDate = req.MDOIFY_AT?.ToString("yyyy-MM-dd HH:mm:ss"),
                    Verfied = false,
                    Confirmed = false,
                    Delivered = false,
                    Reviewed = false,
                });

                // Each test also gets a RESULT row with blank results that is not done and not
                // verified, with its SAMPLEID, VACID and TESTDEP taken from the Tests row.
                DB.RESULTs.Add(new RESULT
                {
                    TID = "0",
                    AGEUNIT = req.AGEUNIT,
                    COLLECTDATE = DateTime.Now,
                    CREATED_AT = DateTime.Now,
                    CREATED_BY = req.CREATED_BY,
                    CUSTAGE = req.CUSTAGE,
                    CUSTCODE = req.CUSTCODE,
                    CUSTSEX = req.CUSTSEX,
                    CYEAR = req.CYEAR,
                    D = req.D.GetValueOrDefault(),
                    M = req.M.GetValueOrDefault(),
                    Y = req.Y.GetValueOrDefault(),
                    DaySerial = req.DaySerial,
                    DOCDATE = req.DOCDATE,
                    DOCID = req.DOCID,
                    DONE = false,
                    DUEDATE = DateTime.Now,
                    Flag = "",
                    PID = req.PID,
                    Report = 0,
                    titre = "",
                    RESULT1 = "",
                    resTZRF = 0,
                    RESULT_AT = DateTime.Now,
                    RESULT_BY = 0,
                    SAMPLEID = test.TestSmp,
                    SampleNo = req.SampleNo,
                    SAMPLE_AT = DateTime.Now,
                    SAMPLE_BY = 0,
                    SendBack = "0",
                    TESTCODE = test.TestCode,
                    TESTTYPE = test.TestType,
                    VACID = test.TestVac,
                    TESTDEP = test.TestDep,
                    TESTORDER = item.i,
                    VERFIY_AT = DateTime.Now,
                    TESTPARENT = test.TestParent,
                    TESTSTAT = 0,
                    VERFIY = false,
                    tslm = 0,
                    VERFIY_BY = 0
                });
            }
            foreach (var discount in model.DiscountDetails)
            {
                // One VisitDisountDetails row is written for each discount sent; an empty list
                // writes none.
                DB.VisitDisountDetails.Add(new VisitDisountDetails
                {
                    VisitId = req.DOCID,
                    DiscountType = discount.DiscountType,
                    DiscountValue = discount.DiscountValue,
                    DiscountRatio = discount.DiscountRatio,
                    AmountOfPoints = discount.AmountOfPoints,
                    DeelId = discount.DeelId,
                    DiscountCardId = discount.DiscountCardId,
                    DiscountComment = discount.DiscountComment
                });
            }
            // The amount left is AFTERDISC + OTHERS - PAIED. For example, 90 + 10 - 60 leaves 40,
            // and the payment row's value is the 60 paid.
            AddCasher(DB, req, req.PAIED, req.AFTERDISC + req.OTHERS - req.PAIED, req.PID, model.RegisterFromDrawerId, userId, req.MDOIFY_AT.Value);
            return "success";
        }
        private void RemoveVisitTests(MELMEBEXContext DB, string visitId)
        {
            // The removals are only queued here; the caller's single SaveChanges writes them.
            DB.REQDETs.RemoveRange(DB.REQDETs.Where(x => x.DOCID == visitId).ToList());
            DB.PatientResults.RemoveRange(DB.PatientResults.Where(x => x.DOCID == visitId).ToList());
            DB.RESULTs.RemoveRange(DB.RESULTs.Where(x => x.DOCID == visitId).ToList());
            DB.CASHERS.RemoveRange(DB.CASHERS.Where(r => r.VISIID == visitId).ToList());
            DB.VisitDisountDetails.RemoveRange(DB.VisitDisountDetails.Where(r => r.VisitId == visitId).ToList());
        }
        /// <summary>
        /// One payment row of a visit (a negative value pays back), numbered on in its year and branch.
        /// </summary>
        private void AddCasher(MELMEBEXContext DB, REQ req, double? value, double? later, int branchId, int drawerId, int userId, DateTime date)
        {
            // The serial counts per year and branch: the highest saved DOCSERIAL plus 1, or 1 when
            // there is none yet. The payment DOCID is the two-digit year, the two-digit branch and
            // the unpadded serial, so serial 7 for branch 3 gives yy + "03" + "7".
            int casherDocSerial = (DB.CASHERS.Where(x => x.CYEAR == req.CYEAR && x.PID == branchId).Max(x => (int?)x.DOCSERIAL) ?? 0) + 1;
            DB.CASHERS.Add(new CASHER()
            {
                DOCID = date.ToString("yy") + branchId.ToString("00") + casherDocSerial.ToString(),
                BOXID = 1,
                TheLater = later,
                Comment = "",
                CREATED_AT = DateTime.Now,
                CREATED_BY = userId,
                CUSTCODE = req.CUSTCODE,
                CYEAR = req.CYEAR,
                DOCDATE = date,
                DOCSERIAL = casherDocSerial,
                DOCTYPE = 1,
                DrawerID = drawerId,
                ORIGINAL_DATE = req.CREATED_AT,
                PID = branchId,
                THEVALUE = value,
                VISIID = req.DOCID,
                MDOIFY_AT = date,
                MODIFY_BY = userId
            });
        }
        public async Task<List<KO_GetReceiptByVisitId>> GetReceiptByVisitId(string visitId)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.GetReceiptByVisitId(visitId);
        }
        public async Task<List<KO_GetVisitBarcodes>> VisitBarcode(string visitId)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.GetVisitBarcodes(visitId);
        }
        public async Task<List<KO_GetCommentsLogsForVisit_Result>> GetCommentsLogsForVisit(string visitId)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            return await db.KO_GetCommentsLogsForVisit(visitId);
        }
        public Task<List<ResultWithVisitIdResponse>> MarkFollowUp(FollowUpRequestParameters model) => UpdateEachVisit(model.VisitsId, req =>
        {
            // Unchecking clears the result, the user and the time together.
            req.FollowUpResult = model.FollowUpCheck ? model.FollowUpResult : null;
            req.FollowUp_by = model.FollowUpCheck ? model.UserId : null;
            req.FollowUp_At = model.FollowUpCheck ? model.ClientDate : null;
        });
        public Task<List<ResultWithVisitIdResponse>> UpdateFollowUpComment(FollowUpCommentRequestParameters model) => UpdateEachVisit(model.VisitsId, req => req.FollowComment = model.FollowComment);
        public Task<List<ResultWithVisitIdResponse>> UpdateProthComment(ProthCommentRequestParameters model) => UpdateEachVisit(model.VisitsId, req => req.ProthComment = model.ProthComment);
        private async Task<List<ResultWithVisitIdResponse>> UpdateEachVisit(List<string> visitsId, Action<REQ> change)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                // Every visit found is answered "success", and ids that are not found are left out
                // of the answer.
                var reqs = DB.REQs.Where(r => visitsId.Contains(r.DOCID)).ToList();
                reqs.ForEach(change);
                await DB.SaveChangesAsync();
                return reqs.Select(req => new ResultWithVisitIdResponse(req.DOCID, "success")).ToList();
            }
        }
        /// <summary>
        /// ReqBLL.Deliverd over many visits: delivering needs a reviewed visit, not delivered before and with
        /// nothing left to pay; only the user who delivered may take it back.
        /// </summary>
        public async Task<List<ResultWithCashLaterResponse>> MarkDeliver(DeliverRequestParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                // Only the ids are read here. Each visit is then delivered through ReqBLL, and the
                // REQ rows are loaded afterwards, so the LATER in the answer is read after
                // delivery has run.
                var ids = await DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).Select(r => r.DOCID).ToListAsync();
                var results = ids.ToDictionary(id => id, id => Deliverd(model.UserId, id, model.ClientDate, model.Deliver));
                var reqs = await DB.REQs.Where(r => ids.Contains(r.DOCID)).ToListAsync();
                return reqs.Select(req => CashLaterResponse(req, results[req.DOCID])).ToList();
            }
        }
        /// <summary>
        /// One visit delivered by its code (the quick code's '/'): ReqBLL.Deliverd.
        /// </summary>
        public string Deliverd(int userid, string docid, DateTime clientDate, bool doLater = true)
        {
            // A new ReqBLL for the same lab does the work on each call.
            return new ReqBLL(BaseLabID).Deliverd(userid, docid, clientDate, doLater);
        }
        /// <summary>
        /// WhatsappBLL.WhatsApp(MarkWhatsAppParameters) with the visit's amount left to pay in the answer.
        /// </summary>
        public async Task<List<ResultWithCashLaterResponse>> MarkWhatsApp(MarkWhatsAppParameters model)
        {
            var results = new WhatsappBLL(BaseLabID).WhatsApp(model);
            using (var DB = new MELMEBEXContext(conString))
            {
                var reqs = await DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).ToListAsync();
                // Each WhatsApp result is paired with the single loaded visit whose DOCID equals
                // its VisitId.
                return results.Select(x => CashLaterResponse(reqs.Single(r => r.DOCID == x.VisitId), x.Result)).ToList();
            }
        }
        private ResultWithCashLaterResponse CashLaterResponse(REQ req, string result)
        {
            // A result string that ends in "Success" (the check is case-sensitive) counts as
            // success, and the raw string is also passed back as the response's only message.
            var response = new ResultWithCashLaterResponse(req.DOCID, req.LATER, req.CUSTNAME, req.DaySerial, result.EndsWith("Success") ? ResultResponseEnum.Success : ResultResponseEnum.Failed);
            response.Messages = new List<string> { result };
            return response;
        }
        /// <summary>
        /// ReviewBLL's Review or CancelReview for each visit found (a visit must be printed first).
        /// </summary>
        public async Task<List<ResultWithVisitIdResponse>> MarkReview(ReviewParameter model)
        {
            List<ResultWithVisitIdResponse> res = new List<ResultWithVisitIdResponse>();
            var reviewBLL = new ReviewBLL(BaseLabID);
            List<string> visitsId;
            using (var DB = new MELMEBEXContext(conString))
            {
                // The ids are read in a short context that closes before the loop. Each ReviewBLL
                // call then opens its own context, so the visits are saved one by one.
                visitsId = DB.REQs.Where(r => model.VisitsId.Contains(r.DOCID)).Select(r => r.DOCID).ToList();
            }
            foreach (var visitId in visitsId)
            {
                var one = new ReviewParameter { VisitId = visitId, CurrentUserId = model.CurrentUserId, ClientDateTime = model.ClientDateTime };
                var review = model.Review ? await reviewBLL.Review(one) : await reviewBLL.CancelReview(one);
                // Only these two strings count as success; "Not Print", "Reviewed Before BY Other"
                // and "Can not Cancel This" are failures.
                var success = review.Result == "Review Success" || review.Result == "Reviewed Canceled";
                res.Add(new ResultWithVisitIdResponse(visitId, success ? ResultResponseEnum.Success : ResultResponseEnum.Failed, new List<string> { review.Result }));
            }
            return res;
        }
        public Task<ResultWithVisitIdResponse> ReviewOneTest(OneTestRequest model) => UpdateOneTest(model, result =>
        {
            result.Reviewed = model.Check;
            // Unchecking clears the reviewer together with the flag; DeliverOneTest does the same
            // for delivery.
            result.ReviewedBy = model.Check ? model.UserId : null;
        });
        public Task<ResultWithVisitIdResponse> DeliverOneTest(OneTestRequest model) => UpdateOneTest(model, result =>
        {
            result.Delivered = model.Check;
            result.DeliveredBy = model.Check ? model.UserId : null;
        });
        private async Task<ResultWithVisitIdResponse> UpdateOneTest(OneTestRequest model, Action<PatientResult> change)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                // Only the first PatientResult row for that visit and test code is changed.
                var result = DB.PatientResults.Where(x => x.DOCID == model.VisitId && x.TestCode == model.TestCode).FirstOrDefault();
                if (result == null) return new ResultWithVisitIdResponse(model.VisitId, "Test Not Found");

                change(result);
                await DB.SaveChangesAsync();
                return new ResultWithVisitIdResponse(model.VisitId, "success");
            }
        }
        public async Task<ResultWithVisitIdResponse> UpdateVisitDeel(UpdateVisitDeeltParameters model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                req.DEELID = model.NewDeelId;
                // As with the other single updates, an unchanged deal id saves 0 rows and answers
                // "faild".
                return (await DB.SaveChangesAsync()) == 1 ? new ResultWithVisitIdResponse(model.VisitId, "success") : new ResultWithVisitIdResponse(model.VisitId, "faild");
            }
        }
        public async Task<ResultResponse> UpdateVisitTestToLabToLab(UpdateVisitTestToBeLabToLabRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                // The ids are cast to int to match REQDETID. Success only means that some detail
                // was found, even when its LabToLabId already held the given lab.
                var ids = model.VisitDetailsIds.Select(x => (int)x).ToList();
                var details = DB.REQDETs.Where(d => ids.Contains(d.REQDETID)).ToList();
                details.ForEach(d => d.LabToLabId = model.LabId);
                await DB.SaveChangesAsync();
                return new ResultResponse(details.Count > 0 ? "success" : "faild");
            }
        }
        /// <summary>
        /// Sets what is left to pay; the difference is paid (or paid back) into the given branch and drawer.
        /// </summary>
        public async Task<ResultWithVisitIdResponse> UpdateLater(UpdateVisitLaterRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if (req == null) return new ResultWithVisitIdResponse(model.VisitId, "Visit Not Found");

                // The drop in LATER counts as paid. Setting LATER from 100 to 30 pays 70, so PAIED
                // grows by 70 and a payment row of 70 is written; raising LATER from 50 to 80
                // writes a row of -30.
                var paid = req.LATER.GetValueOrDefault() - model.Later;
                req.PAIED = req.PAIED.GetValueOrDefault() + paid;
                req.LATER = model.Later;
                req.MDOIFY_AT = model.ClientDate;
                req.MODIFY_BY = model.UserId;
                // The payment row is numbered and placed in the request's branch and drawer, not
                // in the visit's own branch.
                AddCasher(DB, req, paid, model.Later, model.RegisterFromBranchId, model.RegisterFromDrawerId, model.UserId, model.ClientDate);
                await DB.SaveChangesAsync();
                return new ResultWithVisitIdResponse(req.DOCID, "success");
            }
        }
        /// <summary>
        /// Pays back an amount: the visit takes the new amounts and a negative payment row is written.
        /// </summary>
        public async Task<ResultWithVisitIdResponse> RefundAmount(RefundAmoundRequest model)
        {
            using (var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == model.VisitId).FirstOrDefault();
                if (req == null) return new ResultWithVisitIdResponse(model.VisitId, "Visit Not Found");

                // REFUND adds up over calls. The other amounts are taken from the request as given
                // and are not derived from the refund.
                req.REFUND = req.REFUND.GetValueOrDefault() + model.RefundAmount;
                req.AFTERDISC = model.AfterDealDiscount;
                req.DISCRATE = model.DiscRate;
                req.DISCVALUE = model.DiscValue;
                req.OTHERS = model.Others;
                req.PAIED = model.Paid;
                req.LATER = model.Later;
                req.THEVALUE = model.Others + model.AfterDealDiscount;
                req.MDOIFY_AT = model.ClientDate;
                req.MODIFY_BY = model.UserId;
                // The payment row carries the refund negated, so a refund of 25 writes -25.
                AddCasher(DB, req, -model.RefundAmount, model.Later, model.RegisterFromBranchId, model.RegisterFromDrawerId, model.UserId, model.ClientDate);
                await DB.SaveChangesAsync();
                return new ResultWithVisitIdResponse(req.DOCID, "success");
            }
        }

    }
}
