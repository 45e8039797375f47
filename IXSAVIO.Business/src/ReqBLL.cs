/*
 * Data access for lab visit requests. Each method that uses MELMEBEXContext creates its own
 * context on the inherited connection string and disposes it before returning, so no tracked
 * entity outlives a call. The workflow toggles each load one REQ or PatientResult by key, check
 * the current flags and the acting user, and then save. These cover review, verify and confirm,
 * file-ready, result-ready, delivery and print cancel. SaveReq creates or rewrites a request with
 * its detail, patient-result, result and cashier rows in one final save, and uses CalcDaySerial to
 * derive the stored day serial. The SaveOperationLog overloads write audit rows either as JSON or
 * as caller-supplied text.
 */
using IXSAVIO.Business.Helper;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using Newtonsoft.Json;
using IXSAVIO.Logger.Model;


namespace IXSAVIO.Business
{
    /// <summary>
    /// Business operations for one lab. The lab ID goes to the base class, which supplies the
    /// conString used by every database call below.
    /// </summary>
    public class ReqBLL : IXSAVIOBaseBLL
    {
        /// <summary>
        /// Kept so that SaveReq and getFilePath can build other lab-scoped helpers (WaitingListBLL,
        /// OpenCode) for the same lab.
        /// </summary>
        private String _LabID;
        public ReqBLL(string LabID) : base(LabID)
        {
            _LabID = LabID;
        }
       
        public List<KO_GetLastVistsInfoForCustomer_Result> GetLastVisitsInfoForCustomer(string custCode)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // ToList materializes the routine's rows while the context is still open.
                // Enumerating after the using block would need a disposed context.
                return DB.KO_GetLastVistsInfoForCustomer(custCode).ToList();
            }
        }

        public string getDocidByDaySerialAndVisitDate(int daySerial, string date)
        {
            // The string is parsed with the current culture's date rules. Only its year, month and
            // day are used afterwards.
            DateTime dt = DateTime.Parse(date);
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // A request matches when its DaySerial equals the argument and its CREATED_AT
                // falls on the same calendar day, whatever the time. With several matches, the
                // first row returned wins.
                var req = DB.REQs.Where(r => r.DaySerial == daySerial && r.CREATED_AT.Year == dt.Year && r.CREATED_AT.Month == dt.Month && r.CREATED_AT.Day == dt.Day).FirstOrDefault();
                return req.DOCID;
            }
        }

        public string AddFireBaseToken(string token)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Writes the token into the single Settings row keyed "DeviceID", overwriting the
                // old value. No row is created, so that row must already exist.
                var setting = DB.Settings.Where(x => x.SettingKey == "DeviceID").FirstOrDefault();
                setting.SettingValue = token;
                DB.SaveChanges();
                return "success";
            }
        }

        public String ConvertCodeFromOldMardaToNewCustomer(string newename, string docid)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // The customer is reached through the request: DOCID leads to REQ.CUSTCODE, which
                // leads to the CUSTOMER row.
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                var custcode = req.CUSTCODE;
                var cust = DB.CUSTOMERS.Where(x => (x.CUSTCODE == custcode)).FirstOrDefault();
                cust.ename = newename;
                // SaveChanges returns the number of rows written. Only exactly one counts as
                // success, and then the new name is echoed back.
                int result = DB.SaveChanges();
                return result == 1 ? cust.ename : "Error";
            }
        }

        public Object ActionResult(int userid, int action, int patientResultID)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var res = DB.PatientResults.Where(x => x.PatientResultID == patientResultID).FirstOrDefault();
                // Action 1 marks the result reviewed, 2 verified and 3 confirmed, each storing the
                // acting user in the matching By column. Any other value changes nothing.
                switch (action)
                {
                    case 1:
                        res.Reviewed = true;
                        res.ReviewedBy = userid;
                        break;
                    case 2:
                        res.Verfied = true;
                        res.VerfiedBy = userid;
                        break;
                    case 3:
                        res.Confirmed = true;
                        res.ConfirmedBy = userid;
                        break;
                    default:
                        break;
                }
                // The SaveChanges count is returned boxed: 1 when the row was written, 0 when
                // nothing changed.
                return DB.SaveChanges();

            }

        }

        public Object CancelPrint(int userid, string docid, DateTime clientDate)
        {
            using(var DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                // Printing is only undone when Quest7 is set. Otherwise nothing is saved and "No"
                // is returned.
                if (req.Quest7 == true)
                {
                    // Quest6 and Quest5 are cleared along with Quest7. A cancelled print therefore
                    // also drops the states that Deliverd checks before delivering.
                    req.Quest7 = false;
                    req.Quest6 = false;
                    req.Quest5 = false;
                    req.a44 = null;

                    req.PRINTED_BY = null;
                    req.PRINTED_AT = null;
                    DB.SaveChanges();
                    return "YES";
                }
                else
                    return "No";
            }
        }

        public object UpdateEname(string docid, string ename)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // The context is used only to resolve the request's customer code. The rename
                // itself runs as a parameterized UPDATE on a separate SqlConnection with the same
                // connection string, so the CUSTOMER entity in the context is left as loaded and
                // no SaveChanges is needed.
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                var cust = DB.CUSTOMERS.Where(c=>c.CUSTCODE == req.CUSTCODE).FirstOrDefault();

                using (SqlConnection openCon = new SqlConnection(conString))
                {
                    string updateQuery = "Update Customers set ename = @ename where custcode = @custcode";
                    openCon.Open();
                    using (SqlCommand updateCommand = new SqlCommand(updateQuery, openCon))
                    {
                        // A null ename is sent as an empty string, so it blanks the column instead
                        // of storing NULL.
                        updateCommand.Parameters.AddWithValue("@ename", ename ?? "");
                        updateCommand.Parameters.AddWithValue("@custcode", cust.CUSTCODE ?? "");
                        updateCommand.ExecuteReader();
                    }
                        openCon.Close();
                }

                // 1 is returned whatever number of rows the UPDATE touched.
                return 1;

            }
                
        }

        public string FileReady(int userid, string docid, DateTime clientTime, bool Quest5)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                // Quest5 here is the requested state, not the REQ column. False removes the
                // file-ready stamp, but only for the user who set it. True sets it only while no
                // user holds it, so a second set attempt is refused even by the same user.
                if (Quest5 == false)
                {
                    if (req.computer_by == userid)
                    {
                        req.computer_by = null;
                        req.computer_At = null;
                        DB.SaveChanges();
                        return "UnFileReadySuccess";
                    }

                    // Both refusals return the same text, so callers cannot tell a wrong user from
                    // an already-set stamp.
                    return "YouAreNotUserThatCreateTheAction";
                }
                else
                {
                    if (req.computer_by == null)
                    {
                        req.computer_by = userid;
                        req.computer_At = clientTime;
                        DB.SaveChanges();
                        return "FileReadySuccess";
                    }

                    return "YouAreNotUserThatCreateTheAction";
                }
            }
        }

        public string ResultReady(int userid, string docid, DateTime clientTime, bool Quest5)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                // The same protocol as FileReady is applied to computerin_by and computerin_At.
                // Setting needs a free slot, and clearing needs the user who set it.
                if (!Quest5)
                {
                    if (req.computerin_by == userid)
                    {
                        req.computerin_by = null;
                        req.computerin_At = null;
                        DB.SaveChanges();
                        return "UnResultReadySuccess";
                    }

                    return "YouAreNotUserThatCreateTheAction";
                }
                else
                {
                    if (req.computerin_by == null)
                    {
                        req.computerin_by = userid;
                        req.computerin_At = clientTime;
                        DB.SaveChanges();
                        return "ResultReadySuccess";
                    }

                    return "YouAreNotUserThatCreateTheAction";
                }
            }
        }


        public string Deliverd(int userid, string docid, DateTime clientDate, bool ToDeliver = true)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var req = DB.REQs.Where(r => r.DOCID == docid).FirstOrDefault();
                // An already delivered request (Quest6 true) blocks only a new delivery, because a
                // withdrawal (ToDeliver false) always passes this gate. The next checks run in
                // order: Quest5 must be set, otherwise "Not Reviewed"; then LATER must be below 1,
                // otherwise "Have Later".
                if (req.Quest6 != true || !ToDeliver)
                {
                    if(req.Quest5 == true)
                    {
                        if(req.LATER < 1)
                        {
                            // A withdrawal is allowed only for the user recorded in delv. For
                            // example, user 5 can withdraw a delivery with delv = 5, and user 6
                            // gets the refusal.
                            if (!ToDeliver && req.delv != userid)
                            {
                                return "You Can NOT Decline Deliver";
                            }
                            // delv and delv_at are set to the caller and date in both directions.
                            // After that withdrawal by user 5, Quest6 is false and delv is still
                            // 5.
                            req.Quest6 = ToDeliver;
                            req.delv = userid;
                            req.delv_at = clientDate;
                            // Update marks every column of the entity as modified, so the whole
                            // row is written, not just the changed fields.
                            DB.REQs.Update(req);
                            DB.SaveChanges();
                            return "Dlivered Success";
                        }
                        return "Have Later";
                    }
                    return "Not Reviewed";
                }
                return "Dlivered Before";
            }
        }


        public object GetVersions()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                
                // Materializes all Versions rows before the context is disposed.
                return DB.Versions.ToList();
            }
        }

        public List<KO_CardPrinter_Result> CustomerCard(DateTime datefrom, DateTime dateto)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Passes the date range to the KO_CardPrinter routine with its third argument
                // fixed to false, and returns the routine's list as it comes back.
                return DB.KO_CardPrinter(datefrom, dateto, false);
            }
        }

        /// <summary>
        /// Turns the raw day counter from KO_GetDaySerialByPidAndDay into the stored DaySerial. A
        /// counter of 1 stays 1 for pid 1. For any other pid it becomes the pid followed by "00"
        /// and "1": pid 2 gives 2001, and pid 12 gives 12001.
        /// </summary>
        internal static int CalcDaySerial(int pid, int daySerialFromDB)
        {
            if (daySerialFromDB == 1)
            {
                if (pid == 1)
                    return daySerialFromDB;
                else
                {
                    return Convert.ToInt32(pid + "00" + daySerialFromDB);
                }
            }

            else
            {
                var daySerialText = Convert.ToString(daySerialFromDB);
                // Values of four or more digits are rebuilt from their first digit and the next
                // three digits. For 2045, "045" becomes 45 and is padded back to "2"+"0"+"45" =
                // 2045. For 12345 the result is "1"+"234" = 1234, so digits after the fourth are
                // not kept.
                if (daySerialText.Length > 3)
                {
                    string serialDigits = daySerialText.Substring(1, 3);
                    var serial = Convert.ToInt32(serialDigits);
                    var zero = "";
                    // The padding restores the leading zeros that Convert.ToInt32 removed: serial
                    // 4 gets "00", 45 gets "0", and 450 gets none.
                    if (serial.ToString().Length == 1)
                        zero = "00";
                    else if (serial.ToString().Length == 2)
                        zero = "0";
                    else if (serial.ToString().Length == 3)
                        zero = "";
                    var paddedDaySerial = daySerialText.Substring(0, 1) + zero + Convert.ToString(serial);

                    return Convert.ToInt32(paddedDaySerial);
                }
                else
                {
                    // Values of up to three characters, such as 37 or 0, are returned unchanged.
                    return daySerialFromDB;
                }
            }
        }

        public string getFilePath(string code)
        {
            OpenCode openCode = new OpenCode(_LabID);
            // Lookup is delegated to an OpenCode built for the same lab.
            return openCode.GetFilePath(code);

        }
        /// <summary>
        /// Creates a request when DOCID is null, blank or "0", and otherwise rewrites the existing
        /// one. Either way, REQDET, PatientResult, RESULT and CASHER rows are rebuilt from
        /// model.VisitDetails and committed by the final SaveChanges. The DOCID string is returned
        /// on success and the integer 0 on any exception, so callers must check the type of the
        /// returned object.
        /// </summary>
        public object SaveReq(ReqVM model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                try
                {
                    string retDOCID = "";
                    bool isnew = (string.IsNullOrWhiteSpace(model.DOCID) || model.DOCID == "0") ? true : false;
                    REQ req =new REQ();
                    // The customer must exist. Its first name feeds the waiting-list check, and
                    // for new requests its birth date drives the age fields.
                    CUSTOMER customer = DB.CUSTOMERS.Where(x => x.CUSTCODE == model.CUSTCODE).FirstOrDefault();

                    // The waiting-list check is started on the thread pool and not awaited. It
                    // runs alongside the rest of this method, and its outcome does not affect the
                    // return value.
                    Task.Run(() => new WaitingListBLL(_LabID).CheckOnCustomerInWaitingList(customer.CUSTFNAME));

                    // Doctor ID 0 with a typed name means a new doctor. Its ID is the current
                    // maximum plus one, or 1 for an empty table through the nullable Max. It is
                    // saved immediately, separately from the final save, so it persists even if
                    // the request save fails later.
                    if (model.DOCTORID == 0 && !string.IsNullOrWhiteSpace(model.DoctorName))
                    {
                        var maxDocId = DB.Doctors.Select(x => (int?)x.DoctorID).Max();
                        var newDoctorID = maxDocId.GetValueOrDefault() + 1;
                        Doctor doctor = new Doctor
                        {
                            DoctorID = newDoctorID,
                            DoctorName = model.DoctorName,
                            created_at = model.CREATED_AT,
                            Created_by = model.CREATED_BY
                        };
                        DB.Doctors.Add(doctor);
                        DB.SaveChanges();

                        model.DOCTORID = newDoctorID;
                    }

                    if (isnew)
                    {

                        // Age comes from whole days since birth, with 365-day years and 31-day
                        // months. For example, 800 days gives Y = 2, remainder 70, M = 70/31 = 2
                        // and D = 70%31 = 8.
                        var pureage = (DateTime.Now - customer.CUSTBIRTH).Days;
                        var age365 = pureage % 365;
                        // Both serials come from stored routines keyed by PID; the day serial is
                        // also keyed by the visit day. FirstOrDefault().num requires each routine
                        // to return a row.
                        var docSerial = DB.KO_GetDocSerialByYear(model.PID).FirstOrDefault().num;
                        var daySerial = DB.KO_GetDaySerialByPidAndDay(model.PID, model.MDOIFY_AT?.ToString("yyyy-MM-dd")).FirstOrDefault().num;
                        // DOCID joins the two-digit year of MDOIFY_AT, the PID padded to two
                        // digits and the doc serial padded to five: PID 3 and serial 42 give yy +
                        // "03" + "00042". SampleNo puts a 1 before the unpadded serial, so 42
                        // gives 142. Quest1–Quest4 become true whenever the model carries any
                        // value, including false. The "09:mm:ss" format copies 09 literally, so
                        // DELVTIME keeps the visit's minutes and seconds with hour 09.
                        req = new REQ
                        {
                            CYEAR = DateTime.Now.Year,
                            PID = model.PID,
                            DOCSERIAL = docSerial,
                            DOCID = model.MDOIFY_AT.Value.ToString("yy") + model.PID.ToString("00") + docSerial.ToString("00000"),
                            TID = "0",
                            SampleNo = long.Parse("1" + docSerial.ToString()),
                            DaySerial = CalcDaySerial(model.PID, daySerial),
                           
                            DOCDATE = Convert.ToDateTime(model.MDOIFY_AT?.ToString("yyyy-MM-dd HH:mm:ss")),
                            DOCTIME = model.MDOIFY_AT?.ToString("HH:mm"),
                            DELVDATE = Convert.ToDateTime(model.MDOIFY_AT?.ToString("yyyy-MM-dd HH:mm:ss")),
                            DELVTIME = model.MDOIFY_AT?.ToString("09:mm:ss"),
                            Y = pureage / 365,
                            M = age365 / 31,
                            D = age365 % 31,
                            PureAge = pureage,
                            PRINTED = false,
                            Quest1 = model.Quest1 == null ? false : true,
                            Quest2 = model.Quest2 == null ? false : true,
                            Quest3 = model.Quest3 == null ? false : true,
                            Quest4 = model.Quest4 == null ? false : true,
                            Quest6=false,
                            Quest7=false,
                            Quest5=false,
                            THEVALUE = (model.OTHERS == null || model.AFTERDISC == null) ? null : (model.OTHERS + model.AFTERDISC),
                            TESTCOUNT = model.VisitDetails.Count,

                            A1 = "",
                            A2 = model.A2,
                            A3 = "",
                            A4 = "",
                            a44="",
                            ACCTYPE = model.ACCTYPE,
                            AFTERDISC = model.AFTERDISC,
                            AGEUNIT = model.AGEUNIT,
                            calling = model.calling,
                            COMMENT = model.COMMENT == null ? " " : model.COMMENT,
                            computerin_by = null,
                            computer_by = null,
                            CREATED_AT = model.CREATED_AT,
                            CREATED_BY = model.CREATED_BY,
                            CUST = model.CUST,
                            CUSTAGE = model.CUSTAGE,
                            CUSTAMOUNT = model.CUSTAMOUNT,
                            CUSTCODE = model.CUSTCODE,
                            CUSTNAME = model.CUSTNAME,
                            WhatsApp_by = null,
                            DEELID = model.DEELID,
                            CUSTRATE = model.CUSTRATE,
                            CUSTSERIAL = model.CUSTSERIAL,
                            CUSTSEX = model.CUSTSEX,
                            DEELAMOUNT = model.DEELAMOUNT,
                            DEELRATE = model.DEELRATE,
                            delv = model.delv,
                            delv_at = model.delv_at,
                            DISCRATE = model.DISCRATE,
                            DISCVALUE = model.DISCVALUE,
                            DOCTORID = model.DOCTORID,
                            DOCTYPE = model.DOCTYPE,
                            DONE = model.DONE,
                            LABID = model.LABID,
                            LATER = model.LATER,
                            PAIED = model.PAIED,
                            MDOIFY_AT = model.MDOIFY_AT,
                            MODIFY_BY = model.MODIFY_BY,
                            OTHERS = model.OTHERS,
                            PAYID = model.PAYID,
                            PRICEID = model.PRICEID,
                            PRINTED_AT = model.PRINTED_AT,
                            PRINTED_BY = model.PRINTED_BY,
                            pull = model.pull,
                            PULLSECOND = model.PULLSECOND,
                            PullSecond_AT = model.PullSecond_AT,
                            pullsecond_by = model.pullsecond_by,
                            pullunder = model.pullunder,
                            pullunder_AT = model.pullunder_AT,
                            pullunder_BY = model.pullunder_BY,
                            pull_at = model.pull_at,
                            REFUND = model.REFUND,
                            SLSID = model.SLSID,
                            TARFID = model.TARFID,
                            THETOTAL = model.THETOTAL,
                            tzrf = model.tzrf,
                            tzrf_at = model.tzrf_at,
                            VERFIY = false,
                            verfiy_at = model.verfiy_at,
                            Verfiy_by = 1
                        };


                        // The new REQ is only added to the context here. It is written together
                        // with its children by the final SaveChanges.
                        DB.REQs.Add(req);
                        retDOCID = req.DOCID;
                    }
                    else
                    {
                        // An update copies only the money, comment, Quest1–Quest3, A2 and doctor
                        // fields, and a doctor ID of 0 is stored as null. Age, serials and DOCID
                        // keep their first-saved values, and the rebuilt child rows take them from
                        // here.
                        req = DB.REQs.FirstOrDefault(x => x.DOCID == model.DOCID);
                        req.DOCTORID = model.DOCTORID == 0 ? null : model.DOCTORID;

                        req.THETOTAL = model.THETOTAL;
                        req.PAIED = model.PAIED;
                        req.AFTERDISC = model.AFTERDISC;
                        req.DISCRATE = model.DISCRATE;
                        req.DISCVALUE = model.DISCVALUE;
                        req.LATER = model.LATER;
                        req.COMMENT = model.COMMENT;

                        req.Quest1 = model.Quest1;
                        req.Quest2 = model.Quest2;
                        req.Quest3 = model.Quest3;

                        req.A2 = model.A2;
                        retDOCID = req.DOCID;
                    }

                    if (!isnew)
                    {
                        // Every existing child row for this DOCID is removed and then re-created
                        // from the model, with cashier rows matched on VISIID. VisitDetails must
                        // therefore be the complete list, not just the additions. Removal and
                        // re-insertion are committed in the same SaveChanges.
                        DB.REQDETs.RemoveRange(DB.REQDETs.Where(x => x.DOCID == model.DOCID).ToList());
                        DB.PatientResults.RemoveRange(DB.PatientResults.Where(x => x.DOCID == model.DOCID).ToList());
                        DB.RESULTs.RemoveRange(DB.RESULTs.Where(x => x.DOCID == model.DOCID).ToList());
                        DB.CASHERS.RemoveRange(DB.CASHERS.Where(r => r.VISIID == model.DOCID).ToList());
                    }


                    foreach (var item in model.VisitDetails)
                    {
                        // Each incoming detail is stamped with the parent's lab, account, doctor,
                        // age, year and date fields before it is added, so the details match the
                        // REQ as saved in this call.
                        item.SLSID = req.SLSID.GetValueOrDefault();
                        item.LABID = req.LABID.GetValueOrDefault();
                        item.ACCTYPE = req.ACCTYPE.GetValueOrDefault();
                        item.DEELID = req.DEELID.GetValueOrDefault();
                        item.DOCTORID = req.DOCTORID.GetValueOrDefault();
                        item.DOCTYPE = model.DOCTYPE;
                        item.D = req.D.GetValueOrDefault();
                        item.M = req.M.GetValueOrDefault();
                        item.Y = req.Y.GetValueOrDefault();
                        item.AGEUNIT = req.AGEUNIT;
                        item.CUSTAGE = req.CUSTAGE;
                        item.CUSTCODE = req.CUSTCODE;
                        item.CYEAR = req.CYEAR;
                        item.PID = req.PID;
                        item.DEVDATE = DateTime.Now;
                        item.DELVTIME = model.MDOIFY_AT?.ToString("09:mm:ss");
                        item.DOCTIME = req.DOCTIME;

                        item.DOCDATE = req.DOCDATE;
                        item.DOCID = req.DOCID;
                        // SampleNo is the numeric DOCID plus the SampleNo the detail arrived with.
                        // For a DOCID value N and an incoming 2 the result is N + 2, so DOCID must
                        // parse as a long.
                        item.SampleNo = long.Parse(req.DOCID) + item.SampleNo;
                        item.TID = "0";
                        item.DaySerial = req.DaySerial;

                        DB.REQDETs.Add(item);

                        // R1–R3 start from the test's configuration defaults when a configuration
                        // row exists, and as empty strings otherwise.
                        var config = DB.PatientResultTestConfigurations.Where(x => x.TestCode == item.TESTCODE).FirstOrDefault();

                        PatientResult pr = new PatientResult()
                        {

                            TestCode = item.TESTCODE,
                            R1 = config == null ? "" : config.R1Default,
                            R2 = config == null ? "" : config.R2Default,
                            R3 = config == null ? "" : config.R3Default,
                            DOCID = req.DOCID,
                            CreatedAt = model.MDOIFY_AT,
                            VisitDate = model.MDOIFY_AT?.ToString("yyyy-MM-dd HH:mm:ss"),
                            Verfied = false,
                            Confirmed = false,
                            Delivered = false,
                            Reviewed = false,
                        };
                        DB.PatientResults.Add(pr);
                    }
                    // A second pass pairs each detail with its index, so TESTORDER records the
                    // order in which the tests arrived, starting at 0.
                    foreach (var item in model.VisitDetails.Select((value, i) => new { i, value }))
                    {
                        // The test must exist in Tests, because its TestSmp, TestVac, TestDep and
                        // TestParent are copied onto the RESULT row.
                        var test = DB.Tests.FirstOrDefault(x => x.TestCode == item.value.TESTCODE);

                        RESULT result = new RESULT()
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
                            PID = model.PID,
                            Report = 0,
                            titre = "",
                            RESULT1 = "",
                            resTZRF = 0,
                            RESULT_AT = DateTime.Now,
                            RESULT_BY = 0,
                            SAMPLEID = test.TestSmp,
                            SampleNo = model.SampleNo,
                            SAMPLE_AT = DateTime.Now,
                            SAMPLE_BY = 0,
                            SendBack = "0",
                            TESTCODE = test.TestCode,
                            TESTTYPE = item.value.TESTTYPE,
                            VACID = test.TestVac,
                            TESTDEP = test.TestDep,
                            TESTORDER = item.i,
                            VERFIY_AT = DateTime.Now,
                            TESTPARENT = test.TestParent,
                            TESTSTAT = 0,
                            VERFIY = false,
                            tslm = 0,
                            VERFIY_BY = 0
                        };
                        DB.RESULTs.Add(result);
                    }


                    int casherDocSerial = 0;
                    // The cashier serial is the highest DOCSERIAL for the request's CYEAR and PID,
                    // plus one. If cashier rows exist but none match that year and PID,
                    // FirstOrDefault yields 0 and the serial becomes 1. An empty table also gives
                    // 1.
                    CASHER lastCasher = DB.CASHERS.FirstOrDefault();
                    if (lastCasher != null)
                    {
                        casherDocSerial = DB.CASHERS.Where(x => x.CYEAR == req.CYEAR && x.PID == req.PID)
                        .OrderByDescending(x => x.DOCSERIAL).Select(x => x.DOCSERIAL).FirstOrDefault() + 1;
                    }
                    else
                    {
                        casherDocSerial = 1;
                    }


                    // The cashier DOCID uses the year and padded PID like the request, but the
                    // serial is not padded: PID 3 and serial 7 give yy + "03" + "7". TheLater is
                    // the amount still owed, for example AFTERDISC 100 + OTHERS 20 − PAIED 80 =
                    // 40. model.settings must be set to supply the DrawerID.
                    CASHER casher = new CASHER()
                    {
                        DOCID = req.MDOIFY_AT.Value.ToString("yy") + req.PID.ToString("00") + casherDocSerial.ToString(),
                        BOXID = 1,
                        TheLater = req.AFTERDISC + req.OTHERS - req.PAIED,
                        Comment = "",
                        CREATED_AT = DateTime.Now,
                        CREATED_BY = req.CREATED_BY,
                        CUSTCODE = req.CUSTCODE,
                        CYEAR = req.CYEAR,
                        DOCDATE = req.DOCDATE,
                        DOCSERIAL = casherDocSerial,
                        DOCTYPE = 1,
                        DrawerID = model.settings.DrawerID,
                        ORIGINAL_DATE = req.CREATED_AT,
                        PID = req.PID,
                        THEVALUE = req.PAIED,
                        VISIID = req.DOCID,
                        MDOIFY_AT = req.MDOIFY_AT,
                        MODIFY_BY = req.MODIFY_BY
                    };
                    DB.CASHERS.Add(casher);

                    try
                    {
                        // Everything added or removed above is committed here in one call. If it
                        // fails, 0 is returned and none of it is stored; a doctor created earlier
                        // remains.
                        DB.SaveChanges();
                        return retDOCID;
                    }
                    catch (Exception ex2)
                    {
                        return 0;
                    }


                }
                catch (Exception ex)
                {
                    // Exceptions before the final save also return 0. Examples are a missing
                    // customer, a missing test or a serial routine that returns no row.
                    return 0;
                }
                finally
                {
                }
            }
        }

        public List<KO_getAllOperationLog_Result> GetAllOperationLog()
        {
            using (var db = new MELMEBEXContext(conString))
            {
                // Materializes the operation-log routine's rows before the context is disposed.
                return db.KO_getAllOperationLog().ToList();
            }
        }

        public object SaveFaceBookPost(FaceBookPost model)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                // Inserts the post exactly as given and returns the number of rows written.
                db.FaceBookPosts.Add(model);
                var result = db.SaveChanges();
                return result;
            }
        }

        /// <summary>
        /// Writes an audit row with the LogFullDescription wrapper and the details object each
        /// serialized to JSON by Json.NET. ActionType is left null, and the customer, document and
        /// test columns are set to empty strings. Callers must await the task to know the row was
        /// saved.
        /// </summary>
        public async Task SaveOperationLog<T, G>(int? CreatedBy, LogFullDescription<G> FullDesc, DateTime ClientDate, T ObjectsDetails) where G : class
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var operationLog = new OperationLog
                {
                    CreatedAt = ClientDate,
                    CreatedBy = CreatedBy,
                    ActionType = null,
                    CustCode = "",
                    Docid = "",
                    TestCode = "",
                    FullDesctiption = JsonConvert.SerializeObject(FullDesc),
                    ObjectDetails = JsonConvert.SerializeObject(ObjectsDetails)
                };
                DB.OperationLogs.Add(operationLog);
                await DB.SaveChangesAsync();
            }

        }

        /// <summary>
        /// Same as the overload above, except that the description can be of any type and the
        /// creator ID cannot be null.
        /// </summary>
        public async Task SaveOperationLog<T, G>(int CreatedBy, G FullDesc, DateTime ClientDate, T ObjectsDetails)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var operationLog = new OperationLog
                {
                    CreatedAt = ClientDate,
                    CreatedBy = CreatedBy,
                    ActionType = null,
                    CustCode = "",
                    Docid = "",
                    TestCode = "",
                    FullDesctiption = JsonConvert.SerializeObject(FullDesc),
                    ObjectDetails = JsonConvert.SerializeObject(ObjectsDetails)
                };
                DB.OperationLogs.Add(operationLog);
                await DB.SaveChangesAsync();
            }

        }
        /// <summary>
        /// Synchronous variant that stores already-prepared text unchanged. ActionType is kept only
        /// when it is positive: 0, negative values and null all store null, because a null compared
        /// with &gt; 0 is false.
        /// </summary>
        public void SaveOperationLog(int? Actiontype, int? CreatedBy, string FullDesc, DateTime ClientDate, string ObjectsDetails)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var operationLog = new OperationLog
                {
                    CreatedAt = ClientDate,
                    CreatedBy = CreatedBy,
                    ActionType = Actiontype > 0 ? Actiontype : null,
                    CustCode = "",
                    Docid = "",
                    TestCode = "",
                    FullDesctiption = FullDesc,
                    ObjectDetails = ObjectsDetails
                };
                DB.OperationLogs.Add(operationLog);
                DB.SaveChanges();
            }
        }
    }
}
