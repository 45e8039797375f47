/*
 * Request and response shapes passed to the business layer for visits, customers, home visits,
 * reports and cashers. Most requests derive from FixedDataInRequest, so each one carries the
 * acting user and the client's timestamp. Those two values can be reached under several property
 * names that all read and write the same storage. Date filters build on DateRange and each adds
 * one extra key. Responses build on ResultResponse, whose Result comes either from an explicit
 * ResultResponseEnum or from the wording of a text message. Subclasses add a visit ID, a day
 * serial or cash-later details.
 */
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class FixedDataInRequest
    {
        /// <summary>
        /// CurrentUserId and ClientDateTime are the only stored values. UserId, ClientDate and, in
        /// MarkWhatsAppParameters, WhatsAppBy are views over them. For example, setting
        /// CurrentUserId to 7 makes UserId read 7. If a payload sets both names, whichever
        /// assignment runs last wins.
        /// </summary>
        public int CurrentUserId { get; set; }
        /// <summary>
        /// ClientDateTime is a non-nullable DateTime, so a request that omits it carries
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ClientDateTime { get; set; }
        /// <summary>
        /// The same values under the names the business layer reads.
        /// </summary>
        public int UserId { get => CurrentUserId; set => CurrentUserId = value; }
        public DateTime ClientDate { get => ClientDateTime; set => ClientDateTime = value; }
    }



    /// <summary>
    /// Holds only the two bounds. Nothing here checks that DateFrom is not after DateTo, and both
    /// read DateTime.MinValue when unset. Each subclass adds one filter key: branch, drawer,
    /// doctor, pid or test code.
    /// </summary>
    public class DateRange
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }

    public class DateRangeWithBranch : DateRange
    {
        public int BranchId { get; set; }
    }
    public class DateRangeWithDrawer : DateRange
    {
        public int DrawerId { get; set; }
    }
    public class DeleteCasherRequest : FixedDataInRequest
    {
        public string CasherId { get; set; }
    }
    /// <summary>
    /// CasherId is a string while DrawerId and BranchId are ints, so omitted IDs arrive as 0 rather
    /// than null.
    /// </summary>
    public class ChangeCasherSetsRequest : FixedDataInRequest
    {
        public string CasherId { get; set; }
        public int DrawerId { get; set; }
        public int BranchId { get; set; }
    }
    public class DateRangeWithDoctor : DateRange
    {
        public int doctorId { get; set; }
    }
    public class ResultResponse
    {
        /// <summary>
        /// Leaves Messages null, so any code that reads Messages must allow for a null list.
        /// </summary>
        public ResultResponse(ResultResponseEnum result)
        {
            Result = result;
        }
        /// <summary>
        /// Stores the caller's list itself, not a copy, so items added to that list afterwards also
        /// show up in Messages. A null list is kept as null.
        /// </summary>
        public ResultResponse(ResultResponseEnum result, List<string> Message)
        {
            Result = result;
            Messages = Message;
        }
        /// <summary>
        /// For results reported as text: "success" (any case, also at the end as in "unmarksuccess")
        /// counts as Success, anything else as Failed; the text itself is kept in Messages.
        /// </summary>
        public ResultResponse(string message) : this(message.EndsWith("success", StringComparison.OrdinalIgnoreCase) ? ResultResponseEnum.Success : ResultResponseEnum.Failed, new List<string> { message })
        {
        }
        /// <summary>
        /// Under the text constructor, "Saved success" gives Success, but "success!" or
        /// "successful" gives Failed, because only the final characters are compared. A null text
        /// throws NullReferenceException from EndsWith before any body runs.
        /// </summary>
        public ResultResponseEnum Result { get; set; }
        public List<string> Messages { get; set; }
    }
    /// <summary>
    /// Adds the visit key to a result. DaySerial is declared here, but none of these constructors
    /// sets it, so it stays null unless it is assigned later or by
    /// ResultWithVisitIdAndDaySerialResponse.
    /// </summary>
    public class ResultWithVisitIdResponse : ResultResponse
    {

        public ResultWithVisitIdResponse(string visitId, ResultResponseEnum result) : base(result)
        {
            this.VisitId = visitId;
        }
        public ResultWithVisitIdResponse(string visitId, ResultResponseEnum result, List<string> message) : base(result, message)
        {
            this.VisitId = visitId;
        }
        /// <summary>
        /// The base text constructor decides Result from the wording, so the rule about the
        /// "success" ending applies here too.
        /// </summary>
        public ResultWithVisitIdResponse(string visitId, string message) : base(message)
        {
            this.VisitId = visitId;
        }
        public string VisitId { get; set; }
        public int? DaySerial { get; set; }
    }


    /// <summary>
    /// Both constructors pass visitId to the base and then assign VisitId and DaySerial through the
    /// redeclared properties, which write the same base storage. There is no text constructor, so
    /// Result is always given as an enum here.
    /// </summary>
    public class ResultWithVisitIdAndDaySerialResponse : ResultWithVisitIdResponse
    {
        public ResultWithVisitIdAndDaySerialResponse(int? daySerial, string visitId, ResultResponseEnum result, List<string> message) : base(visitId, result, message)
        {
            this.VisitId = visitId;
            this.DaySerial = daySerial;
        }
        public ResultWithVisitIdAndDaySerialResponse(int? daySerial, string visitId, ResultResponseEnum result) : base(visitId, result)
        {
            this.VisitId = visitId;
            this.DaySerial = daySerial;
        }
        /// <summary>
        /// These declarations share their names with the inherited VisitId and DaySerial and hold
        /// their values, so code that holds the object as the base type reads the same.
        /// </summary>
        public new string VisitId { get => base.VisitId; set => base.VisitId = value; }
        public new int? DaySerial { get => base.DaySerial; set => base.DaySerial = value; }
    }
    /// <summary>
    /// Derives directly from ResultResponse, so its VisitId and DaySerial are its own properties
    /// and it is not a ResultWithVisitIdResponse; a type test for that class will not match it.
    /// Messages stays null in both constructors.
    /// </summary>
    public class ResultWithCashLaterResponse : ResultResponse
    {

        /// <summary>
        /// Leaves Later, CustomerName and DaySerial null.
        /// </summary>
        public ResultWithCashLaterResponse(string visitId, ResultResponseEnum result) : base(result)
        {
            this.VisitId = visitId;
        }
        /// <summary>
        /// The int DaySerial argument is stored in an int? property, so after this constructor
        /// DaySerial is never null; for example, 12 is stored as 12.
        /// </summary>
        public ResultWithCashLaterResponse(string visitId, double? Later, string CustomerName, int DaySerial, ResultResponseEnum result) : base(result)
        {
            this.VisitId = visitId;
            this.Later = Later;
            this.CustomerName = CustomerName;
            this.DaySerial = DaySerial;
            this.Result = result;
        }
        public string VisitId { get; set; }
        public double? Later { get; set; }
        public string CustomerName { get; set; }
        public int? DaySerial { get; set; }
    }


    public class DateRangeWithPID : DateRange
    {
        public int pid { get; set; }
    }

    public class DateRangeWithTestCode : DateRange
    {
        public int testCode { get; set; }
    }

    /// <summary>
    /// Inherits DateFrom, DateTo and BranchId from DateRangeWithBranch and adds a serial range.
    /// Nothing here checks that SerialFrom is not above SerialTo, and unset ints read 0.
    /// </summary>
    public class SheetParameters: DateRangeWithBranch
    {
        public int SerialFrom { get; set; }
        public int SerialTo { get; set; }
        public int MedicalDeviceID { get; set; }
        public int TestCode { get; set; }
    }

    /// <summary>
    /// Each bool? filter has three states (true, false, or null when omitted), so the code that
    /// reads it must decide what null means. BranchIDs is null when not sent.
    /// </summary>
    public class WhatsappParameters: DateRange
    {
     public List<int> BranchIDs { get; set; }
        public bool? IsPrinted { get; set; }
        public bool? IsSentByWhatsapp { get; set; }
        public bool? WithAllHomeVisits { get; set; }
        public bool? WithDeel { get; set; }
        public bool? WithWhatsAppCustomers { get; set; }
        public bool? IncludeUrgent { get; set; }
        public bool? WithLater { get; set; }
    }
    /// <summary>
    /// Carries both a VisitsId list and a single VisitId. Neither is required, so either one can
    /// arrive null.
    /// </summary>
    public class ReviewParameter:FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public string VisitId { get; set; }
        public bool Review { get; set; }
    }
    /// <summary>
    /// Because WhatsAppBy is an alias, UserId, CurrentUserId and WhatsAppBy on one instance all
    /// hold the same number. For example, setting WhatsAppBy to 4 makes UserId read 4.
    /// </summary>
    public class MarkWhatsAppParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool WhatsappCheck { get; set; }
        public bool EvenifLaterCash { get; set; }
        /// <summary>
        /// The acting user, i.e. CurrentUserId under the name the WhatsApp marking reads.
        /// </summary>
        public int WhatsAppBy { get => CurrentUserId; set => CurrentUserId = value; }
    }
    public class SamplingOperationParameters: FixedDataInRequest
    {

        public string VisitId { get; set; }
        public int Type { get; set; }
    
    }
    /// <summary>
    /// The three constructors fill progressively more of the same fields, and any int not passed
    /// stays 0. For example, new SamplingOperationResponse("done", 3) has VisitCount 3 and
    /// SamplingType 0.
    /// </summary>
    public class SamplingOperationResponse
    {
        public SamplingOperationResponse(string Result)
        {
            this.Result = Result;
        }

        public SamplingOperationResponse(string Result,int VisitCount)
        {
            this.Result = Result;
            this.VisitCount= VisitCount;
        }

        /// <summary>
        /// The argument order is Result, then Type (stored as SamplingType), then VisitCount.
        /// Swapping the two ints still compiles.
        /// </summary>
        public SamplingOperationResponse(string Result,int Type,int VisitCount)
        {
            this.Result = Result;
            this.SamplingType = Type;
            this.VisitCount = VisitCount;
        }
        public string Result { get; set; }
        public int SamplingType { get; set; }
        public int VisitCount { get; set; }
    }



    public class UpdateReasonParameters: FixedDataInRequest
    {
        public string VisitId { get; set; }
        public string Reason { get; set; }
    }
    /// <summary>
    /// In this request and in each batch request that follows, VisitsId is not marked required, so
    /// it can arrive null or empty.
    /// </summary>
    public class PrintRequestParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool PrintCheck { get; set; }
    }

    public class FollowUpRequestParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool FollowUpCheck { get; set; }
        public int FollowUpResult { get; set; }
    }
    public class FollowUpCommentRequestParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public string FollowComment { get; set; }
    }
    public class ProthCommentRequestParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public string ProthComment { get; set; }
    }
    public class DeliverRequestParameters : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool Deliver { get; set; }
    }

    public class MarkComputerInRequest : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool ComputerInCheck { get; set; }
    }
    public class MarkComputerByRequest : FixedDataInRequest
    {
        public List<string> VisitsId { get; set; }
        public bool ComputerByCheck { get; set; }
    }

    /// <summary>
    /// Only VisitId is required, so TestCode defaults to 0 and Check to false when omitted.
    /// </summary>
    public class OneTestRequest : FixedDataInRequest
    {
        public int TestCode { get; set; }

        public required string VisitId { get; set; }
        public bool Check { get; set; }
    }
    /// <summary>
    /// NewDoctorId is nullable, so a request can carry null as the new value, which is distinct
    /// from 0.
    /// </summary>
    public class UpdateVisitDoctortParameters: FixedDataInRequest
    {
        public string VisitId { get; set; }
        public int? NewDoctorId { get; set; }
    }
    public class UpdateVisitDeeltParameters: FixedDataInRequest
    {
        public string VisitId { get; set; }
        public int? NewDeelId { get; set; }
    }
    /// <summary>
    /// The compiler rejects any initializer that omits VisitId or Reason, although an empty string
    /// still satisfies the requirement.
    /// </summary>
    public class DeleteVisitParameters: FixedDataInRequest
    {
        public required string VisitId { get; set; }
        public required string Reason { get; set; }
    }

    /// <summary>
    /// One entry of CreateVisitParameters.DiscountDetails. Only DiscountType is non-nullable, so
    /// every entry has a type (0 if unset), while the value, ratio, points, DeelId and card may
    /// each be null.
    /// </summary>
    public class VisitDiscountDetailsRequest
    {
        public int DiscountType { get; set; }
        public double? DiscountValue { get; set; }
        public double? DiscountRatio { get; set; }
        public double? AmountOfPoints { get; set; }
        public int? DeelId { get; set; }
        public int? DiscountCardId { get; set; }
        public string DiscountComment { get; set; }
    }
    /// <summary>
    /// Inherits every CreateVisitParameters member, including its required ones. An update
    /// initializer must therefore set CustomerCode, Sugar, Thyroid, Proth, Tests and IsUrgent as
    /// well as VisitId.
    /// </summary>
    public class UpdateVisitParameters : CreateVisitParameters
    {
        public required string VisitId { get; set; }
        public string VisitDeelName { get; set; }
        public string DoctorName { get; set; }


    }

    /// <summary>
    /// Total, AfterDealDiscount and NeedToPaied are non-nullable doubles (0 when omitted), while
    /// DiscRate, DiscValue, Others, Paid and Later are nullable. No relation between these amounts
    /// is computed or checked here.
    /// </summary>
    public class CreateVisitParameters: FixedDataInRequest
    {
        public int? DoctorId { get; set; }
        public int RegisterFromBranchId { get; set; }
        public int RegisterFromDrawerId { get; set; }
        public int PriceListId { get; set; }
        public required string CustomerCode { get; set; }
        public string VisitComment { get; set; }
        public int? DeelId { get; set; }
        public double Total { get; set; }
        public double AfterDealDiscount { get; set; }
        public double NeedToPaied { get; set; }
        public double? DiscRate { get; set; }
        public double? DiscValue { get; set; }
        public double? Others { get; set; }
        public double? Paid { get; set; }
        public double? Later { get; set; }
        public required bool Sugar { get; set; }
        public required bool Thyroid { get; set; }
        public required bool Proth { get; set; }
        public string ProthComment { get; set; }
        /// <summary>
        /// Required only means the property must be assigned, so an empty list still passes.
        /// </summary>
        public required List<VisitTests> Tests { get; set; }
        public required bool IsUrgent { get; set; }
        public bool? PrintBarcode { get; set; }
        /// <summary>
        /// CreateVisitDateTime is separate from the inherited ClientDateTime and reads
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime CreateVisitDateTime { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can iterate it without a null check when the sender
        /// omits it. An explicit null assignment still replaces it.
        /// </summary>
        public List<VisitDiscountDetailsRequest> DiscountDetails { get; set; } = new List<VisitDiscountDetailsRequest>();



    }

    public class VisitTests
    {
        public string TestCap { get; set; }
        public int TestCode { get; set; }
    }

    public class UpdateVisitTreatmentParameters: FixedDataInRequest
    {
        public required string VisitId { get; set; }
        public required string CustomerCode { get; set; }
        /// <summary>
        /// TreatmentType is not required, so an omitted value is the enum's zero value.
        /// </summary>
        public TreatmentType TreatmentType { get; set; }
        public required bool Value { get; set; }
    }
    public class CheckIfCustomerHasHomeVisitRequest: FixedDataInRequest
    {
        public string CustomerCode { get; set; }
    }
    /// <summary>
    /// All amounts are non-nullable doubles that default to 0, while VisitDeelId is nullable.
    /// </summary>
    public class ConvertHomeVisitToVisitRequest: FixedDataInRequest
    {
        public int HomeVisitRequestId { get; set; }
        public int RegisterFromDrawerId { get; set; }
        public int RegisterFromBranchId { get; set; }
        public int? VisitDeelId { get; set; }
        public double Total { get; set; }
        public double DiscountValue { get; set; }
        public double AfterDealDiscount { get; set; }
        public double OtherHomeVisitFees { get; set; }
        public double NeedToPaied { get; set; }
        public double Paied { get; set; }
        public double Later { get; set; }
        public string VisitComment { get; set; }

    }

    /// <summary>
    /// Tests is a single string here, unlike the List&lt;VisitTests&gt; in CreateVisitParameters.
    /// VisitAgreedDate is non-nullable.
    /// </summary>
    public class HomeVisitEditorRequest : FixedDataInRequest
    {
        public int RequestId { get; set; }
        public string CustomerCode { get; set; }
        public string RequestComment { get; set; }
        public string MedecinObjec { get; set; }
        public string Tests { get; set; }
        public int? DoctorID { get; set; }
        public int? DeelId { get; set; }
        public Double Total { get; set; }
        public Double AfterDealDiscount { get; set; }
        public Double HomeVisitFees { get; set; }
        public Double NeedToPaied { get; set; }
        public Double Discount { get; set; }
        public DateTime VisitAgreedDate { get; set; }
    }

    /// <summary>
    /// This class and the customer edit classes below do not derive from FixedDataInRequest, so
    /// they carry no CurrentUserId or ClientDateTime, and each of their properties is required.
    /// </summary>
    public class UpdateCustomerRelationshipParameters
    {
        public required string CustomerCode { get; set; }
        public required string RelationShipId { get; set; }
    }
    public class UpdateCustomerAsWhatsappCustomerParameters
    {
        public required string CustomerCode { get; set; }
        public required bool isWhatsAppCustomer { get; set; }
    }

    public class GetStatisticsByBranchRequest: DateRange
    {
        /// <summary>
        /// Not required, so an omitted Branch is the enum's zero value.
        /// </summary>
        public BranchEnum Branch { get; set; }
    }

    public class UpdateCustomerTitleParameters
    {
        public required string CustomerCode { get; set; }
        public required string TitleId { get; set; }
    }
    public class UpdateCustomerGenderParameters
    {
        public required string CustomerCode { get; set; }
        public required CustomerGender Gender { get; set; }
    }
    public class ConvertCustomerRemainingPointsParameters
    {
        public required string CustomerCode { get; set; }
        public required int Points { get; set; }
    }
    public class AddAdditonalCustomerDataRequest
    {
        public required string CustomerCode { get; set; }
        public required string DataValue { get; set; }
        public required CustomerAdditionalDataType DataType { get; set; }
    }
    public class SwitchAdditionalCustomerDataWithOriginalDataRequest
    {
        public required int CustomerAdditionalDataID { get; set; }
        public required string CustomerCode { get; set; }
        public required CustomerAdditionalDataType DataType { get; set; }
    }
}
