/*
 * Defines the vocabulary of the operation log: the page an entry came from, the kind of data it
 * carries, and LogFullDescription, which bundles those two with the payload;
 * LogHandler.LogHandlerFunc fills one in a single call. Every enum here sets each value
 * explicitly, starting at 1, so members can be moved around in source without changing any stored
 * number.
 */
namespace IXSAVIO.Logger.Model
{
    /// <summary>The pages of the web client; an operation log row names the page it came from (OperationEvents reads by this number).</summary>
    public enum PageEnum
    {
        /// <summary>
        /// Values run 1 to 18 without gaps; a default PageEnum of zero names no page, so an unset
        /// PageId stays recognisable.
        /// </summary>
        AKRevisionMonitor = 1,
        AKSamplingDashboard = 2,
        AKWhatsappMonitor = 3,
        CustomerControlPanel_Box = 4,
        Customer_Customer = 5,
        Dashboard = 6,
        Doctors = 7,
        HomeCollection = 8,
        Home_Visit = 9,
        Lookups_Deel = 10,
        MedicalTests = 11,
        Membership = 12,
        PriceList = 13,
        QuicCode = 14,
        Secuirty_Permissions = 15,
        Secuirty_Profile = 16,
        Secuirty_Users = 17,
        Visit = 18
    }

    /// <summary>What kind of data an operation log row carries.</summary>
    public enum LogDataTypeEnum
    {
        /// <summary>
        /// Values run 1 to 82 without gaps; a new kind taking 83 leaves every existing number, and
        /// so every row already logged, unchanged, while reusing a number would change what old
        /// rows mean.
        /// </summary>
        AddAnalyzer = 1,
        AddAnalyzerIN = 2,
        AdditonalCustomerDataCreateResult = 3,
        AdditonalCustomerDataDeleteResult = 4,
        Bool = 5,
        CancelDeliverCheck = 6,
        CancelReviewCheck = 7,
        CancelWhatsappCheck = 8,
        ConvertCustomerRemainingPointsResult = 9,
        Create = 10,
        CreateMembership = 11,
        CreatePriceList = 12,
        CreateTest = 13,
        CustomerBirthDate = 14,
        CustomerCalcResult = 15,
        CustomerCreate = 16,
        CustomerDeleteResult = 17,
        CustomerSearchResult = 18,
        Delete = 19,
        DeleteMemberShip = 20,
        DeletePriceList = 21,
        DeleteTest = 22,
        DeliverCheck = 23,
        Doctors_AddDoctor = 24,
        Doctors_AddDoctorPhone = 25,
        Doctors_UpdateDoctor = 26,
        Export = 27,
        FollowUpCheck = 28,
        FullUpdate = 29,
        GetCustomerVisitsResult = 30,
        GetPriceForTestsByListOfTestCodeByDeelIds = 31,
        Home_Visit_AddNewHomeVisit_Result = 32,
        Home_Visit_CheckIfCustomerHasHomeVisitRequest_Result = 33,
        Home_Visit_ConvertHomeVisitRequestToVisit_Result = 34,
        Home_Visit_DeleteHomeVisitRequest_Result = 35,
        Home_Visit_GetAllHomeVisitRequest_Result = 36,
        IsRefund = 37,
        Lookups_AddDeal = 38,
        Lookups_EditDeal = 39,
        Lookups_RemoveDeal = 40,
        Lookups_ReorderDeal = 41,
        MarkAsWhatsappCustomerResult = 42,
        OneDeliverCheck = 43,
        OneReviewCheck = 44,
        OrderingMemberShip = 45,
        PrintCustomerCardInQueueResult = 46,
        QuickCode = 47,
        ReviewCheck = 48,
        SamplingOperation = 49,
        SaveTestConfigTask = 50,
        SearchNurse = 51,
        Secuirty_AddPermission = 52,
        Secuirty_AddPermissionsOnUser = 53,
        Secuirty_AddUsersOnPermission = 54,
        Secuirty_UserAppSettings = 55,
        Secuirty_Username = 56,
        SendMessage = 57,
        Update = 58,
        UpdateComment = 59,
        UpdateCustomerAddressResult = 60,
        UpdateCustomerBirthDateResult = 61,
        UpdateCustomerFileCodeResult = 62,
        UpdateCustomerGenderResult = 63,
        UpdateCustomerMobileNumberResult = 64,
        UpdateCustomerNameResult = 65,
        UpdateCustomerRelationShipResult = 66,
        UpdateCustomerTelephoneNumberResult = 67,
        UpdateCustomerTitleResult = 68,
        UpdateCustomerTreatment = 69,
        UpdateCustomerWhatsappNumberResult = 70,
        UpdateDeel = 71,
        UpdateDoctor = 72,
        UpdateFollowUpComment = 73,
        UpdateMemberShip = 74,
        UpdatePriceList = 75,
        UpdatePriceListByMainPriceList = 76,
        UpdatePriceListPrecentageFromMainPriceID = 77,
        UpdateProthComment = 78,
        UpdateTemplates = 79,
        UpdateTest = 80,
        UpdateTestToBeLabToLab = 81,
        WhatsappCheck = 82
    }

    /// <summary>Which of a customer's numbers is sent to the customer's address.</summary>
    public enum SendTelephone
    {
        /// <summary>
        /// Mobile 1, Whatsapp 2 and Telephone 3 carry the same values as in
        /// CustomerAdditionalDataType, so a cast between the two enums keeps the name; that enum's
        /// Address, 4, has no counterpart here.
        /// </summary>
        Mobile = 1,
        Whatsapp = 2,
        Telephone = 3
    }

    /// <summary>One operation log description: the page, the kind of data and the data itself (stored as JSON).</summary>
    public class LogFullDescription<G> where G : class
    {
        public PageEnum PageId { get; set; }
        public LogDataTypeEnum DataType { get; set; }
        /// <summary>
        /// The class constraint allows any reference type, null included; nothing here checks it.
        /// </summary>
        public G Data { get; set; }
    }
}
