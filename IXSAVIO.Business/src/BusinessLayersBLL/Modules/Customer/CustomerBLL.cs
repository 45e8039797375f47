/*
 * Customer records are read and changed through one Entity Framework context in two ways: tracked
 * entities saved with SaveChanges, and parameterized UPDATE statements run on a separate
 * SqlConnection opened from the context's connection string. Most single-field edits go through
 * UpdateCustomer, so they reach the database at once without touching the context's tracked
 * entities. AddNewCardPrintQueue links to the card queue table by inserting an unprinted queue row
 * and then setting the customer's Card column to 1. Phone and address values are exchanged with
 * additional-data rows through the paired GetCustomerValue and SetCustomerValue maps, which must
 * stay in step.
 */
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
    public class CustomerBLL : ICustomerBLL
    {
        /// <summary>
        /// Shared context; the raw SQL methods take its connection string but open and close their
        /// own connection.
        /// </summary>
        private readonly MELMEBEXContext DB;
        public CustomerBLL(MELMEBEXContext db)
        {
            DB = db;
        }
        /// <summary>
        /// Passes the name and both flags straight to KO_GetCustomerTop20ByName and waits
        /// synchronously on its Result.
        /// </summary>
        public List<KO_GetCustomerTop20ByName_Result> GetCustomerByName(string CustName, bool isAdvancedSearch, bool ByPhone)
        {
            return DB.KO_GetCustomerTop20ByName(CustName,isAdvancedSearch, ByPhone).Result;
        }
        /// <summary>
        /// The returned count covers every change pending on the shared context, not only this row.
        /// </summary>
        public async Task<int> AddNewCardQueue(CardQueue model)
        {
            DB.CardQueues.Add(model);
            return await DB.SaveChangesAsync();
        }

        public async Task<int> AddNewCardPrintQueue(string CustomerID)
        {
            // No customer with this code means nothing is queued and 0 is returned.
            var Customer =  DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == CustomerID);
            string MemberShipName = "";
            if(Customer != null)
            {
                // CUSTNAT holds the membership id as text, which is how CreateCustomer stores it,
                // so Mebid is compared through ToString; no match leaves the card membership
                // empty.
                Membership MemberShip = DB.memberships.FirstOrDefault(x => x.Mebid.ToString() == Customer.CUSTNAT);
                MemberShipName = MemberShip?.Mebname ?? "";
                CardQueue cardQueue = new CardQueue()
                {
                    cardName = Customer.CUSTNAME,
                    cardCode = Customer.CUSTCODE,
                    IsPrinted = false,
                    cardMembership = MemberShipName
                    
                };
                // The queue row is saved first and its count is ignored, so it stays saved even
                // when the Card update below returns 0.
                await AddNewCardQueue(cardQueue);
                // Card is set to 1 through the raw SQL path; the method's 1 or 0 comes only from
                // this update.
                var UpdateCardResult = await UpdateCardByCustomerCode(Customer.CUSTCODE,1);
                
                return UpdateCardResult > 0 ? 1 : 0;
            }
            return 0;
        }

        /// <summary>
        /// Writes all four name columns and the full name in one statement; a null part is stored
        /// as DBNull rather than skipped, so every listed column is overwritten.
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
                    int rows;
                    using (SqlCommand commend = new SqlCommand(SQLSTR, conn))
                    {
                        commend.Parameters.AddWithValue("@CustomerFirstName", (object)model.CustomerFirstName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerMiddleName", (object)model.CustomerMiddleName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerLastName", (object)model.CustomerLastName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerName", (object)model.CustomerName ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerCode", (object)model.CustomerCode ?? DBNull.Value);
                        rows = await commend.ExecuteNonQueryAsync();

                    }
                    conn.Close();
                    // Returns 0 when no row has the given code.
                    return rows > 0 ? 1 : 0;
                }
                catch (Exception)
                {
                    // Any exception is reported as 0, the same value as no matching row.
                    return 0;
                }
            }
        }
        /// <summary>
        /// The relationship id goes into CUSTNAT, the column that AddNewCardPrintQueue reads as the
        /// membership id.
        /// </summary>
        public async Task<int> UpdateCustomerRelationShip(UpdateCustomerRelationshipParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTNAT", model.RelationShipId);
        }
        /// <summary>
        /// The file code lives in the ename column, which CreateCustomer fills from
        /// CustomerFileCode.
        /// </summary>
        public async Task<int> UpdateCustomerFileCode(UpdateCustomerFileCodeParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "ename", model.FileCode);
        }
        /// <summary>
        /// CUSTMOB here and CUSTTEL below are the same columns that GetCustomerValue and
        /// SetCustomerValue use for Mobile and Telephone.
        /// </summary>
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
            // UpdateCustomer binds every value as a string, so the card flag goes in as text; for
            // example, 1 is sent as "1".
            return await UpdateCustomer(CustCode, "Card", card.ToString());
        }

        /// <summary>
        /// Single-column update helper. The column name is placed into the SQL text directly, while
        /// the value and the code go in as parameters, so key must be one of the column names these
        /// callers pass in. It returns 1 when a row changed and 0 when none did or an exception is
        /// thrown.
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
                    int rows;
                    using (SqlCommand commend = new SqlCommand(SQLSTR, conn))
                    {
                        // A null value is sent as DBNull and clears the column instead of failing
                        // the call.
                        commend.Parameters.AddWithValue("@Value", (object)Value ?? DBNull.Value);
                        commend.Parameters.AddWithValue("@CustomerCode", (object)CustomerCode ?? DBNull.Value);
                        rows = await commend.ExecuteNonQueryAsync();

                    }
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
            // CUSTADD is also the column that SendTelephoneToAddress appends to and that the
            // data-type maps fall back to.
            return await UpdateCustomer(model.CustomerCode, "CUSTADD", model.CustomerAddress);
        }
        public CalculateCustomerAgeByAgeAndTypeResponse CalculateBirthDate(CalculateCustomerAgeByAgeAndTypeRequest model)
        {
            // KO_CalculateAgeFromAgeAndType receives the age and its unit type; only the Date of
            // the first returned row is used.
            var rows = DB.KO_CalculateAgeFromAgeAndType(model.Age, model.Type);
            return  new CalculateCustomerAgeByAgeAndTypeResponse()
            {
                BirthDate = rows.FirstOrDefault().Date
            };
        }

        public async Task<int> UpdateCustomerBirthDate(UpdateCustomerBirthDateRequest model)
        {
            // The date is sent as text with a four-digit year, a two-digit month and a two-digit
            // day joined by dashes, and any time part is dropped.
            return await UpdateCustomer(model.CustomerCode, "CUSTBIRTH", model.BirthDate.ToString("yyyy-MM-dd"));
        }

        public async Task<int> UpdateCustomerTitle(UpdateCustomerTitleParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "TITLEID", model.TitleId);
        }

        public async Task<int> UpdateCustomerGender(UpdateCustomerGenderParameters model)
        {
            // CUSTSEX receives the enum's integer value as text, not its name.
            return await UpdateCustomer(model.CustomerCode, "CUSTSEX", ((int)model.Gender).ToString());
        }

        public async Task<int> MarkAsWhatsappCustomer(UpdateCustomerAsWhatsappCustomerParameters model)
        {
            // bool.ToString sends the text "True" or "False".
            return await UpdateCustomer(model.CustomerCode, "IsWhatsAppCustomer", model.isWhatsAppCustomer.ToString());
        }

        public async Task<int> UpdateCustomerWhatsappNumber(UpdateCustomerWhatsappNumberParameters model)
        {
            return await UpdateCustomer(model.CustomerCode, "CUSTWHATSAPP", model.WhatsappNumber);
        }

        /// <summary>
        /// Moves the customer's number of the given type to the end of the address and puts the new
        /// number in its place. Returns 0 when no customer has the code.
        /// </summary>
        public async Task<int> SendTelephoneToAddress(UpdateCustomerSendTelephoneToAddressParameters model)
        {
            var Customer = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == model.CustomerCode);
            if (Customer == null)
                return 0;
            // SendTelephone and CustomerAdditionalDataType share the numbers of Mobile, Whatsapp and Telephone.
            var TelephoneType = (CustomerAdditionalDataType)model.TelephoneType;
            // The old number is appended after a space, and a null address or number is
            // interpolated as empty text, so Trim removes the stray space. For example, address
            // "X" and old number "123" give "X 123".
            Customer.CUSTADD = $"{Customer.CUSTADD} {GetCustomerValue(Customer, TelephoneType)}".Trim();
            // The new number replaces the old one only after the old one has been copied into the
            // address; the reverse order would lose it.
            SetCustomerValue(Customer, TelephoneType, model.NewTelephone);
            // Any other changes pending on the shared context are written by this save as well.
            return await DB.SaveChangesAsync() > 0 ? 1 : 0;
        }

        /// <summary>
        /// The remaining points are the sum of the customer's CasherPoints; a conversion is saved as a
        /// negative row. Returns false when fewer points remain than asked.
        /// </summary>
        public async Task<bool> ConvertCustomerRemainingPoints(ConvertCustomerRemainingPointsParameters model)
        {
            var RemainingPoints = DB.CasherPoints.Where(x => x.CUSTCODE == model.CustomerCode).Sum(x => x.Points);
            // Equal amounts pass, so the balance may reach exactly zero.
            if (model.Points > RemainingPoints)
                return false;
            // For example, with 100 points remaining and 30 requested, a row of -30 is added and
            // the next sum gives 70.
            DB.CasherPoints.Add(new CasherPoint() { CUSTCODE = model.CustomerCode, Points = -model.Points });
            return await DB.SaveChangesAsync() > 0;
        }

        public async Task<bool> AddAditionalCustomerData(AddAdditonalCustomerDataRequest model)
        {
            // There is no check for an existing row of the same type, so a customer can hold
            // several values of one type.
            DB.CustomerAdditionalDatas.Add(new CustomerAdditionalData() { CUSTCODE = model.CustomerCode, DataType = model.DataType, DataValue = model.DataValue });
            return await DB.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// Swaps the customer's additional value with the customer's own value of the same type; the row
        /// then holds the original value, which is returned. Null when the customer has no such row.
        /// </summary>
        public async Task<SwitchAdditionalCustomerDataWithOriginalDataResponse> SwitchAdditionalCustomerDataWithOriginalData(SwitchAdditionalCustomerDataWithOriginalDataRequest model)
        {
            // The row must match the id, the customer and the type together; a mismatch in any of
            // them returns null.
            var Data = DB.CustomerAdditionalDatas.FirstOrDefault(x => x.CustomerAdditionalDataID == model.CustomerAdditionalDataID && x.CUSTCODE == model.CustomerCode && x.DataType == model.DataType);
            var Customer = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTCODE == model.CustomerCode);
            if (Data == null || Customer == null)
                return null;
            // The customer's value is read before it is overwritten, because the row takes this
            // value afterwards.
            var OriginalValue = GetCustomerValue(Customer, model.DataType);
            SetCustomerValue(Customer, model.DataType, Data.DataValue);
            Data.DataValue = OriginalValue;
            await DB.SaveChangesAsync();
            return new SwitchAdditionalCustomerDataWithOriginalDataResponse() { OriginalValue = OriginalValue };
        }

        public async Task<bool> RemoveAditionalCustomerData(RemoveAdditonalCustomerDataRequest model)
        {
            // Returns false when no row has this id; otherwise returns whether the save wrote
            // anything.
            var Data = DB.CustomerAdditionalDatas.FirstOrDefault(x => x.CustomerAdditionalDataID == model.CustomerAdditionalDataID);
            if (Data == null)
                return false;
            DB.CustomerAdditionalDatas.Remove(Data);
            return await DB.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// Maps a data type to the customer column it mirrors. Every type other than Mobile,
        /// Whatsapp or Telephone falls to the address, which matches SetCustomerValue's default.
        /// </summary>
        private static string GetCustomerValue(CUSTOMER Customer, CustomerAdditionalDataType DataType) => DataType switch
        {
            CustomerAdditionalDataType.Mobile => Customer.CUSTMOB,
            CustomerAdditionalDataType.Whatsapp => Customer.CUSTWHATSAPP,
            CustomerAdditionalDataType.Telephone => Customer.CUSTTEL,
            _ => Customer.CUSTADD
        };

        /// <summary>
        /// This is the write-side twin of GetCustomerValue; a new type must be added to both
        /// switches, or it reads and writes CUSTADD.
        /// </summary>
        private static void SetCustomerValue(CUSTOMER Customer, CustomerAdditionalDataType DataType, string Value)
        {
            switch (DataType)
            {
                case CustomerAdditionalDataType.Mobile: Customer.CUSTMOB = Value; break;
                case CustomerAdditionalDataType.Whatsapp: Customer.CUSTWHATSAPP = Value; break;
                case CustomerAdditionalDataType.Telephone: Customer.CUSTTEL = Value; break;
                default: Customer.CUSTADD = Value; break;
            }
        }

        /// <summary>
        /// A customer with the same full name and mobile number is not created again: IsExist is set and
        /// CustomerStr describes the one found. A new code is the branch, the year and the branch's next
        /// serial in that year.
        /// </summary>
        public async Task<CreateCustomerResponse> CreateCustomer(CreateCustomerParameters model, int UserId)
        {
            // Null or blank name parts are dropped before joining; for example, "A", "" and "C"
            // give "A C".
            var CustomerName = string.Join(" ", new[] { model.CustomerFirstName, model.CustomerSecondName, model.CustomerLastName }.Where(x => !string.IsNullOrWhiteSpace(x)));
            // Both the joined name and the mobile number must match exactly; the same name with
            // another mobile number counts as a new customer.
            var Exist = DB.CUSTOMERS.FirstOrDefault(c => c.CUSTNAME == CustomerName && c.CUSTMOB == model.CustomerMobilePhone);
            if (Exist != null)
            {
                return new CreateCustomerResponse()
                {
                    IsSuccess = false,
                    IsExist = true,
                    CustomerStr = (await DB.KO_GetCustomerDetailsByCustomerCode(Exist.CUSTCODE)).FirstOrDefault()?.Customer
                };
            }
            // One timestamp feeds the serial lookup, the year in the code, CYEAR and CREATED_AT,
            // so they all agree.
            var CreatedAt = DateTime.Now;
            // The serial is the num of the routine's first row for this branch and date. For
            // example, branch 3 with serial 15 gives a code of 3, a dash, the four-digit year, a
            // dash and 15.
            var Serial = DB.KO_GetCustSerialByDateAndPid(CreatedAt, model.RegisterFromBranchId).FirstOrDefault().num;
            // CUSTNAT receives the membership id as text, and AddNewCardPrintQueue later matches
            // that text against Mebid.
            CUSTOMER Customer = new CUSTOMER()
            {
                CUSTCODE = $"{model.RegisterFromBranchId}-{CreatedAt.Year}-{Serial}",
                PID = model.RegisterFromBranchId,
                CYEAR = CreatedAt.Year,
                SERIAL = Serial,
                TITLEID = model.TitleId,
                CUSTFNAME = model.CustomerFirstName,
                CUSTSNAME = model.CustomerSecondName,
                CUSTLNAME = model.CustomerLastName,
                CUSTNAME = CustomerName,
                ename = model.CustomerFileCode,
                CUSTSEX = model.CustomerGender,
                AGEUNIT = model.CustomerAgeUnit,
                CUSTBIRTH = model.CustomerBirthDate,
                CUSTADD = model.CustomerAddress,
                CUSTTEL = model.CustomerTelephone,
                CUSTMOB = model.CustomerMobilePhone,
                CUSTWHATSAPP = model.CustomerWhatsappNumber,
                CUSTNAT = model.CustomerMembershipId.ToString(),
                CUSTMAIL = model.CustomerEmail,
                CREATED_BY = UserId,
                CREATED_AT = CreatedAt
            };
            DB.CUSTOMERS.Add(Customer);
            await DB.SaveChangesAsync();
            // CustomerStr is read back through KO_GetCustomerDetailsByCustomerCode after the save,
            // and it is null if the routine returns no row.
            return new CreateCustomerResponse()
            {
                CustomerStr = (await DB.KO_GetCustomerDetailsByCustomerCode(Customer.CUSTCODE)).FirstOrDefault()?.Customer
            };
        }

        public async Task<List<KO_GetCustomerVisitsByCustCode>> GetCustomerVisits(string CustomerCode)
        {
            return await DB.KO_GetCustomerVisitsByCustCode(CustomerCode);
        }

        /// <summary>
        /// Deletes the parts the flags select (cashers, visits with their tests, the customer row) in one
        /// save and returns the number of rows deleted.
        /// </summary>
        public async Task<int> DeleteCustomer(DeleteCustomerRequest model, int UserId)
        {
            if (model.DeleteAllCashers)
                DB.CASHERS.RemoveRange(DB.CASHERS.Where(x => x.CUSTCODE == model.CustomerCode));
            if (model.DeleteAllVisits)
            {
                DB.REQDETs.RemoveRange(DB.REQDETs.Where(x => x.CUSTCODE == model.CustomerCode));
                DB.REQs.RemoveRange(DB.REQs.Where(x => x.CUSTCODE == model.CustomerCode));
            }
            if (model.DeleteCustomerInfo)
                DB.CUSTOMERS.RemoveRange(DB.CUSTOMERS.Where(x => x.CUSTCODE == model.CustomerCode));
            // The result is the total number of rows removed across the selected tables, and 0
            // when no flag is set. For example, 2 cashers, 1 visit with 3 tests and the customer
            // row give 7.
            return await DB.SaveChangesAsync();
        }

        /// <summary>
        /// Counts by CUSTCODE the same three sets that DeleteCustomer removes; the counts are
        /// awaited one after another because a single DbContext cannot run queries in parallel.
        /// </summary>
        public async Task<CalcCustomerResponse> CalcCustomerData(string CustomerCode)
        {
            return new CalcCustomerResponse()
            {
                CashersCount = await DB.CASHERS.CountAsync(x => x.CUSTCODE == CustomerCode),
                ReqCount = await DB.REQs.CountAsync(x => x.CUSTCODE == CustomerCode),
                TestsCount = await DB.REQDETs.CountAsync(x => x.CUSTCODE == CustomerCode)
            };
        }
    }
}
