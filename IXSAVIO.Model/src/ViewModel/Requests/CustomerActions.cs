/*
 * Request and response shapes for customer actions: create, delete, search, age calculation,
 * cash-later lookup, and single-field updates keyed by CustomerCode. Most update types mark every
 * member required, so an object initializer must supply each one. Optional value members fall back
 * to the language defaults when a caller leaves them out.
 */
using System;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class CustomerHasCashLaterResponse
    {
        public bool HasCashLater { get; set; }
        public double CashLaterValue { get; set; }

    }
    /// <summary>
    /// A record with an init-only member. CustomerCode is fixed after construction, and two
    /// requests with the same code compare equal.
    /// </summary>
    public record CustomerHasCashLaterRequest
    {
        public required string CustomerCode { get; init; }
    }

    public class SwitchAdditionalCustomerDataWithOriginalDataResponse
    {
        public string OriginalValue { get; set; }
    }

    public class UpdateAdditonalCustomerDataRequest
    {
        public required int CustomerAdditionalDataID { get; set; }
        public required string DataValue { get; set; }
    }

    public class RemoveAdditonalCustomerDataRequest
    {
        public required int CustomerAdditionalDataID { get; set; }
    }

    public class UpdateCustomerSendTelephoneToAddressParameters
    {
        public required string CustomerCode { get; set; }
        /// <summary>
        /// The telephone kind comes from the logger project's SendTelephone type, so this request
        /// depends on that assembly.
        /// </summary>
        public required IXSAVIO.Logger.Model.SendTelephone TelephoneType { get; set; }
        public required string NewTelephone { get; set; }
    }


    /// <summary>
    /// None of these members is required. Ids, gender and age unit left unset arrive as 0, and
    /// CustomerBirthDate arrives as DateTime.MinValue, so the receiver cannot tell an omitted value
    /// from a real zero.
    /// </summary>
    public class CreateCustomerParameters
    {
        public int RegisterFromBranchId { get; set; }
        public int TitleId { get; set; }
        public string? CustomerFirstName { get; set; }
        public string? CustomerSecondName { get; set; }
        public string? CustomerLastName { get; set; }
        public string? CustomerFileCode { get; set; }

        public int CustomerGender { get; set; }
        public int CustomerAgeUnit { get; set; }

        public DateTime CustomerBirthDate { get; set; }
        public string? CustomerAddress { get; set; }
        public string? CustomerTelephone { get; set; }
        public string? CustomerMobilePhone { get; set; }
        public string? CustomerWhatsappNumber { get; set; }

        public int CustomerMembershipId { get; set; }
        public string? CustomerEmail { get; set; }

    }

    public class UpdateCustomerFileCodeParameters
    {
        public required string CustomerCode { get; set; }
        public required string FileCode { get; set; }
    }
    public class UpdateCustomerMobileNumberParameters
    {
        public required string CustomerCode { get; set; }
        public required string MobileNumber { get; set; }
    }
    public class UpdateCustomerWhatsappNumberParameters
    {
        public required string CustomerCode { get; set; }
        public required string WhatsappNumber { get; set; }
    }
    public class CalcCustomerResponse
    {
        public int CashersCount { get; set; }
        public int ReqCount { get; set; }
        public int TestsCount { get; set; }
    }

    public class UpdateCustomerTelephoneParameters
    {
        public required string CustomerCode { get; set; }
        public required string TelephoneNumber { get; set; }

    }

    public class UpdateCustomerBirthDateRequest
    {
        public required string CustomerCode { get; set; }
        public required DateTime BirthDate { get; set; }
    }

    public class DeleteCustomerRequest
    {
        public required string CustomerCode { get; set; }
        /// <summary>
        /// All three delete flags default to false. A request that sets none of them names nothing
        /// to delete.
        /// </summary>
        public bool DeleteAllCashers { get; set; }
        public bool DeleteAllVisits { get; set; }
        public bool DeleteCustomerInfo { get; set; }
    }

    public class CustomerSearchRequest
    {
        public required string CustomerSearchText { get; set; }
        public bool IsAdvancedSearch { get; set; }
    }

    /// <summary>
    /// Response carrying the birth date derived from an age and a unit type sent in
    /// CalculateCustomerAgeByAgeAndTypeRequest. The derivation itself is not in this type.
    /// </summary>
    public class CalculateCustomerAgeByAgeAndTypeResponse
    {
        public required DateTime BirthDate { get; set; }

    }

    public class CreateCustomerResponse
    {
        /// <summary>
        /// IsSuccess starts as true, so any failure path must set it to false explicitly. Otherwise
        /// a default response reads as success.
        /// </summary>
        public bool IsSuccess { get; set; } = true;
        public string CustomerStr { get; set; }
        public bool IsExist { get; set; }
    }
    public class CalculateCustomerAgeByAgeAndTypeRequest
    {
        public required int Age { get; set; }
        /// <summary>
        /// Type is an int with no values defined here. It pairs with Age to say what unit the age
        /// is in.
        /// </summary>
        public required int Type { get; set; }
    }
    public class UpdateCustomerAddressParameters
    {
        public required string CustomerCode { get; set; }
        public required string CustomerAddress { get; set; }
    }
    public class UpdateCustomerNameParameters
    {
        public required string CustomerCode { get; set; }
        public required string CustomerFirstName { get; set; }
        public required string CustomerMiddleName { get; set; }
        public required string CustomerLastName { get; set; }
        /// <summary>
        /// The three name parts and the full CustomerName are each required and are set separately.
        /// Nothing here keeps the full name consistent with the parts.
        /// </summary>
        public required string CustomerName { get; set; }
    }
}
