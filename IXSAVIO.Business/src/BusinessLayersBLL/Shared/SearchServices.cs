/*
 * Resolves a typed search string into results. AdvancedQuickCode either sends a name search to the
 * customer, doctor, user or test module or passes the string on to QuickCode. QuickCode has
 * GetDOID parse the string into a day serial, a one-day date window and an operation chosen by the
 * separator character, fetches the first matching request row, and then shows details, reviews,
 * delivers, prints, returns a file name or sends by WhatsApp for that visit. Results come back as
 * a dictionary whose keys differ by operation. A single static instance is reused while callers
 * pass the same lab id.
 */
using AutoMapper;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Search;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace IXSAVIO.Business.BusinessLayersBLL.Shared
{
    public sealed class SearchServices : IXSAVIOBaseBLL
    {
        /// <summary>
        /// Compared in Instance to decide whether the shared instance can be reused, and passed to
        /// every module the searches create.
        /// </summary>
        private string _LabID;
        readonly IMapper _mapper;
        #region Constructor
        //Constructor

        private SearchServices(string LabID, IMapper mapper) : base(LabID)
        {
            _LabID = LabID;
            _mapper = mapper;
        }
        private static readonly object lockObj = new object();
        private static SearchServices instance = null;
        public static SearchServices Instance(string labid, IMapper mapper)
        {


            // The lock keeps concurrent callers from building instances at once. A different lab
            // id replaces the static instance for every later caller, and a mapper passed with a
            // matching lab id is ignored in favour of the one stored first.
            lock (lockObj)
            {
                if (instance == null || instance._LabID != labid)
                {
                    instance = new SearchServices(labid, mapper);
                }

                return instance;
            }
        }
        #endregion
        #region Services

        /// <summary>
        /// Every branch returns a new dictionary, and an unlisted SearchType returns it empty. Only
        /// NormalQuickCode goes through the separator parsing in QuickCode.
        /// </summary>
        public async Task<Dictionary<string, object>> AdvancedQuickCode(QuicCodeRequest request)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            switch (request.SearchType)
            {
                case SearchType.NormalQuickCode:
                    return await QuickCode(request);
                case SearchType.CustomerName:

                    // The third argument tells the customer search whether the text begins with
                    // "01".
                    result.Add("CustomerSearchResult", new CustomerBLL(_LabID).GetCustomerByName(request.QuicCodeString, request.IsAdvancedSearch, request.QuicCodeString.StartsWith("01")));
                    return result;
                case SearchType.Doctor:
                    result.Add("DoctorSearchResult",await new DoctorsBLL(_LabID).GetDoctorByNameStartWith(request.QuicCodeString));
                    return result;

                case SearchType.User:
                    result.Add("UserSearchResult",new AccountBLL(_LabID).GetUsersByName(request.QuicCodeString));
                    return result;
                    
                case SearchType.Test:
                    result.Add("TestSearchResult",new MedicalTestsBLL(_LabID).GetTestByNameOrShortCutName(request.QuicCodeString));
                    return result;
                    
                default:
                    return result;
                    
            }
        }
        /// <summary>
        /// Operation names the action, Name the customer and Result the action's outcome, while
        /// Object or FileName carry extra data for some actions. A string that fails to parse,
        /// matches no request row, or throws anywhere yields only an error entry.
        /// </summary>
        public async Task<Dictionary<string, object>> QuickCode(QuicCodeRequest request)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {
                using (MELMEBEXContext DB = new MELMEBEXContext(conString))
                {
                    QuickCodeDate QCD = GetDOID(request.QuicCodeString,request.ClientDate);
                    // The request is located by the day serial within the one-day window from
                    // GetDOID, and only the first row is used.
                    var res = DB.KO_GetRequestData(QCD.DateFrom, QCD.DateTo, QCD.DaySerial).FirstOrDefault();

                    // With no matching row the switch is skipped and the error entry below is
                    // returned.
                    if (res != null)
                        switch (QCD.OopType)
                        {
                            case QuickCodeOperation.ShowDetail:
                                result.Add("Operation", "ShowDetail");
                                result.Add("Result", "Show Detail");
                                result.Add("Object", res.docid);
                                result.Add("Name", res.custname);
                                result.Add("Data", new VisitBLL(_LabID).GetVisitDetailsWithTests(res.docid).FirstOrDefault());
                                return result;

                            case QuickCodeOperation.Review:
                                result.Add("Operation", "ReviewResult");
                                result.Add("Result", await new IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors.ReviewBLL(_LabID).Review(new Model.ViewModel.Requests.ReviewParameter()
                                {
                                    UserId = request.UserId,
                                    ClientDate = request.ClientDate,
                                    VisitId = res.docid
                                }));
                                result.Add("Name", res.custname);
                                return result;


                            case QuickCodeOperation.Deliverd:
                                var DeliverResult = new ReqBLL(_LabID).Deliverd(request.UserId, res.docid, request.ClientDate, true);
                                result.Add("Operation", "DeliverResult");
                                result.Add("Name", res.custname);
                                result.Add("Result", DeliverResult);
                                // When delivery reports "Have Later", the REQ row for the same day
                                // window and serial is added as Object.
                                if (DeliverResult == "Have Later")
                                {
                                    REQ req = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                                    result.Add("Object", req);
                                }

                                return result;


                            case QuickCodeOperation.Print:
                                var PrintResult = await new IXSAVIO.Business.BusinessLayersBLL.Modules.Visit.VisitBLL(_LabID).MarkPrint(new Model.ViewModel.Requests.PrintRequestParameters()
                                {
                                    ClientDate = request.ClientDate,
                                    UserId = request.UserId,
                                    PrintCheck = true,
                                    VisitsId = new List<string>() { res.docid }
                                });
                                result.Add("Operation", "PrintResult");
                                result.Add("Result", PrintResult);
                                result.Add("Name", res.custname);
                                // After printing, the REQ row matching the same day window and
                                // serial is always added as Object, whatever PrintResult holds.
                                REQ prind_req = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                                result.Add("Object", prind_req);
                                return result;


                            case QuickCodeOperation.OpenFile:
                                result.Add("Operation", "OpenFile");
                                result.Add("Result", "Path2Open");
                                // The file name is the ename of the customer whose CUSTCODE
                                // matches the request row.
                                var fileCode = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == res.custcode).ename;
                                result.Add("Name", res.custname);
                                result.Add("FileName", fileCode);
                                return result;
                            case QuickCodeOperation.Whatsapp:
                                result.Add("Operation", "WhatsappDeliver");
                                var whatsappResult = new WhatsappBLL(_LabID).WhatsApp(request.UserId, res.docid, request.ClientDate, true, false);
                                result.Add("Name", res.custname);
                                result.Add("Result", whatsappResult);
                                // Here the prefix "HaveLater" is tested, unlike the "Have Later"
                                // comparison in the delivery case, and only the row's LATER value
                                // is returned.
                                if (whatsappResult.StartsWith("HaveLater"))
                                {
                                   REQ req = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                                    result.Add("Object", req.LATER);
                                }
                                return result;
                            default:
                                return result;

                        }
                    // Reached only when no request row matched, because every switch case returns.
                    result.Add("error", "Error Happend");
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Parse errors from GetDOID, impossible dates and failures in the called modules
                // all end here with the same error entry, and the exception itself is dropped.
                result.Add("error", "Error Happend");
                return result;
            }
        }
        public List<AK_GetLastSearchsForUser_Result> GetGetLastSearchsForUser(int userid)
        {
            using (MELMEBEXContext lDB = new MELMEBEXContext(conString))
            {
                return lDB.AK_GetLastSearchsForUser(userid);
            }
        }
        /// <summary>
        /// Splits the quick code on the separator it contains: two parts give serial and day, four
        /// give serial, day, month and year. For a client date on day 10, "15/3" gives serial 15,
        /// day 3 of the current month and Deliverd; "15/12" gives day 12 of the previous month,
        /// since 12 is after 10; "15p" gives day 10 itself and Print.
        /// </summary>
        QuickCodeDate GetDOID(string QuickCodeString,DateTime clientDate)
        {
            #region 2.MyCustom

            var QCD = new QuickCodeDate() { };
            // Each character here maps to an operation in SetOopType. '+' and ',' have cases there
            // but never reach it, since they are not in this list.
            string seps = ".*/p-w";
            List<char> SepList = new List<char>();
            SepList.AddRange(seps);
            // Every separator present is processed in turn, so mixed separators such as "15.3w"
            // fail when "3w" is converted, and a later match would overwrite an earlier one.
            SepList.ForEach(ch =>
            {
                if (QuickCodeString.Contains(ch))
                {
                    var len =QuickCodeString.Split(ch).Length;
                    if(len == 2)
                    {
                        QCD.DaySerial = Convert.ToInt32(QuickCodeString.Split(ch)[0]);
                        // An empty day part, as in "15/", falls back to the client's day of month;
                        // otherwise the text must be a whole number or Convert throws.
                        QCD.Day = Convert.ToInt32((string.IsNullOrEmpty(QuickCodeString.Split(ch)[1]) ? (object)clientDate.Day : QuickCodeString.Split(ch)[1]));

                    }
                    else
                    {
                        // Any part count other than two is read as a full date, so three parts
                        // such as "15.3.4" have no fourth element and throw.
                        QCD.WithDate = true;
                        QCD.DaySerial = Convert.ToInt32(QuickCodeString.Split(ch)[0]);
                        QCD.Day = Convert.ToInt32(QuickCodeString.Split(ch)[1]);
                        QCD.Month = Convert.ToInt32(QuickCodeString.Split(ch)[2]);
                        QCD.Year = Convert.ToInt32(QuickCodeString.Split(ch)[3]);
                    }
                    QCD.SetOopType(ch);
                   
                }

            });

            // With no separator at all, Day stays 0 and the DateTime constructor below throws,
            // which QuickCode reports as an error.
            if (!QCD.WithDate)
            {
                var m = clientDate.Month;
                var y = clientDate.Year;

                // A day later than the client's day of month is taken as the previous month, with
                // January wrapping to December of the previous year. The day must exist in that
                // month, so 31 in a 30-day month throws.
                if (QCD.Day > clientDate.Day)
                {
                    m = clientDate.Month - 1;
                    if (m == 0)
                    {
                        m = 12;
                        y = clientDate.Year - 1;
                    }

                }
                QCD.DateFrom = new DateTime(y, m, QCD.Day, 0, 0, 0);
                // The window runs from midnight to 23:59:59 of the chosen day and is the range
                // QuickCode compares DOCDATE against.
                QCD.DateTo = new DateTime(y, m, QCD.Day, 23, 59, 59);
                return QCD;
            }
            else
            {
                // An explicit date is used as given, without comparing it to the client date.
                QCD.DateFrom = new DateTime(QCD.Year,QCD.Month,QCD.Day, 0, 0, 0);
                QCD.DateTo  = new DateTime(QCD.Year,QCD.Month,QCD.Day, 23, 59, 59);
                return QCD;
            }

            #endregion
        }
        #endregion
    }
    /// <summary>
    /// Holds the parse of one quick code: the day serial, the operation taken from its separator,
    /// the explicit date parts when WithDate is set, and the day window that QuickCode queries.
    /// </summary>
    public class QuickCodeDate
    {
        public int DaySerial { get; set; }
        public QuickCodeOperation OopType { get; set; }
        public bool WithDate { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        

        /// <summary>
        /// Characters with no operation leave OopType at its current value.
        /// </summary>
        public void SetOopType(char seprator)
        {
            switch (seprator)
            {
                case '.':
                    OopType = QuickCodeOperation.ShowDetail;
                    break;
                case '*':
                    OopType = QuickCodeOperation.Review;
                    break;
                case '/':
                    OopType = QuickCodeOperation.Deliverd;
                    break;
                case 'p':
                    OopType = QuickCodeOperation.Print;
                    break;
                case '-':
                    OopType = QuickCodeOperation.OpenFile;
                    break;
                case 'w':
                    OopType = QuickCodeOperation.Whatsapp;
                    break;
                case '+': //موقوف حالياً
                    break;
                case ',': //موقوف مؤقتاً
                    break;
                default:
                    break;
            }
           
                  
        }

    }
    /// <summary>
    /// Request shared by both search entry points. ClientDate anchors day-only codes, UserId is
    /// passed to the review, delivery, print and WhatsApp actions, and IsAdvancedSearch is read
    /// only by the customer search.
    /// </summary>
    public class QuicCodeRequest
    {
        public int UserId { get; set; }
        public string  QuicCodeString { get; set; }
        public DateTime ClientDate { get; set; }
        public SearchType SearchType { get; set; }
        public bool IsAdvancedSearch { get; set; }
    }
}
