/*
 * Customer search, card print queueing and customer record updates for one lab. Each method opens
 * its own context or SQL connection from the conString inherited from the base class, so no state
 * is shared between calls. Single-column edits all go through UpdateCustomer. It returns 1 when a
 * row changed and 0 when none did or anything threw. AddNewCardPrintQueue chains AddNewCardQueue
 * and UpdateCardByCustomerCode, in that order.
 */
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Data;
using System;
using IXSAVIO.Model.Model;
using System.Linq;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class CustomerBLL : IXSAVIOBaseBLL
    {
        /// <summary>
        /// The lab ID is handed to the base constructor; the conString used throughout this class
        /// is inherited from the base.
        /// </summary>
        public CustomerBLL(string LabID) : base(LabID) { }
        public List<KO_GetCustomerTop20ByName_Result> GetCustomerByName(string CustName, bool isAdvancedSearch, bool ByPhone)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The stored routine's task is waited on with Result because this method is
            // synchronous; the two flags select advanced matching and phone matching.
            return DB.KO_GetCustomerTop20ByName(CustName, isAdvancedSearch, ByPhone).Result;
        }
        public async Task<int> AddNewCardQueue(CardQueue model) 
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            DB.CardQueues.Add(model);
            return await DB.SaveChangesAsync();
        }
        /// <summary>
        /// Returns 0 when no customer has this code; otherwise the result depends only on the Card
        /// update.
        /// </summary>
        public async Task<int> AddNewCardPrintQueue(string CustomerID)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var Customer = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == CustomerID);

            var MemberShipName = "";
            if (Customer != null) { 

                // The membership is matched by comparing its Mebid, as text, with the customer's
                // CUSTNAT. A customer with no match still gets a card with an empty membership
                // name.
                var MemberShip = DB.memberships.FirstOrDefault(x => x.Mebid.ToString() == Customer.CUSTNAT);
                MemberShipName = MemberShip?.Mebname ?? "";

                var cardQueue = new CardQueue()
                {
                    cardName = Customer.CUSTNAME,
                    cardCode = Customer.CUSTCODE,
                    IsPrinted = false,
                    cardMembership = MemberShipName
                };
                // The queue row is saved through its own context before the Card column is
                // touched. A failed Card update therefore leaves the row queued, and this save's
                // count is ignored.
                await AddNewCardQueue(cardQueue);


                int UpdateCardResult = await UpdateCardByCustomerCode(Customer.CUSTCODE, 1);
                // The Card column is set to the text 1; only a changed row yields 1 here.
                return (UpdateCardResult > 0) ? 1 : 0;
            }
            else
                return 0;
        }
        public async Task<int> UpdateCustomerCustomerName(UpdateCustomerNameParameters model)
        {
            using (SqlConnection conn = new SqlConnection(conString))
            {
                try
                {
                    // All four name columns are written in one statement, and a null part is
                    // stored as NULL rather than skipped.
                    string SQLSTR = $"Update Customers " +
                    $"Set" +
                    $" CUSTFNAME = @CustomerFirstName ," +
                    $" CUSTSNAME = @CustomerMiddleName ," +
                    $" CUSTLNAME = @CustomerLastName ," +
                    $" CUSTNAME = @CustomerName " +
                    $"where CustCode = @CustomerCode";
                    if (conn.State != ConnectionState.Open) conn.Open();
                    using SqlCommand commend = new SqlCommand(SQLSTR, conn);
                    commend.Parameters.AddWithValue("@CustomerFirstName", (object)model.CustomerFirstName ?? DBNull.Value);
                    commend.Parameters.AddWithValue("@CustomerMiddleName", (object)model.CustomerMiddleName ?? DBNull.Value);
                    commend.Parameters.AddWithValue("@CustomerLastName", (object)model.CustomerLastName ?? DBNull.Value);
                    commend.Parameters.AddWithValue("@CustomerName", (object)model.CustomerName ?? DBNull.Value);
                    commend.Parameters.AddWithValue("@CustomerCode", (object)model.CustomerCode ?? DBNull.Value);
                    int rows = await commend.ExecuteNonQueryAsync();
                    conn.Close();
                    // A code that matches no row gives 0, and any exception, including a failed
                    // connection, also gives 0 through the catch.
                    return rows > 0 ? 1 : 0;
                }
                catch (Exception)
                {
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
        public async Task<int> UpdateCardByCustomerCode(string CustCode,int card)
        {
            return await UpdateCustomer(CustCode, "Card", card.ToString());
        }
        /// <summary>
        /// The key is placed into the SQL text directly, while the value and code go in as
        /// parameters. Key must therefore be one of the fixed column names the callers in this
        /// class pass.
        /// </summary>
        private async Task<int> UpdateCustomer(string CustomerCode, string key, string Value)
        {
            using (SqlConnection conn = new SqlConnection(conString))
            {
                try
                {
                    // With key CUSTMOB and value 0599, the statement sets CUSTMOB to 0599 on the
                    // row whose CustCode matches.
                    string SQLSTR = $"Update Customers Set {key} = @Value where CustCode = @CustomerCode";
                    if (conn.State != ConnectionState.Open) conn.Open();
                    using SqlCommand commend = new SqlCommand(SQLSTR, conn);
                    commend.Parameters.AddWithValue("@Value", (object)Value ?? DBNull.Value);
                    commend.Parameters.AddWithValue("@CustomerCode", (object)CustomerCode ?? DBNull.Value);
                    int rows = await commend.ExecuteNonQueryAsync();
                    conn.Close();
                    return rows > 0 ? 1 : 0;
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
        /// The stored routine turns an age and its unit type into a date, and only its first row is
        /// read.
        /// </summary>
        public CalculateCustomerAgeByAgeAndTypeResponse CalculateBirthDate(CalculateCustomerAgeByAgeAndTypeRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);

            return new CalculateCustomerAgeByAgeAndTypeResponse()
            {
                BirthDate = DB.KO_CalculateAgeFromAgeAndType(model.Age, model.Type).FirstOrDefault().Date
            };
        }

        public async Task<int> UpdateCustomerBirthDate(UpdateCustomerBirthDateRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The date is sent as text in the form yyyy-MM-dd, for example 2001-03-09, with no
            // time part.
            return await UpdateCustomer(model.CustomerCode, "CUSTBIRTH", model.BirthDate.ToString("yyyy-MM-dd"));
        }

        public async Task<int> UpdateCustomerTitle(UpdateCustomerTitleParameters model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The title id is stored as given, as text, in TITLEID.
            return await UpdateCustomer(model.CustomerCode, "TITLEID", model.TitleId);
        }
    }
}
