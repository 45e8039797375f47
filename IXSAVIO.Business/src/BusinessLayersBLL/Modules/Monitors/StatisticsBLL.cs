/*
 * Builds dashboard statistics from stored-query results on the database context. The two
 * compare-chart methods pivot raw label/type/total rows into chart labels and one dataset per
 * type, with one total per label. The dashboard methods merge three queries into one entry per
 * branch: amount cards, count cards, expense cards and a computed net card, sorted by branch order
 * and then by card order. Private switch tables turn each type code into a caption, an icon class,
 * a background class and a sort position. The remaining public methods return query results
 * unchanged.
 */
using IXSAVIO.Logger;
using IXSAVIO.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using System.Data;
using System.Linq;
namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    
    public class StatisticsBLL : IStatisticsBLL
    {
        private readonly MELMEBEXContext DB;
        public StatisticsBLL(MELMEBEXContext db)
        {
            DB = db;
        }

        /// <summary>
        /// Both compare methods share HandleChartResponse, so each stored query must return rows of
        /// the same shape, AK_CompareStatisticsCharts_Result.
        /// </summary>
        public async Task<CompareStatisticsChartsResponse> GetAllCompareStatisticsdData(List<AK_CompareStatisticsCharts_ParamsDetails> data)
        {
            var CompareDashboardResult = await DB.AK_CompareDashboardCharts(data);
            return HandleChartResponse(CompareDashboardResult);
        }
        public async Task<CompareStatisticsChartsResponse> GetAllCompareStatisticsByBranchCharts(List<AK_CompareStatisticsByBranchCharts_ParamsDetails> data)
        {
            var CompareDashboardResult = await DB.AK_CompareDashboardByBranchCharts(data);
            return HandleChartResponse(CompareDashboardResult);
        }
        /// <summary>
        /// Example: rows (Jan,1,10), (Jan,2,5), (Feb,1,7) give Labels [Jan, Feb] and two datasets;
        /// type 1 gets totals [10, 7] and type 2 gets 5 for Jan plus the absent value for Feb.
        /// </summary>
        private CompareStatisticsChartsResponse HandleChartResponse(List<AK_CompareStatisticsCharts_Result> CompareDashboardResult)
        {
            // GroupBy keeps keys in first-appearance order, so labels follow the order the rows
            // arrive in, not a sorted order.
            var groupedByNameDashboardResult = CompareDashboardResult.GroupBy(x => x.TextLabel);

            var response = new CompareStatisticsChartsResponse();

            foreach (var Label in groupedByNameDashboardResult)
            {
                response.Labels.Add(Label.Key); // add Label
                // Types are grouped per label only to find the distinct type codes; the totals are
                // filled in afterwards.
                var groupedByDocTypeDashboardResult = Label.GroupBy(c => c.TypeCode);
                foreach (var d in groupedByDocTypeDashboardResult)
                {
                    var ds = new ChartDataSet();
                    ds.DocTypeName = GetTypeName(d.Key);
                    ds.DocTypeNumber = d.Key;
                    // A type seen under several labels still gets exactly one dataset, created at
                    // its first appearance; codes unknown to GetTypeName get an empty name.
                    if (response.DataSets.Any(x => x.DocTypeNumber == ds.DocTypeNumber) == false)
                    {
                        response.DataSets.Add(ds);
                    }
                }

            }

            // Each dataset's totals follow the Labels order, one per label; a label where the type
            // is absent gets null.
            foreach (var ds in response.DataSets)
            {
                // When two rows share both label and type, only the first row's total is used;
                // they are not summed.
                ds.Total = response.Labels.Select(l => CompareDashboardResult.Where(x => x.TextLabel == l && x.TypeCode == ds.DocTypeNumber).Select(x => x.Total).FirstOrDefault()).ToList();
            }
            return response;
        }

        /// <summary>
        /// Every query runs with the same date range and is materialized with ToList before the
        /// branch merge.
        /// </summary>
        public StaticsticsVM GetAllData(DateTime DateFrom, DateTime DateTo)
        {
            IXSAVIOLogger.LogError($"Start Get All Date Between Dates {DateFrom} and {DateTo} ");
            StaticsticsVM model = new StaticsticsVM();
            var payments = DB.KO_Dashboard_Payemnts(DateFrom, DateTo).ToList();
            // The format has no explicit provider, so the AM/PM designator comes from the current
            // culture.
            model.DateFrom = string.Format("{0:MM/dd/yy h:mm tt}", DateFrom);
            model.DateTo = string.Format("{0:MM/dd/yy h:mm tt}", DateTo);

            model.Doctors = DB.KO_Top100Doctor(DateFrom, DateTo).ToList();
            model.Deels = DB.KO_Top100Deel(DateFrom, DateTo).ToList();
            model.Customers = DB.KO_Top100Customer(DateFrom, DateTo).ToList();
            model.Tests = DB.KO_Top100Test(DateFrom, DateTo).ToList();

            List<KO_Dashboard_Number_Statistics_Result> datanumbers = DB.KO_Dashboard_Number_Statistics(DateFrom, DateTo).ToList();
            List<KO_Dashboard_Result> data = DB.KO_Dashboard(DateFrom, DateTo).ToList();

            // Payments go only into the branch cards; the top-100 lists are returned as they come
            // from the queries.
            model.DashboardNumbers = GetDashboardNumbers(datanumbers, data, payments);
            return model;
        }
        /// <summary>
        /// The whole dashboard is built for every branch and then filtered, so this costs as much
        /// as the full view. Since GetDashboardNumbers keeps one entry per branch, the result holds
        /// zero or one element.
        /// </summary>
        public List<DashboardNumbers> GetAllDataByBranch(GetStatisticsByBranchRequest model)
        {
            var payments = DB.KO_Dashboard_Payemnts(model.DateFrom, model.DateTo).ToList();


            List<KO_Dashboard_Number_Statistics_Result> datanumbers = DB.KO_Dashboard_Number_Statistics(model.DateFrom, model.DateTo).ToList();
            List<KO_Dashboard_Result> data = DB.KO_Dashboard(model.DateFrom, model.DateTo).ToList();

            var allBranches = GetDashboardNumbers(datanumbers, data, payments);
            return allBranches.Where(x => x.BranchId == (int)model.Branch).ToList();
        }
        /// <summary>
        /// Captions for card and dataset type codes; any code not listed returns an empty string.
        /// </summary>
        private string GetTypeName(int? DocType)
        {
            switch (DocType)
            {
                //DashBoard Doctype
                case 1:
                    return "إجمالي الزيارات";
                case 2:
                    return "إجمالي المديونيات";
                case 3:
                    return "إجمالي الاستردادات";
                case 8:
                    return "إجمالي المصروفات";
                case 19:
                    return "إجمالي التحصيل";
                case 99:
                    return "إجمالي المتبقي";
                //DashBoard Statisitics
                case 100:
                    return "عدد الزيارات";
                case 101:
                    return "عدد النتائج المطبوعة";
                case 102:
                    return "عدد النتائج في المراجعة";
                case 103:
                    return "عدد النتائج المتسلمة";
                case 104:
                    return "عدد واتساب";
                case 105:
                    return "عدد تمت مراجعتها";
                //Caculated
                case 106:
                    return "الصافي";
                case 107:
                    return "إجمالي الدخل";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Bootstrap Icons class names per type code; an empty string means no icon.
        /// </summary>
        private string GetIcon(int? DocType)
        {
            switch (DocType)
            {
                //DashBoard Doctype
                case 1:
                    return "bi bi-patch-plus";
                case 2:
                    return "bi bi-patch-plus";
                case 3:
                    return "bi bi-patch-minus";
                case 8:
                    return "bi bi-patch-minus";
                case 99:
                    return "";
                //DashBoard Statisitics
                case 100:
                    return "";
                case 101:
                    return "";
                case 102:
                    return "";
                case 103:
                    return "";
                case 104:
                    return "";
                case 105:
                    return "";
                //Caculated
                case 106:
                    return "bi bi-currency-dollar";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Contextual class suffixes per type code; unlisted codes get an empty string.
        /// </summary>
        private string GetBacgroundClass(int? DocType)
        {
            switch (DocType)
            {
                //DashBoard Doctype
                case 1:
                    return "success ";
                case 2:
                    return "primary";
                case 3:
                    return "warning";
                case 8:
                    return "";
                case 99:
                    return "";
                //DashBoard Statisitics
                case 100:
                    return "";
                case 101:
                    return "";
                case 102:
                    return "";
                case 103:
                    return "";
                case 104:
                    return "";
                case 105:
                    return "";
                //Caculated
                case 106:
                    return "success";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Sort key for cards within a branch. The net code 106 sorts at 5, between expenses (4)
        /// and the remaining amount (6). Codes not listed, such as 19, return 0 and so sort before
        /// every listed code.
        /// </summary>
        private int GetOrder(int? DocType)
        {
            switch (DocType)
            {
                //DashBoard Doctype
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 8:
                    return 4;
                case 99:
                    return 6;
                //DashBoard Statisitics
                case 100:
                    return 7;
                case 101:
                    return 8;
                case 102:
                    return 9;
                case 103:
                    return 10;
                case 104:
                    return 11;
                case 105:
                    return 12;
                //Caculated
                case 106:
                    return 5;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Swaps the positions of branches 2 and 3; every other branch sorts by its id. BranchId
        /// must not be null, because casting a null int? throws InvalidOperationException.
        /// </summary>
        private int GetBranchOrder(int? BranchId)
        {
            switch (BranchId)
            {
                case 2:
                    return 3;
                case 3:
                    return 2;
                default:
                    return (int)BranchId;
            }
        }

        /// <summary>
        /// Builds one entry per branch from the dashboard rows, then adds count cards, expense
        /// cards and a computed net card. A branch seen first in datanumbers or payments gets its
        /// entry there.
        /// </summary>
        private List<DashboardNumbers> GetDashboardNumbers(List<KO_Dashboard_Number_Statistics_Result> datanumbers, List<KO_Dashboard_Result> data, List<KO_Dashboard_Payemnts_Result> payments)
        {
            var paramenters = new List<DashboardNumbers>();
            // Branches are loaded once and looked up in memory for names.
            var branches = DB.Pranches.ToList();
            data.ForEach(x =>
            {
                var res = new DashboardNumbers();
                res.BranchId = x.PID;
                // Every PID in data must exist in Pranches; otherwise FirstOrDefault yields null
                // and reading PNAME throws.
                res.BranchName = branches.FirstOrDefault(b => b.PID == x.PID).PNAME;
                res.Order = GetBranchOrder(x.PID);
                var details = new DashboardNumbersDetails
                {
                    Text = x.mytypename,
                    Total = x.Total,
                    Type = x.DOCTYPE,
                    Order = GetOrder(x.DOCTYPE),
                    Icon = GetIcon(x.DOCTYPE),
                    BackgroundClass = GetBacgroundClass(x.DOCTYPE),
                };
                // Totals of zero or below are dropped, so a branch can keep an entry whose only
                // card is the net card added later.
                if (details.Total > 0) res.Details.Add(details);

                // For a branch that already has an entry, the new card is appended to that entry
                // and the freshly built res is discarded, so each branch keeps a single entry.
                if (paramenters != null && paramenters.Any(ch => ch.BranchId == res.BranchId))
                {
                    var existing = paramenters.FirstOrDefault(dd => dd.BranchId == res.BranchId);
                    existing.Details?.AddRange(res.Details);
                }
                else paramenters.Add(res);


            });
            // The entry of a branch, added with its name and order when no data row made one.
            DashboardNumbers BranchEntry(int? pid)
            {
                // Example: data rows only for branches 1 and 2, and a count row for branch 5;
                // branch 5 gets a new entry here with its name looked up null-safely and order 5.
                var entry = paramenters.FirstOrDefault(x => x.BranchId == pid);
                if (entry == null) paramenters.Add(entry = new DashboardNumbers { BranchId = pid, BranchName = branches.FirstOrDefault(b => b.PID == pid)?.PNAME, Order = GetBranchOrder(pid) });
                return entry;
            }
            // Each positive counter becomes one dark card whose Type matches a code in the
            // GetOrder table.
            datanumbers.ToList().ForEach(dn =>
            {
                // A branch with no data rows gets its entry here.
                var details = BranchEntry(dn.pid).Details;

                if (dn.Count > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد الزيارات",
                    Total = dn.Count,
                    Type = 100,
                    Order = GetOrder(100),
                    BackgroundClass = "dark",
                    Icon = "bi bi-bricks"
                });
                if (dn.whatsapp > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد واتساب",
                    Total = dn.whatsapp,
                    Type = 104,
                    Order = GetOrder(104),
                    BackgroundClass = "dark",
                    Icon = "fab fa-lg fa-whatsapp"
                });
                if (dn.Deliverd > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد النتائج المتسلمة",
                    Total = dn.Deliverd,
                    Type = 103,
                    Order = GetOrder(103),
                    BackgroundClass = "dark",
                    Icon = "bi bi-check-circle",
                });
                // The comparison is made after the integer cast, so any fraction is dropped first
                // and a remainder between 0 and 1 produces no card.
                if ((int)dn.Laters > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "إجمالي المتبقي",
                    Total = (int)dn.Laters,
                    Type = 99,
                    Order = GetOrder(99),
                    BackgroundClass = "dark",
                    Icon = "bi bi-cash-stack"
                });
                if (dn.Reviewed > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد تمت مراجعتها",
                    Total = dn.Reviewed,
                    Type = 105,
                    Order = GetOrder(105),
                    BackgroundClass = "dark",
                    Icon = "bi bi-journal-text"
                });
                if (dn.Revision > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد النتائج في المراجعة",
                    Total = dn.Revision,
                    Type = 102,
                    Order = GetOrder(102),
                    BackgroundClass = "dark",
                    Icon = "bi bi-bootstrap-reboot"
                });
                if (dn.Printed > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "عدد النتائج المطبوعة",
                    Total = dn.Printed,
                    Type = 101,
                    Order = GetOrder(101),
                    BackgroundClass = "dark",
                    Icon = "bi bi-printer",
                });
            });
            // Each payment row with a positive total becomes a type-8 expense card, styled
            // "danger" rather than the table's class for 8.
            payments.ForEach(p =>
            {
                // As in the counts loop, a branch absent from data gets its entry here.
                var details = BranchEntry(p.PID).Details;
                if (p.Total > 0) details.Add(new DashboardNumbersDetails
                {
                    Text = "إجمالي المصروفات",
                    Total = (int)p.Total,
                    Type = 8,
                    Order = GetOrder(8),
                    BackgroundClass = "danger",
                    Icon = GetIcon(8),
                });


            });
            // Net per branch is the sum of types 1, 2 and 19 minus types 3 and 8. Example: 500 +
            // 200 - 50 - 100 = 550. Cards dropped for non-positive totals add nothing.
            paramenters.ForEach(x =>
            {
                int safiForBranch = 0;
                x.Details.ForEach(d =>
                {
                    if (d.Type == 1) safiForBranch += (int)d.Total;
                    if (d.Type == 2) safiForBranch += (int)d.Total;
                    if (d.Type == 3) safiForBranch -= (int)d.Total;
                    if (d.Type == 8) safiForBranch -= (int)d.Total;
                    if (d.Type == 19) safiForBranch += (int)d.Total;

                });
                // Added with no positive-value check, so every entry gets exactly one net card
                // even when the net is zero or negative. Its Type is its own value, but order,
                // icon and class come from code 106, so it sorts at 5.
                x.Details.Add(new DashboardNumbersDetails
                {
                    Text = "الصافي",
                    Total = safiForBranch,
                    Type = 12222206,
                    Order = GetOrder(106),
                    Icon = GetIcon(106),
                    BackgroundClass = GetBacgroundClass(106)
                });
            });
            // OrderBy is stable, so branches with equal order, and cards with equal order below,
            // keep their insertion order.
            paramenters = paramenters.OrderBy(x => x.Order).ToList();
            paramenters.ForEach(dd =>
            {
                dd.Details = dd.Details.OrderBy(c => c.Order).ToList();
            });
            return paramenters;
        }
        /// <summary>
        /// Returns the materialized rows typed as object.
        /// </summary>
        public object LoadTestChart(DateTime dateFrom, DateTime dateTo, int testCode)
        {
            return DB.KO_ChartGetTestCount(dateFrom, dateTo, testCode).ToList();
        }

        public List<KO_ChartGetVisitCount_Result> LoadVisitChart(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return DB.KO_ChartGetVisitCount(dateFrom, dateTo, branchID).ToList();
        }
        /// <summary>
        /// Returns the first counter row, or null when the query returns none.
        /// </summary>
        public KO_DashboardCounters_Result getStatisticsCounters()
        {
            return DB.KO_DashboardCounters().FirstOrDefault();
        }
        public List<KO_PaymentsDetail_Result> GetPaymentsDetails(DateTime dateFrom, DateTime dateTo, int branchID)
        {
            return DB.KO_PaymentsDetail(dateFrom, dateTo, branchID).ToList();
        }
        /// <summary>
        /// Looks up the card whose OrderBy equals index and returns its total as text, or "0" when
        /// none matches. Example: cards [{OrderBy 2, Total 15}] give "15" for index 2 and "0" for
        /// index 3.
        /// </summary>
        public string PrintValue(DashBoardCards cards, int index)
        {
            return cards.Card.FirstOrDefault(x => x.OrderBy == index) != null ? cards.Card.FirstOrDefault(x => x.OrderBy == index).Total.ToString() : "0";
        }
    }
    /// <summary>
    /// Card holder read by PrintValue; BranchID is not read anywhere here.
    /// </summary>
    public class DashBoardCards
    {
        public int BranchID { get; set; }
        public List<DashboardCard> Card { get; set; }
    }
    /// <summary>
    /// OrderBy is the key PrintValue matches against its index argument.
    /// </summary>
    public class DashboardCard
    {
        public int OrderBy { get; set; }
        public int Total { get; set; }
    }
}
