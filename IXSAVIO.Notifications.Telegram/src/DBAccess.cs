/*
 * Reads one lab's database for dashboard, payment and cash-drawer statistics covering a single
 * calendar day, and maps a Telegram object string to its configuration row. Every method opens its
 * own context from the connection string set by the base constructor and disposes it on return.
 * AccessByTelegram reports its outcome through Param3 rather than through exceptions.
 */
using IXSAVIO.Model.ViewModel;
using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Notifications.Telegram
{
    public class DBAccess : IXSAVIOBaseBLL
    {
        public DBAccess(string LabID) : base(LabID)
        {

        }

        public DashboardAndStaticsticsVM GetAllStatistics(int day=0)
        {
            using MELMEBEXContext DB = new(conString);
            DashboardAndStaticsticsVM result = new();
            DateTime dateFroms;
            DateTime dateTos;
            int days = day * -1;
            // The day parameter counts backwards from today: day=0 gives today 00:00 to 23:59:00,
            // and day=2 gives the same window two days earlier.
            dateFroms = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(days);
            dateTos = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0).AddDays(days);
           
            result.data = DB.KO_Dashboard(dateFroms, dateTos).ToList();
            result.payments = DB.KO_Dashboard_Payemnts(dateFroms, dateTos).ToList();
            result.dataNumbers = DB.KO_Dashboard_Number_Statistics(dateFroms, dateTos).ToList();
            result.DateFrom = String.Format("{0:MM/dd/yy h:mm tt}", dateFroms);
            result.DateTo = String.Format("{0:MM/dd/yy h:mm tt}", dateTos);
            
            return result;
        }

        public async Task<CashersDataAndCountsVM> GetAllDrawersStatistics(int  DrawerId=0 )
        {
            using MELMEBEXContext DB = new(conString);
            CashersDataAndCountsVM obj= new CashersDataAndCountsVM();
            DateTime DateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            DateTime DateTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);
           
            obj. data = await DB.KO_GetDrawer(DrawerId, DateFrom, DateTo);
            List<KO_GetCashers_Result> DataCount = await DB.KO_GetCashers(DateFrom, DateTo, DrawerId);
            // Only the first count row is kept. An empty list makes this index throw.
            obj.getCounts = DataCount[0];
            return obj;
        }

        /// <summary>
        /// Has three outcomes. A row with a nonzero TUserID is returned as is. A row whose TUserID
        /// is null or 0 gives a blank TConfig with Param3 "0". An unknown string is inserted and
        /// yields Param3 "-1".
        /// </summary>
        public TConfig AccessByTelegram(string TelegramObject)
        {
            using MELMEBEXContext DB = new(conString);
            TConfig Object=DB.TConfigs.FirstOrDefault(x=>x.TConfigObj==TelegramObject);
            if (Object != null)
            {
                if(Object.TUserID!=null && Object.TUserID != 0) 
                return Object;
                else
                    return new TConfig() { Param3="0"};   
            }
            // Saving the new row means a repeat call with the same string finds it and returns "0"
            // until a user ID is filled in.
            DB.TConfigs.Add(new TConfig()
            {
                TConfigObj = TelegramObject,

            });
            DB.SaveChanges();
            return new TConfig()
            {
                Param3="-1"
            };
        }
    }
}
