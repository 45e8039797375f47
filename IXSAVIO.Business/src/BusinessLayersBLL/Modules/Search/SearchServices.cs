/*
 * Turns a short code typed by a user into either a lookup or an action on one visit.
 * AdvancedQuickCode picks a lookup by SearchType and wraps the answer under a type-specific key,
 * or hands normal codes to QuickCode. QuickCode has GetDOID split the code into a day serial, a
 * one-day date window and an operation chosen by the separator character. It then finds the visit
 * through KO_GetRequestData and runs the matching detail, review, deliver, print, file or WhatsApp
 * step. Callers read the outcome from the "Operation", "Result", "Name", "Object", "FileName" or
 * "error" keys.
 */
using AutoMapper;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Customer;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Search
{
    public sealed class SearchServices : ISearchServices
    {
        private readonly MELMEBEXContext DB;

        private readonly ICustomerBLL customerService;
        private readonly IDoctorsBLL doctorSercice;
        private readonly IUserBLL userService;
        private readonly IMedicalTestsBLL medicalTestsService;
        private readonly IVisitBLL visitService;
        private readonly IWhatsappBLL whatsappService;
        private readonly IReviewBLL reviewService;
        private readonly IMapper _mapper;
        public SearchServices(IMapper mapper, MELMEBEXContext db, ICustomerBLL customerService, IDoctorsBLL doctorSercice, IUserBLL userService, IMedicalTestsBLL medicalTestsService, IVisitBLL visitService, IWhatsappBLL whatsappService,IReviewBLL reviewService)
        {
            DB = db;
            this.customerService = customerService;
            this.doctorSercice = doctorSercice;
            this.userService = userService;
            this.medicalTestsService = medicalTestsService;
            this.visitService = visitService;
            this.whatsappService = whatsappService;
            this.reviewService = reviewService;
            _mapper = mapper;
        }

        /// <summary>
        /// Unknown SearchType values return an empty dictionary. For CustomerName, IsAdvancedSearch
        /// is passed through, and the third argument is true when the text begins with "01".
        /// </summary>
        public async Task<Dictionary<string, object>> AdvancedQuickCode(QuicCodeRequest request)
        {
            var result = new Dictionary<string, object>();
            switch (request.SearchType)
            {
                case SearchType.NormalQuickCode:

                    return await QuickCode(request);
                case SearchType.CustomerName:
                    result.Add("CustomerSearchResult", customerService.GetCustomerByName(request.QuicCodeString,request.IsAdvancedSearch, request.QuicCodeString.StartsWith("01")));
                    return result;
                case SearchType.Doctor:

                    result.Add("DoctorSearchResult", await doctorSercice.GetDoctorByNameStartWith(request.QuicCodeString));
                    return result;
                case SearchType.User:
                    result.Add("UserSearchResult", userService.GetUsersByName(request.QuicCodeString));
                    return result;
                case SearchType.Test:
                    result.Add("TestSearchResult", medicalTestsService.GetTestByNameOrShortCutName(request.QuicCodeString));
                    return result;
                default:
                    return result;
            }
        }
        /// <summary>
        /// A code that matches no visit, or any exception from parsing, building the dates or
        /// running an operation, ends as a single "error" entry. A parsed operation with no case
        /// below returns the dictionary empty.
        /// </summary>
        public async Task<Dictionary<string, object>> QuickCode(QuicCodeRequest request)
        {
            var result = new Dictionary<string, object>();
            try
            {
                // Parsing runs before any database call, so a non-numeric serial or day throws
                // here and is caught below.
                QuickCodeDate QCD = GetDOID(request.QuicCodeString, request.ClientDate);
                // The procedure receives the whole-day window and that day's serial, and only its
                // first row is used.
                var res = DB.KO_GetRequestData(QCD.DateFrom, QCD.DateTo, QCD.DaySerial).FirstOrDefault();
                if (res != null)
                    switch (QCD.OopType)
                    {
                        case QuickCodeOperation.ShowDetail:
                            result.Add("Operation", "ShowDetail");
                            result.Add("Result", "Show Detail");
                            result.Add("Object", res.docid); result.Add("Name", res.custname);
                            result.Add("Data", visitService.GetVisitDetailsWithTests(res.docid).FirstOrDefault());
                            return result;

                        case QuickCodeOperation.Review:
                            result.Add("Operation", "ReviewResult");
                            result.Add("Result", await reviewService.Review(new ReviewParameter() { UserId = request.UserId, ClientDate = request.ClientDate, VisitId = res.docid }));
                            result.Add("Name", res.custname);
                            return result;
                        case QuickCodeOperation.Deliverd:
                            // doLater is passed as true. Only the exact answer "Have Later" adds
                            // the REQ row for the same day window and serial as Object.
                            var delResult = visitService.Deliverd(request.UserId, res.docid, request.ClientDate, doLater: true);
                            result.Add("Operation", "DeliverResult");
                            result.Add("Name", res.custname);
                            result.Add("Result", delResult);
                            if (delResult == "Have Later")
                            {
                                var req1 = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                                result.Add("Object", req1);
                            }
                            return result;
                        case QuickCodeOperation.Print:
                            // Marks only this visit, with PrintCheck set. Unlike delivery, the REQ
                            // row for the same day and serial is always added, and it is null when
                            // no row matches.
                            var prnResult = await visitService.MarkPrint(new PrintRequestParameters() { ClientDate = request.ClientDate, UserId = request.UserId, PrintCheck = true, VisitsId = new List<string>() { res.docid } });
                            result.Add("Operation", "PrintResult");
                            result.Add("Result", prnResult);
                            result.Add("Name", res.custname);
                            var req = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                            result.Add("Object", req);
                            return result;
                        case QuickCodeOperation.OpenFile:
                            result.Add("Operation", "OpenFile");
                            result.Add("Result", "Path2Open");
                            // FileName is the customer's ename looked up by custcode, not a path.
                            // If no customer matches, reading ename off the null result throws,
                            // and the catch returns the error entry.
                            var fileCode = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == res.custcode).ename;
                            result.Add("Name", res.custname);
                            result.Add("FileName", fileCode);
                            return result;
                        case QuickCodeOperation.Whatsapp:
                            result.Add("Operation", "WhatsappDeliver");
                            // Here the later check is a prefix test on "HaveLater". Only the LATER
                            // field of the matching REQ row is returned, not the whole row.
                            var whatsappResult = whatsappService.WhatsApp(request.UserId, res.docid, request.ClientDate, true, false);
                            result.Add("Name", res.custname);
                            result.Add("Result", whatsappResult);
                            if(whatsappResult.StartsWith("HaveLater"))
                            {
                                var req2 = DB.REQs.FirstOrDefault(x => x.DOCDATE <= QCD.DateTo && x.DOCDATE >= QCD.DateFrom && x.DaySerial == QCD.DaySerial);
                                result.Add("Object", req2.LATER);
                            }
                            return result;
                        default:
                            return result;
                    }
                // Reached when no row matches the date window and serial.
                result.Add("error", "Error Happend");
                return result;
            }
            catch (Exception)
            {
                result.Add("error", "Error Happend");
                return result;
            }
        }

        /// <summary>
        /// Tries each separator in the order . * / p - w. Each separator found splits the code and
        /// overwrites DaySerial, Day and OopType, so the last one found in that order wins. Two
        /// parts mean serial and day: "15.3" gives serial 15, day 3 and ShowDetail, and "15." takes
        /// the day from clientDate. More parts are read as serial, day, month and year.
        /// </summary>
        private QuickCodeDate GetDOID(string QuickCodeString, DateTime clientDate)
        {
            QuickCodeDate QCD = new QuickCodeDate();
            string operations = ".*/p-w";
            List<char> operationOpers = new List<char>();
            operationOpers.AddRange(operations);
            operationOpers.ForEach(ch =>
            {
                if (QuickCodeString.Contains(ch))
                {
                    int length = QuickCodeString.Split(ch).Length;
                    if (length == 2)
                    {
                        QCD.DaySerial = Convert.ToInt32(QuickCodeString.Split(ch)[0]);
                        QCD.Day = Convert.ToInt32(string.IsNullOrEmpty(QuickCodeString.Split(ch)[1]) ? (object)clientDate.Day : QuickCodeString.Split(ch)[1]);
                    }
                    else
                    {
                        QCD.WithDate = true;
                        QCD.DaySerial = Convert.ToInt32(QuickCodeString.Split(ch)[0]);
                        QCD.Day = Convert.ToInt32(QuickCodeString.Split(ch)[1]);
                        QCD.Month = Convert.ToInt32(QuickCodeString.Split(ch)[2]);
                        QCD.Year = Convert.ToInt32(QuickCodeString.Split(ch)[3]);
                    }
                    QCD.SetOopType(ch);
                }
            });

            // Without an explicit date, a day later than today's is taken to belong to the
            // previous month. With client day 5 of month 1 and code day 20, m becomes 0 and wraps
            // to month 12 of the previous year.
            if (!QCD.WithDate)
            {
                var m = clientDate.Month;
                var y = clientDate.Year;
                if (QCD.Day > clientDate.Day)
                {
                    m = clientDate.Month - 1;
                    if (m == 0)
                    {
                        m = 12;
                        y = clientDate.Year - 1;
                    }
                }
                // The window runs from 00:00:00 to 23:59:59. A day that does not exist in the
                // chosen month makes the DateTime constructor throw, which QuickCode catches.
                QCD.DateFrom = new DateTime(y, m, QCD.Day, 0, 0, 0);
                QCD.DateTo = new DateTime(y, m, QCD.Day, 23, 59, 59);
                return QCD;
            }
            else
            {
                QCD.DateFrom = new DateTime(QCD.Year, QCD.Month, QCD.Day, 0, 0, 0);
                QCD.DateTo = new DateTime(QCD.Year, QCD.Month, QCD.Day, 23, 59, 59);
                return QCD;
            }
        }

        /// <summary>
        /// Passes the user id straight to the AK_GetLastSearchsForUser procedure and returns its
        /// rows unchanged.
        /// </summary>
        public List<AK_GetLastSearchsForUser_Result> GetGetLastSearchsForUser(int userid)
        {
            return DB.AK_GetLastSearchsForUser(userid);
        }
    }

    /// <summary>
    /// Holds the pieces GetDOID parses. WithDate is set only when a split gives more than two
    /// parts, and only then are Month and Year read.
    /// </summary>
    public class QuickCodeDate
    {
        public int DaySerial { get; set; }
        public QuickCodeOperation OopType { get; set; }
        public bool WithDate { get; set; } = false;
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        /// <summary>
        /// Maps a separator to the operation QuickCode runs. '+', ',' and any other character leave
        /// OopType unchanged, which on a new instance is the enum's default.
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
                case '+':
                    break;
                case ',':
                    break;
            }

        }
    }
    /// <summary>
    /// QuicCodeString holds the quick code or the name text, depending on SearchType. ClientDate
    /// anchors quick codes that carry no full date.
    /// </summary>
    public class QuicCodeRequest
    {
        public int UserId { get; set; }
        public string QuicCodeString { get; set; }
        public DateTime ClientDate { get; set; }
        public SearchType SearchType { get; set; }
        public bool IsAdvancedSearch { get; set; }
    }
}
