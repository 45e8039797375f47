/*
 * Request shapes for visits, refunds, payments, permissions, users, logging, reports, WhatsApp
 * sending and call-center queries. Many inherit FixedDataInRequest or DateRange and so carry those
 * members as well. Members marked required must be set in object initializers, while unmarked
 * lists and strings stay null unless the sender supplies them.
 */
using IXSAVIO.Logger.Model;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitCommentRequest : FixedDataInRequest
    {
        public required string VisitId { get; set; }
        public required string Comment { get; set; }
    }

    public class UpdateVisitTestToBeLabToLabRequest : FixedDataInRequest
    {
        /// <summary>
        /// Visit detail ids are decimals here, not ints, so callers must convert to match.
        /// </summary>
        public required List<decimal> VisitDetailsIds { get; set; }
        public required int LabId { get; set; }
    }

    public class UpdateVisitLaterRequest : FixedDataInRequest
    {
        public required string VisitId { get; set; }
        public required double Later { get; set; }
        public required int RegisterFromBranchId { get; set; }
        public required int RegisterFromDrawerId { get; set; }

    }

    public class RefundAmoundRequest : FixedDataInRequest
    {
        public required string VisitId { get; set; }
        /// <summary>
        /// Only VisitId, RefundAmount and the branch and drawer ids are required. The nullable
        /// discount, others, paid and later fields stay null when they are not sent, while
        /// AfterDealDiscount and NeedToPaied fall back to 0.
        /// </summary>
        public required double RefundAmount { get; set; }
        public double AfterDealDiscount { get; set; }
        public double NeedToPaied { get; set; }

        public double? DiscRate { get; set; }
        public double? DiscValue { get; set; }
        public double? Others { get; set; }
        public double? Paid { get; set; }
        public double? Later { get; set; }

        public required int RegisterFromBranchId { get; set; }
        public required int RegisterFromDrawerId { get; set; }



    }


    public class AddPermissionsOnUserRequest
    {
        public int UserId { get; set; }
        /// <summary>
        /// The list is not initialized, so it is null unless the sender provides one.
        /// </summary>
        public List<int> AllNewUpdatedPermission { get; set; }
    }

    public class AddUsersOnPermissionRequest
    {
        public int PermissionId { get; set; }
        public List<int> AllNewUpdatedUsers { get; set; }
    }
    public class UpdateUserNameRequest
    {
        public int UserId { get; set; }
        public string UserNameEn { get; set; }
        public string UserNameAr { get; set; }
    }

    public class LogParameters : FixedDataInRequest
    {
        public int ActionId { get; set; }
        /// <summary>
        /// PageId and the BranchId in OpenCollectionFiles are enums from the logger model. Numeric
        /// values received must match those enum members.
        /// </summary>
        public PageEnum PageId { get; set; }
        public string LabID { get; set; }
    }

    public class OpenCollectionFiles
    {
        public int From { get; set; }
        public int To { get; set; }
        /// <summary>
        /// Execlude is not initialized and may be null. From, To, OrderType and
        /// SecondsBetweenActions default to 0 when omitted.
        /// </summary>
        public List<int> Execlude { get; set; }
        public BranchEnum BranchId { get; set; }
        public int OrderType { get; set; }
        public int SecondsBetweenActions { get; set; }
        public bool ExecludePrinted { get; set; }
        public bool ExecludeLabToLab { get; set; }

    }



    public class UpdateProfileImage
    {
        /// <summary>
        /// IFormFile binds from multipart form data in ASP.NET Core, so this request must be posted
        /// as a form, not JSON.
        /// </summary>
        public required IFormFile Image { get; set; }
    }

    public class AddNewPaymentRequest : FixedDataInRequest
    {
        public required string PaymentComment { get; set; }
        public required int DrawerId { get; set; }
        public required int BranchId { get; set; }
        public required int PaymentCategoryID { get; set; }
        public required decimal Value { get; set; }
    }
    public class AddNewRecivedRequest : FixedDataInRequest
    {
        public required string RecivedComment { get; set; }
        public required int DrawerId { get; set; }
        public required int BranchId { get; set; }
        /// <summary>
        /// DealId is not required and defaults to 0 when absent.
        /// </summary>
        public int DealId { get; set; }
        public required decimal Value { get; set; }
    }
    /// <summary>
    /// Inherits the five required members of AddNewPaymentRequest, so an initializer must set all
    /// of them plus PaymentId.
    /// </summary>
    public class UpdatePaymentRequest : AddNewPaymentRequest
    {
        public required string PaymentId { get; set; }
    }

    public class DeletePaymentRequest
    {
        public required string PaymentId { get; set; }
    }

    /// <summary>
    /// Adds a deel id to the date range members inherited from DateRange.
    /// </summary>
    public class DeelReportRequest : DateRange
    {
        public int deelId { get; set; }
    }

    public class ReportResultRequest
    {
        public string VisitId { get; set; }
        public int TestCode { get; set; }

    }

    public class SendWhatsAppRequest
    {
        public string MessageTo { get; set; }
        public string MessageBody { get; set; }
        public string ImageURl { get; set; }
        /// <summary>
        /// Type is a plain int; no values for it are defined here.
        /// </summary>
        public int Type { get; set; }
    }

    public class AddPermissionsRequest
    {
        public string PermissionName { get; set; }
        public string PermissionDetails { get; set; }
        public string PermissionCode { get; set; }
    }

    public class CheckPermissionCodeExistRequest
    {
        public required string PermissionCode { get; set; }

    }

    public class UpdateUserAppSettingsRequest
    {
        public required string UserAppSettings { get; set; }

    }

    public class UpdateWhatsAppTemplatesRequest
    {
        public required string WhatsAppTemplates { get; set; }

    }
    public class GetAllUsersResponse : FixedDataInRequest
    {
        /// <summary>
        /// The explicit empty constructor does the same as the implicit one would. Declaring any
        /// other constructor later would otherwise remove parameterless construction.
        /// </summary>
        public GetAllUsersResponse() { }
        public int UserId { get; set; }
        public string UserNameEn { get; set; }
        public string UserNameAr { get; set; }
        public string UserName { get; set; }
    }
    public class DoctorsSubMasterMergModel
    {
        /// <summary>
        /// Entries are nullable ints, so the list may hold nulls alongside doctor ids.
        /// </summary>
        public List<int?> ListOfSubDoctors { get; set; }
        public int MasterDoctorID { get; set; }
    }
    public class GetcallCenterParameter
    {
        public int BranchID { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        /// <summary>
        /// CallFinished and CallSatisfactionLevel are ints rather than bools or enums. Their
        /// accepted values are not defined here.
        /// </summary>
        public int CallFinished { get; set; }
        public int CallSatisfactionLevel { get; set; }
    }
}
