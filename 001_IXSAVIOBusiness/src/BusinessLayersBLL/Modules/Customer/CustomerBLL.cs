using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Customer
{
    /// <summary>
    /// Customer record edits and card queueing, keyed by the customer code stored in CustCode.
    /// </summary>
    public class CustomerBLL : ICustomerBLL
    {
        private readonly MELMEBEXContext DB;
        public CustomerBLL(MELMEBEXContext db)
        {
            DB = db;
        }
        /// <summary>
        /// Search runs in a stored routine; the two flags select advanced matching and phone
        /// matching.
        /// </summary>
        public List<KO_GetCustomerTop20ByName_Result> GetCustomerByName(string CustName, bool isAdvancedSearch, bool ByPhone)
        {
            return DB.KO_GetCustomerTop20ByName(CustName,isAdvancedSearch, ByPhone).ToList();
        }
        public async Task<int> AddNewCardQueue(CardQueue model)
        {
            DB.CardQueues.Add(model);
            return await DB.SaveChangesAsync();
        }

        /// <summary>
        /// Queues a card for the customer with this code, then sets the customer's Card column to
        /// 1. Returns 1 only when both steps ran, and 0 when no customer has the code.
        /// </summary>
        public async Task<int> AddNewCardPrintQueue(string CustomerID)
        {
            var Customer =  DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == CustomerID);
            string MemberShipName = "";
            if(Customer != null)
            {
                // The membership is found by comparing its Mebid, as text, with the customer's
                // CUSTNAT value.
                Membership MemberShip = DB.memberships.FirstOrDefault(x => x.Mebid.ToString() == Customer.CUSTNAT);
                // A customer with no matching membership still gets a card, with an empty
                // membership name.
                MemberShipName = MemberShip?.Mebname ?? "";
                CardQueue cardQueue = new CardQueue()
                {
                    cardName = Customer.CUSTNAME,
                    cardCode = Customer.CUSTCODE,
                    IsPrinted = false,
                    cardMembership = MemberShipName
                    
                };
                // The queue row is saved before the Card column is updated, so a failed update
                // leaves the queue row in place.
                await AddNewCardQueue(cardQueue);
                var UpdateCardResult = await UpdateCardByCustomerCode(Customer.CUSTCODE,1);
                
                // UpdateCustomer returns 1 on success and 0 on any exception, so this maps success
                // to 1.
                return UpdateCardResult > 0 ? 1 : 0;
            }
            return 0;
        }

        /// <summary>
        /// Writes all four name columns in one statement; a null part is stored as database NULL
        /// rather than skipped.
        /// </summary>
        public async Task<int> UpdateCustomerCustomerName(UpdateCustomerNameParameters model)
        {
            using (SqlConnection conn = new SqlConnection(DB.Database.GetConnectionString()))
            {
                try
                {
                    var SQLSTR = $"Update Customers " +
                        $"Set" +
                        $" CUSTFNAME = @CustomerFirstName ," +
                        $" CUSTSNAME = @CustomerMiddleName ," +
                        $" CUSTLNAME = @CustomerLastName ," +
                        $" CUSTNAME = @CustomerName " +
                        $"where CustCode = @CustomerCode";

                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    using (SqlCommand commend = new SqlCommand(SQLSTR, conn))
                    {
                        commend.Parameters.AddWithValue("@CustomerFirstName", (object)model.CustomerFirstName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerMiddleName", (object)model.CustomerMiddleName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerLastName", (object)model.CustomerLastName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerName", (object)model.CustomerName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerCode", (object)model.CustomerCode ?? DBNull.Value);
                        var reader = await commend.ExecuteReaderAsync();

                    }
                    conn.Close();
                    // Returns 1 whenever no exception occurs, even when no row has the given code.
                    return 1;
                }
                catch (Exception)
                {
                    // Any failure, including a failed connection, comes back as 0 instead of an
                    // exception.
                    return 0;
                }
            }
        }
        public async Task<int> UpdateCustomerRelationShip(UpdateCustomerRelationshipParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTNAT", model.RelationShipId);
        }
        public async Task<int> UpdateCustomerFileCode(UpdateCustomerFileCodeParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "ename", model.FileCode);
        }
        public async Task<int> UpdateCustomerMobileNumber(UpdateCustomerMobileNumberParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTMOB", model.MobileNumber);
        }
        public async Task<int> UpdateCustomerTelephoneNumber(UpdateCustomerTelephoneParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTTEL", model.TelephoneNumber);
        }
        /// <summary>
        /// Stores the card number as text in the Card column; AddNewCardPrintQueue passes 1.
        /// </summary>
        public async Task<int> UpdateCardByCustomerCode(string CustCode,int card)
        {
            return await UpdateCustomer(CustCode, "Card", card.ToString());
        }

        /// <summary>
        /// Single-column update helper. The column name is placed into the SQL text directly, while
        /// the value and the code go in as parameters, so key must be one of the column names these
        /// callers pass in. It returns 1 unless an exception is thrown and 0 otherwise, whatever
        /// number of rows changed.
        /// </summary>
        private async Task<int> UpdateCustomer(string CustomerCode, string key,string Value)
        {
            using (SqlConnection conn = new SqlConnection(DB.Database.GetConnectionString()))
            {
                try
                {
                    var SQLSTR = $"Update Customers Set {key} = @Value where CustCode = @CustomerCode";

                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    using (SqlCommand commend = new SqlCommand(SQLSTR, conn))
                    {
                        commend.Parameters.AddWithValue("@Value", (object)Value ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerCode", (object)CustomerCode ?? DBNull.Value);
                        var reader = await commend.ExecuteReaderAsync();

                    }
                    conn.Close();
                    return 1;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }
        public async Task<int> UpdateCustomerAddress(UpdateCustomerAddressParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTADD", model.CustomerAddress);
        }
        /// <summary>
        /// The stored routine turns an age and its unit type into a date; only the first row is
        /// used.
        /// </summary>
        public CalculateCustomerAgeByAgeAndTypeResponse CalculateBirthDate(CalculateCustomerAgeByAgeAndTypeRequest model)
        {
            var date = DB.KO_CalculateAgeFromAgeAndType(model.Age, model.Type);
            return  new CalculateCustomerAgeByAgeAndTypeResponse()
            {
                BirthDate = Convert.ToDateTime(date.FirstOrDefault().Date)
            };
        }

        public async Task<int> UpdateCustomerBirthDate(UpdateCustomerBirthDateRequest model)
        {
            // The date is sent as text in the form yyyy-MM-dd, for example 2001-03-09, with no
            // time part.
            return await UpdateCustomer(model.CustomerCode, "CUSTBIRTH", model.BirthDate.ToString("yyyy-MM-dd"));
        }

        public async Task<int> UpdateCustomerTitle(UpdateCustomerTitleParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "TITLEID", model.TitleId);
        }
    }
}
