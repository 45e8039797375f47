/*
 * Declares the customer operations of the business layer, keyed by customer code or by request
 * models. The members cover field-by-field updates, search by name, card queueing, birth-date
 * calculation, points conversion, additional-data handling, creation, deletion, visit lists and
 * calculated customer data. Most members return a Task, but the name search and the birth-date
 * calculation are synchronous.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Customer
{
    /// <summary>
    /// Customer edits keyed by customer code. The update methods return 1 on success and 0 on
    /// failure in CustomerBLL. AddNewCardPrintQueue both queues a card and sets the customer's card
    /// flag.
    /// </summary>
    public interface ICustomerBLL
    {
        Task<int> UpdateCustomerCustomerName(UpdateCustomerNameParameters model);
        Task<int> UpdateCustomerRelationShip(UpdateCustomerRelationshipParameters model);
        Task<int> UpdateCustomerFileCode(UpdateCustomerFileCodeParameters model);
        Task<int> UpdateCustomerMobileNumber(UpdateCustomerMobileNumberParameters model);
        Task<int> UpdateCustomerTelephoneNumber(UpdateCustomerTelephoneParameters model);
        /// <summary>
        /// Unlike the other update methods, this takes the customer code and the card value as
        /// plain arguments rather than a request model.
        /// </summary>
        Task<int> UpdateCardByCustomerCode(string CustCode,int card);
        Task<int> UpdateCustomerAddress(UpdateCustomerAddressParameters model);
        Task<int> UpdateCustomerBirthDate(UpdateCustomerBirthDateRequest model);
        Task<int> UpdateCustomerTitle(UpdateCustomerTitleParameters model);
        /// <summary>
        /// Runs synchronously, so callers get the list directly without awaiting. The two flags are
        /// passed alongside the name.
        /// </summary>
        List<KO_GetCustomerTop20ByName_Result> GetCustomerByName(string CustName, bool isAdvancedSearch, bool ByPhone);
        Task<int> AddNewCardQueue(CardQueue model);
        Task<int> AddNewCardPrintQueue(string CustomerID);
        /// <summary>
        /// Synchronous, and returns a response object rather than an int status.
        /// </summary>
        CalculateCustomerAgeByAgeAndTypeResponse CalculateBirthDate(CalculateCustomerAgeByAgeAndTypeRequest model);
        Task<int> MarkAsWhatsappCustomer(UpdateCustomerAsWhatsappCustomerParameters model);
        Task<int> UpdateCustomerGender(UpdateCustomerGenderParameters model);
        Task<int> UpdateCustomerWhatsappNumber(UpdateCustomerWhatsappNumberParameters model);
        Task<int> SendTelephoneToAddress(UpdateCustomerSendTelephoneToAddressParameters model);
        /// <summary>
        /// From here the results are bool values or response objects, not the int status that the
        /// update methods above return.
        /// </summary>
        Task<bool> ConvertCustomerRemainingPoints(ConvertCustomerRemainingPointsParameters model);
        Task<bool> AddAditionalCustomerData(AddAdditonalCustomerDataRequest model);
        Task<SwitchAdditionalCustomerDataWithOriginalDataResponse> SwitchAdditionalCustomerDataWithOriginalData(SwitchAdditionalCustomerDataWithOriginalDataRequest model);
        Task<bool> RemoveAditionalCustomerData(RemoveAdditonalCustomerDataRequest model);
        /// <summary>
        /// Creation takes the acting user's id separately from the request model, as deletion does
        /// below.
        /// </summary>
        Task<CreateCustomerResponse> CreateCustomer(CreateCustomerParameters model, int UserId);
        Task<List<KO_GetCustomerVisitsByCustCode>> GetCustomerVisits(string CustomerCode);
        Task<int> DeleteCustomer(DeleteCustomerRequest model, int UserId);
        /// <summary>
        /// Looks up by the customer code string alone and returns a calculated response object.
        /// </summary>
        Task<CalcCustomerResponse> CalcCustomerData(string CustomerCode);
    }
}
