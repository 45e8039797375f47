/*
 * Turns the text of a Telegram message into a list of reply items: plain text under "Text", or a
 * button set under "LButtons" with its prompt under "LButtonsT". HandleMessage checks the sender's
 * access through DBAccess, echoes the message through TelegramServer, and then matches the text
 * against the menu labels. Day and date texts build a summary for all five branches from the
 * GetAll…/GetPyments… helpers, and branch labels build the same summary for one branch for today.
 * Drawer labels go to GetAllDataForDrawer, which renders a text table into the static
 * MyTableString buffer. The constructor sets the static lab id that every database call uses, so
 * it has to run before any handling.
 */
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Model.Model;
using IXSAVIO.Notifications.Telegram;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telegram.Bot;

namespace IXSAVIO.Notifications.Telegram
{
    /// <summary>
    /// Keeps its state in static fields, so every instance and every static helper shares one lab
    /// id and one table buffer.
    /// </summary>
    public class MessageHandler
    {
        /// <summary>
        /// Static, so each new MessageHandler overwrites the lab id for all callers, including
        /// static helpers called with no instance.
        /// </summary>
        public static string _LabId = "";
        public MessageHandler(string labId)
        {
            _LabId = labId;
        }
        //Drawers Messages
        //task2
        public static string AllToday = "كل تفاصيل اليوم";
        //Branches Messages
        public static string result = "  ";
        /// <summary>
        /// Keeps no menu state between calls: each reply is chosen only from the current text, and
        /// each button's label is sent back as the next message's text. The result is an empty list
        /// when the text matches nothing, for example a future date, which gives a negative day.
        /// </summary>
        public async Task< List<KeyValuePair<string,object>>> HandleMessage(string text, string userid, string TelegramChatObject,
            CancellationToken cancellationToken)
        {
            
           // Built before the access check, because even refused users have their message echoed
           // through this server.
           var Server = new TelegramServer(TelegramChatObject);
            string errMessage = "نأسف لحدوث خطأ من فضلك  ارسل هذة الرسالة للمبرمج او قم بالتواصل معه ";
            List<KeyValuePair<string, object>> ReturnedList = new List<KeyValuePair<string, object>>();
            // The lookup's Param3 picks the path: "0" and "-1" get a fixed refusal or activation
            // notice, and any other value goes on to menu handling.
            var isUserExist = new DBAccess(_LabId).AccessByTelegram(TelegramChatObject);
            if (isUserExist.Param3 == "0")
            {
                ReturnedList = new List<KeyValuePair<string, object>>();
                ReturnedList.Add(new KeyValuePair<string, object>("Text", "نـأسف ليس لديك اي صلاحيات للتعامل مع التيليجرام"));
                Console.WriteLine("User > " + Server.GetUserName() + "| Message" + text);
                // The echo is not awaited, so the reply returns at once and any failure in
                // SendMessage never reaches a catch in this method.
                Task.Run(() =>Server.SendMessage("User > " + Server.GetUserName() + "| Message" + text, cancellationToken));
                return ReturnedList;
            }
            else if (isUserExist.Param3 == "-1")
            {
                ReturnedList = new List<KeyValuePair<string, object>>();
                ReturnedList.Add(new KeyValuePair<string, object>("Text", "مع اول تعامل مع التيليجرام برجاء التواصل مع المبرمج لتفعيل الخدمة"));
                ReturnedList.Add(new KeyValuePair<string, object>("Text", "مع اول تعامل مع التيليجرام برجاء التواصل مع المبرمج لتفعيل الخدمة"));
                ReturnedList.Add(new KeyValuePair<string, object>("Text2", "مع اول تعامل مع التيليجرام برجاء التواصل مع المبرمج لتفعيل الخدمة"));
                Console.WriteLine("User > " + Server.GetUserName() + "| Message" + text);
                Task.Run(() => Server.SendMessage("User > " + Server.GetUserName() + "| Message" + text, cancellationToken));
                return ReturnedList;
            }
            else
            {
                // Any exception in the menu handling below ends in the outer catch, which returns
                // errMessage with the full exception text as the reply.
                try
                {

                    Console.WriteLine("User > " + isUserExist.TConfigUName + "| Message" + text);
                    // Uses the configured user name from the access lookup here, whereas the
                    // refused paths use the name reported by the server.
                    Task.Run(() => Server.SendMessage("User > " + isUserExist.TConfigUName + "| Message" + text, cancellationToken));

                    string Back = "القائمة الرئيسية";

                    //Drawers Messages
                    string INDrawer = "الادراج";
                    string Drawer1 = "الدرج الأول";
                    string Drawer2 = "الدرج الثاني";
                    string Drawer3 = "الدرج الثالث";
                    string Drawer4 = "الدرج الرابع";
                    string Drawer5 = "الدرج الخامس";
                    string Drawer6 = "الدرج السادس";
                    string Drawer7 = "الدرج السابع";
                    //Branches Messages
                    string Branches = "الفروع";
                    string Branch1 = "الفرع الرئيسي";
                    string Branch2 = "فرع الراهبين";
                    string Branch3 = "فرع المنزلية";
                    string Branch4 = "فرع سمنوود";
                    string Branch5 = "فرع طلعت حرب";
                    //task3
                    string Yesterday = "أمس";
                    string YesterdayOfYesterday = "اول امس";
                    string YesterdayOfYesterdayOfYesterday = "اول اول امس";
                    string DesByDate = "اوقات اخري";
                    // Runs at most twice: the Back label is rewritten to "/start" and looped once,
                    // "/start" returns its menu, and any other text breaks out to the checks
                    // below.
                    while (true)
                    {
                        if (text == "/start")
                        {
                            Console.WriteLine("Start Sent");
                            try
                            {

                                List<Dictionary<string, string>> lstdic = new List<Dictionary<string, string>>();
                                // Dictionary keys are only identifiers and must stay distinct,
                                // because a duplicate key makes the initializer throw; the values
                                // are the labels shown and later sent back.
                                Dictionary<string, string> buttons = new Dictionary<string, string>()
                                {
                                     { "Cange Date0", AllToday},
                                    { "Cange Date", INDrawer},
                                    { "Cange Date3", Branches},
                                    { "Cange Date4", DesByDate}

                                };
                                lstdic.Add(buttons);
                                ReturnedList.Add(new KeyValuePair<string, object>("LButtons", lstdic));
                                ReturnedList.Add(new KeyValuePair<string, object>("LButtonsT", "قم بإختـيار من القائمة"));
                                return ReturnedList;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("AssistantAccountant Exeptions " + ex.ToString());
                                ReturnedList = new List<KeyValuePair<string, object>>();
                                ReturnedList.Add(new KeyValuePair<string, object>("Text", (errMessage + Environment.NewLine + ex.ToString())));
                                return ReturnedList;
                            }
                        }
                        else if (text == Back)
                        {
                            text = "/start";
                            
                            continue;
                        }
                        break;
                    }

                    // Days back of the day whose figures are asked: today, the three day names, or a date
                    // chosen in the other-days menu; -1 for any other text.
                    int day = new List<string> { AllToday, Yesterday, YesterdayOfYesterday, YesterdayOfYesterdayOfYesterday }.IndexOf(text);
                    // Uses the current culture, because the provider is null, and the format
                    // matches the "Date dd-MM-yyyy" labels built in the DesByDate menu. A label
                    // for the date three days before today therefore gives day 3 and overrides the
                    // -1 from IndexOf.
                    if (DateTime.TryParseExact(text, "'Date 'dd-MM-yyyy", null, DateTimeStyles.None, out DateTime date))
                        day = (DateTime.Today - date).Days;
                    // Day 0 through day 3 cover the fixed labels, and a chosen date gives the
                    // number of days since it; a negative day skips the summary and falls through
                    // to the menu labels.
                    if (day >= 0)
                    {
                        var AllData = new DBAccess(_LabId).GetAllStatistics(day);
                        var allreadytimeData = AllData.data.Where(x => x.PID == 1).ToList();
                        string strMessage = "";
                        // Branch ids 1 to 5 match the cases in GetBranchName. Each block has a
                        // name header, visit count, totals by type, payments and net, and ends in
                        // a dashed line.
                        for (int i = 1; i < 6; i++)
                        {
                            strMessage = strMessage + " ---- " + GetBranchName(i) + " ---- " + Environment.NewLine;
                            strMessage = strMessage + GetAllCountForBranch(i, AllData) + Environment.NewLine + GetAllData(i, AllData) + GetPymentsForBranch(i, AllData) + Environment.NewLine + GetAllProfitForBranch(i, AllData) + Environment.NewLine;
                            strMessage = strMessage + "------------" + Environment.NewLine;
                        }

                        ReturnedList.Add(new KeyValuePair<string, object>("Text", strMessage));
                        return ReturnedList;
                    }
                    else if (text == INDrawer)
                    {
                        try
                        {

                            List<Dictionary<string, string>> lstdic = new List<Dictionary<string, string>>();
                            Dictionary<string, string> buttons = new Dictionary<string, string>()
                            {
                                 { "Cange Date0", Back},
                                { "Cange Date1",Drawer1},
                                { "Cange Date2", Drawer2},
                                { "Cange Date3", Drawer3},
                                { "Cange Date4", Drawer4},
                                { "Cange Date5", Drawer5},
                                { "Cange Date6", Drawer6},
                                { "Cange Date7", Drawer7}
                            };
                            lstdic.Add(buttons);
                            ReturnedList.Add(new KeyValuePair<string, object>("LButtons", lstdic));
                            ReturnedList.Add(new KeyValuePair<string, object>("LButtonsT", "قم بإختـيار الدرج من القائمة"));
                            return ReturnedList;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("AssistantAccountant Exeptions " + ex.ToString());
                            ReturnedList = new List<KeyValuePair<string, object>>();
                            ReturnedList.Add(new KeyValuePair<string, object>("Text", (errMessage + Environment.NewLine + ex.ToString())));
                            return ReturnedList;
                        }
                    }
                    else if (text == Branches)
                    {
                        try
                        {

                            List<Dictionary<string, string>> lstdic = new List<Dictionary<string, string>>();
                            Dictionary<string, string> buttons = new Dictionary<string, string>()
                            {
                                 { "Cange Date0", Back},
                                { "Cange Date1",Branch1 },
                                { "Cange Date2", Branch2},
                                { "Cange Date3", Branch3},
                                { "Cange Date4", Branch4 },
                                { "Cange Date5", Branch5 }
                            };
                            lstdic.Add(buttons);
                            ReturnedList.Add(new KeyValuePair<string, object>("LButtons", lstdic));
                            ReturnedList.Add(new KeyValuePair<string, object>("LButtonsT", "قم بإختـيار  الفرع من القائمة"));
                            return ReturnedList;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("AssistantAccountant Exeptions " + ex.ToString());
                            ReturnedList = new List<KeyValuePair<string, object>>();
                            ReturnedList.Add(new KeyValuePair<string, object>("Text", (errMessage + Environment.NewLine + ex.ToString())));
                            return ReturnedList;
                        }
                    }
                    //Drawers
                    else if (text == Drawer1)
                    {
                        // Each drawer label maps to its position in the drawer menu, from 1 to 7,
                        // as the drawer id passed to the database.
                        return await GetAllDataForDrawer(1);
                    }
                    else if (text == Drawer2)
                    {
                        return await GetAllDataForDrawer(2);
                    }
                    else if (text == Drawer3)
                    {
                        return await GetAllDataForDrawer(3);
                    }
                    else if (text == Drawer4)
                    {
                        return await GetAllDataForDrawer(4);
                    }
                    else if (text == Drawer5)
                    {
                        return await GetAllDataForDrawer(5);
                    }
                    else if (text == Drawer6)
                    {
                        return await GetAllDataForDrawer(6);
                    }
                    else if (text == Drawer7)
                    {
                        return await GetAllDataForDrawer(7);
                    }

                    //Branches Next Steps
                    else if (text == Branch1)
                    {
                        // Branch labels map to ids 1 to 5; GetAllDataForBranch always asks for day
                        // 0, so a single branch is shown only for today.
                        return GetAllDataForBranch(1);
                    }
                    else if (text == Branch2)
                    {
                        return GetAllDataForBranch(2);
                    }
                    else if (text == Branch3)
                    {
                        return GetAllDataForBranch(3);
                    }
                    else if (text == Branch4)
                    {

                        return GetAllDataForBranch(4);
                    }
                    else if (text == Branch5)
                    {

                        return GetAllDataForBranch(5);
                    }
                    //date
                    else if (text == DesByDate)
                    {
                        List<Dictionary<string, string>> lstdic = new List<Dictionary<string, string>>();
                        // Builds today and the six days before it, with the time cut off, i = 0
                        // giving today.
                        var datearr = Enumerable.Range(0, 7).Select(i =>
                        {
                            DateTime now = DateTime.Now;
                            now = now.Date;
                            return now.AddDays(-i);
                        }
                                            ).ToArray();
                        List<DateTime> lstDates = new List<DateTime>();
                        foreach (var item in datearr)
                        {

                            lstDates.Add(item);
                        }
                        // Sorted ascending, so the oldest date gets the first date button and
                        // today gets the last.
                        lstDates = lstDates.OrderBy(x => x.Date).ToList();
                        Dictionary<string, string> buttons = new Dictionary<string, string>();

                        buttons.Add("Cange Date3", Back);
                        for (int i = 0; i < lstDates.Count; i++)
                        {
                            // The seven date keys run from "Cange Date4" to "Cange Date10", after
                            // the back button's "Cange Date3".
                            buttons.Add("Cange Date" + (i + 4), ("Date " + lstDates[i].ToString("dd-MM-yyyy")));
                        }
                        lstdic.Add(buttons);
                        ReturnedList.Add(new KeyValuePair<string, object>("LButtons", lstdic));
                        ReturnedList.Add(new KeyValuePair<string, object>("LButtonsT", "قم بإختيار التاريخ"));

                        return ReturnedList;
                    }

                    // Reached when the text matches no label and no day, so the caller gets an
                    // empty list.
                    return ReturnedList;

                }
                catch (Exception ex)
                {
                    Console.WriteLine("AssistantAccountant Exeptions " + ex.ToString());
                    ReturnedList = new List<KeyValuePair<string, object>>();
                    ReturnedList.Add(new KeyValuePair<string, object>("Text", (errMessage + Environment.NewLine + ex.ToString())));
                    return ReturnedList;
                }
            }
            
        }
        #region Methods
        //Drawers Methods
        //Data

        public async static Task<List<KeyValuePair<string, object>>> GetAllDataForDrawer(int drawerid)
        {
            try
            {
                // An exception here or in the formatting below is caught at the end of the method
                // and answered with a short fixed apology, without the exception text.
                var AllData = await new DBAccess(_LabId).GetAllDrawersStatistics(drawerid);
                List<KeyValuePair<string, object>> ReturnedList = new List<KeyValuePair<string, object>>();


                // Built before the lock, since only the table part touches the shared buffer.
                string strMessage1 = GetCountNumberForDrawer(AllData) + Environment.NewLine;
                // DrawTable must run before MyTableString is read, since it clears and refills the
                // buffer; the lock keeps another drawer request from doing so in between.
                lock (TableLock)
                {
                    DrawTable(AllData);
                    strMessage1 = strMessage1 + MyTableString;
                }
                ReturnedList.Add(new KeyValuePair<string, object>("Text", strMessage1));
                return ReturnedList;

            }
            catch (Exception)
            {
                return new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("Text", "نأسف لحدوث خطـأ") };

            }
        }
        /// <summary>
        /// Total table width; PrintLine draws half of it, 40 dashes, and PrintRow divides it among
        /// columns that are not three.
        /// </summary>
        static int tableWidth = 80; 
        /// <summary>
        /// Shared static buffer: DrawTable resets and fills it and GetAllDataForDrawer reads it
        /// right after, both under TableLock, so two drawer requests running at once take turns.
        /// </summary>
        static string MyTableString = "";
        static readonly object TableLock = new object();

        public static void PrintLine()
        {
            // Appends a new line and then the dashes, so every separator starts a new line of the
            // buffer.
            MyTableString = MyTableString +  Environment.NewLine + new string('-', tableWidth/2);
        }

        public static void PrintRow(params string[] columns)
        {
            // Used only for rows that do not have three columns, where the width comes from
            // integer division: two columns get (80 - 2) / 2 = 39 each.
            int width = (tableWidth - columns.Length) / columns.Length;
            string row = "|";
            if (columns.Length == 3)
            {
                for (int i=0;i< columns.Length; i++)
                {
                    try
                    {
                        // Cuts each cell to 19 characters in place, changing the caller's array.
                        // The 50- and 20-wide columns then never need the "..." cut, while the
                        // 10-wide first column still does.
                        if (columns[i] != null && columns[i].Length > 19)
                        {
                            columns[i] = columns[i].Substring(0, 19);
                        }
                        // Widths 10, 50 and 20, so a three-column row is 1 + 11 + 51 + 21 = 84
                        // characters including the bars.
                        row += AlignCentre(columns[i], i == 0 ? 10 : (i == 1 ? 50 : 20)) + "|";
                    }
                    catch (Exception ex)
                    {
                        throw; 
                    }
                }
            }
            else
            {
                foreach (string column in columns)
                {
                    row += AlignCentre(column, width) + "|";
                }
            }
            MyTableString = MyTableString + Environment.NewLine + row;
        }

        public static string AlignCentre(string text, int width)
        {
         
            // Over-long text keeps width - 3 characters plus "...", exactly filling the width: 12
            // characters into width 10 become 7 plus "...". A width below 3 makes Substring throw.
            text = text != null && text.Length > width ? text.Substring(0,width-3) + "..." : text;

            if (string.IsNullOrEmpty(text))
            {
                // Null or empty text becomes a run of spaces, so empty cells keep the column
                // aligned.
                return new string(' ', width);
            }
            else
            {
                // Left padding gets the smaller half of the spare space. For "abc" in width 10,
                // PadRight(10 - 7 / 2 = 7) gives "abc" plus four spaces, and PadLeft(10) then adds
                // three spaces in front.
                return text.PadRight(width - (width - text.Length) / 2).PadLeft(width);
            }
        }
        /// <summary>
        /// Must be called with the lock held, since it resets the shared buffer. An exception stops
        /// the table where it stands and is not passed on, so the caller sends whatever was built
        /// up to that point.
        /// </summary>
        public static void DrawTable(CashersDataAndCountsVM AllData)
        {
            try { 

            // Rows are split by MyType 1 to 5, and each group gets its own titled section only
            // when it has rows; rows with other types are never shown.
            var Cash = AllData.data.Where(x => x.MyType == 1).ToList();//سداد كاش
            var Visa = AllData.data.Where(x => x.MyType == 2).ToList();//تحصيل ديون
            var drawerdets = AllData.data.Where(x => x.MyType == 3).ToList();//استرداد مبلغ
            var Payedexp = AllData.data.Where(x => x.MyType == 4).ToList();//مدفوعات نقدية
            var other = AllData.data.Where(x => x.MyType == 5).ToList();// متحصلات اخري
                // Reset after the grouping, so the buffer holds only this request's table.
                MyTableString = "";
            PrintLine();
            if(Cash != null && Cash.Count > 0)
            {
                    MyTableString = MyTableString + Environment.NewLine + " سداد كاش  ";
                PrintLine();
                PrintRow("م", "اسم المريض", "المدفوع");
                foreach (var row in Cash)
                {
                    // Type 1 rows show their CREDIT value, while all the other sections show
                    // THEVALUE.
                    PrintRow(row.dayserial.ToString(), row.custname, row.CREDIT.ToString());
                }
                PrintLine();
            }
                if (Visa != null && Visa.Count > 0)
                {
                    MyTableString = MyTableString + Environment.NewLine+" تحصيل دين  ";
                    PrintLine();
                    PrintRow("م", "اسم المريض", "المدفوع");
                    foreach (var row in Visa)
                    {
                        PrintRow(row.dayserial.ToString(), row.custname, row.THEVALUE.ToString());
                    }
                    PrintLine();
                }
                if (drawerdets != null && drawerdets.Count > 0)
                {
                    MyTableString = MyTableString + Environment.NewLine + " استرداد مبلغ  ";
                    PrintLine();
                    PrintRow("م", "اسم المريض", "المبلغ");
                    foreach (var row in drawerdets)
                    {
                        PrintRow(row.dayserial.ToString(), row.custname, row.THEVALUE.ToString());
                    }
                    PrintLine();
                }
                if (Payedexp != null && Payedexp.Count > 0)
                {
                    MyTableString = MyTableString + Environment.NewLine + " مدفوعات نقدية  ";
                    PrintLine();
                    PrintRow("م", "تفاصيل", "المبلغ");
                    foreach (var row in Payedexp)
                    {
                        PrintRow(row.dayserial.ToString(), row.custname, row.THEVALUE.ToString());
                    }
                    PrintLine();
                }
                if (other != null && other.Count > 0)
                {
                    MyTableString = MyTableString + Environment.NewLine + " متحصلات اخري  ";
                    PrintLine();
                    PrintRow("م", "تفاصيل", "المبلغ");
                    foreach (var row in other)
                    {
                        PrintRow(row.dayserial.ToString(), row.custname, row.THEVALUE.ToString());
                    }
                    PrintLine();
                }
              
            }
            catch (Exception)
            {
              
            }
        }
      

        /// <summary>
        /// Each total appears only when it is above zero. The fifth ends with a space instead of a
        /// new line, so the caller's new line ends the block.
        /// </summary>
        private static string GetCountNumberForDrawer(CashersDataAndCountsVM AllData)
        {
            string[] strArr = new string[5];
            strArr[0] = (AllData.getCounts.AllInDrawer > 0 ? "اجمالي حساب الدرج " + AllData.getCounts.AllInDrawer.ToString() + Environment.NewLine : string.Empty);
            strArr[1] = (AllData.getCounts.AllCashNewVisit > 0 ? " و اجمالي الزيارات  " + AllData.getCounts.AllCashNewVisit.ToString() + Environment.NewLine : string.Empty);
            strArr[2] = (AllData.getCounts.AllCashOldVisit > 0 ? " و اجمالي المديونيات  " + AllData.getCounts.AllCashOldVisit.ToString() + Environment.NewLine : string.Empty);
            strArr[3] = (AllData.getCounts.AllPaiedOther > 0 ? " و اجمالي المصروفات  " + AllData.getCounts.AllPaiedOther.ToString() + Environment.NewLine : string.Empty);
            strArr[4] = (AllData.getCounts.AllPaiedVisit > 0 ? " و اجمالي الاستردادات  " + AllData.getCounts.AllPaiedVisit.ToString() + " " : string.Empty);
            string result1 = string.Concat(strArr);
            // When every total is zero or less, all five parts are empty and the result is an
            // empty string.
            return  (result1.Length > 5 ? result1 : string.Empty);
        }

        // Branches
        public static List<KeyValuePair<string, object>> GetAllDataForBranch(int branchid)
        {
            // Fetches the statistics of every branch for today and then filters by branchid in the
            // helpers below.
            var AllData = new DBAccess(_LabId).GetAllStatistics(0);
            List<KeyValuePair<string, object>> ReturnedList = new List<KeyValuePair<string, object>>();

            string strMessage = "";
            strMessage = strMessage + " ---- " + GetBranchName(branchid) + " ---- " + Environment.NewLine;
            // The count and payment helpers return null when the branch has no matching row, and
            // string concatenation turns that null into nothing, so only the line breaks remain.
            strMessage = strMessage + GetAllCountForBranch(branchid, AllData) + Environment.NewLine + GetAllData(branchid, AllData) + GetPymentsForBranch(branchid, AllData) + Environment.NewLine + GetAllProfitForBranch(branchid, AllData) + Environment.NewLine;
            strMessage = strMessage + "------------" + Environment.NewLine;


            ReturnedList.Add(new KeyValuePair<string, object>("Text", strMessage));
            return ReturnedList;

        }

        public static string GetAllData(int branchid, DashboardAndStaticsticsVM AllData)
        {
            // One entry per branch row, ordered by DOCTYPE. The line break is added only when
            // Total is above zero, so a zero or null total runs into the next entry's text.
            return (string.Concat(AllData.data.Where(x => x.PID == branchid).OrderBy(x => x.DOCTYPE).Select(x => x.mytypename + " " + x.Total + (x.Total > 0 ? Environment.NewLine : string.Empty)).ToList()));

        }
        public static string GetPymentsForBranch(int branchid, DashboardAndStaticsticsVM AllData)
        {
            // Only the first payment row of the branch is shown; with none, the result is null.
            return (AllData.payments.Where(x => x.PID == branchid).Select(x => x.mytypename + " " + x.Total.ToString())).FirstOrDefault();

        }

        public static string GetAllCountForBranch(int branchid, DashboardAndStaticsticsVM AllData)
        {
            // Takes the first count row whose lowercase pid matches; with none, the result is
            // null.
            return (AllData.dataNumbers.Where(x => x.pid == branchid).Select(x => "عدد الزيارات " + x.Count.ToString())).FirstOrDefault();

        }
        public static string GetAllProfitForBranch(int branchid, DashboardAndStaticsticsVM AllData)
        {
            try
            {
                // Each value is the Total of the first matching row, and it is null when no row
                // matches, which the ?? below counts as zero.
                var spends = (AllData.payments.Where(x => x.PID == branchid).Select(x => x.Total)).FirstOrDefault();
                var money = (AllData.data.Where(x => x.PID == branchid && x.DOCTYPE == 3).Select(x => x.Total)).FirstOrDefault();
                var payment_ch = (AllData.data.Where(x => x.PID == branchid && x.DOCTYPE == 1).Select(x => x.Total)).FirstOrDefault();
                var payment_vo = (AllData.data.Where(x => x.PID == branchid && x.DOCTYPE == 2).Select(x => x.Total)).FirstOrDefault();

                // Net equals DOCTYPE 1 plus DOCTYPE 2, minus payments and DOCTYPE 3: for 500 and
                // 200 against 150 and 50, the net is 500.
                var alldata = (payment_ch ?? 0) + (payment_vo ?? 0);
                var allsped = (spends ?? 0) + (money ?? 0);
                var result = alldata - allsped;
                // A net of zero or below is shown as nothing at all, not as a number.
                string str = result > 0 ? "الصـافي " + result.ToString() : string.Empty;
                return str;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Returns the exception text as the line itself, so it appears inside the summary
                // message.
                return "error" + ex.ToString();
            }
        }

        /// <summary>
        /// Ids 1 to 5 match the loop in HandleMessage; these names are used only as headers and are
        /// not compared against the button labels.
        /// </summary>
        public static string GetBranchName(int BranchID)
        {
            string BranchName;
            switch (BranchID)
            {
                case 1:
                    BranchName = "الفرع الرئيسي";
                    break;
                case 2:
                    BranchName = "فرع الراهبين";
                    break;
                case 3:
                    BranchName = "فرع المنزلية";
                    break;
                case 4:
                    BranchName = "فرع سمنود";
                    break;
                case 5:
                    BranchName = "فرع طلعت حرب";
                    break;
                // Any other id gives an empty name, leaving only the dashes in the header.
                default:
                    BranchName = "";
                    break;
            }
            return BranchName;
        }

        #endregion
    }
}
