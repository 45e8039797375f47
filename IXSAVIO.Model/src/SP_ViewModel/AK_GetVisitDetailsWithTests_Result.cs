/*
 * Describes the row shape that EF Core reads visit query results into: amounts, customer and
 * doctor details, and for each workflow step the user name (in English and Arabic), the user id
 * and the timestamp. Every numeric and flag column is nullable, so a missing value arrives as null
 * rather than failing the read. Dates come through as strings, so nothing here parses or validates
 * them; the query decides their format.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace IXSAVIO.Model.SP_ViewModel
{
    /// <summary>
    /// Keyless tells EF Core this type has no primary key. It can be read from queries but is never
    /// change-tracked, so it cannot be inserted, updated or deleted through a context.
    /// </summary>
    [Keyless]
    public class AK_GetVisitDetailsWithTests_Result
    {
        public string VisitId { get; set; }
        /// <summary>
        /// Nullable&lt;int&gt; and the other Nullable value types accept NULL columns. A plain int
        /// would throw when a row has no value.
        /// </summary>
        public Nullable<int> DaySerial { get; set; }
        public Nullable<double> VisitTotal { get; set; }
        public Nullable<double> VisitPaied { get; set; }
        public Nullable<double> VisitOthers { get; set; }
        public Nullable<double> VisitDiscountValue { get; set; }
        public Nullable<double> VisitDiscountRatio { get; set; }
        public Nullable<double> VisitLater { get; set; }
        public string Customer { get; set; }
        public string VisitCasherData { get; set; }
        public string WebIndecator { get; set; }
        /// <summary>
        /// Tests, Customer, VisitDiscountDetails and LastVisits are single strings. Any structure
        /// inside them is whatever the query puts there and is not parsed here.
        /// </summary>
        public string Tests { get; set; }
        public string VisitDiscountDetails { get; set; }
        public string LastVisits { get; set; }
        public string VisitComment { get; set; }
        public Nullable<bool> CheckSugar { get; set; }
        public Nullable<bool> CheckThyroid { get; set; }
        public Nullable<bool> CheckProth { get; set; }
        public string ProthComment { get; set; }
        public Nullable<double> TestCount { get; set; }
        public string VisitDoctorName { get; set; }
        public string VisitDoctorTelephone { get; set; }
        public Nullable<int> VisitDoctorId { get; set; }
        public string VisitDeel { get; set; }
        public Nullable<int> VisitDeelId { get; set; }
        public Nullable<int> FollowUpResult { get; set; }
        public Nullable<int> BranchId { get; set; }
        public string RelationshipName { get; set; }
        public Nullable<int> RelationshipId { get; set; }
        public string RevisionReason { get; set; }
        public string UserCreatedBy { get; set; }
        public string FollowComment { get; set; }
        
        /// <summary>
        /// These user-name properties line up with the AR versions below and with the UserId
        /// properties further down, one trio per workflow step. Changing one side of a trio means
        /// keeping its columns in step.
        /// </summary>
        public string UserFirstSampling { get; set; }
        public string UserSecondSampling { get; set; }
        public string UserUnderSampling { get; set; }
        public string UserComputerBy { get; set; }
        public string UserComputerIn { get; set; }
        public string UserReviewBy { get; set; }
        public string UserDeliverBy { get; set; }
        public string UserWhatsAppDeliverBy { get; set; }
        public string UserPrintedBy { get; set; }
        public string UserFollowUpBy { get; set; }

        #region Arabic
        public string UserCreatedByAR { get; set; }
        public string UserFirstSamplingAR { get; set; }
        public string UserSecondSamplingAR { get; set; }
        public string UserUnderSamplingAR { get; set; }
        public string UserComputerByAR { get; set; }
        public string UserComputerInAR { get; set; }
        public string UserReviewByAR { get; set; }
        public string UserDeliverByAR { get; set; }
        public string UserWhatsAppDeliverByAR { get; set; }
        public string UserPrintedByAR { get; set; }
        /// <summary>
        /// EF Core maps columns to properties by exact name. This one lacks the "By" that
        /// UserFollowUpBy has, so the query column has to match it as written.
        /// </summary>
        public string UserFollowUpAR { get; set; }
        #endregion


        /// <summary>
        /// Ids of the users named above. They are null when the step was never done by anyone.
        /// </summary>
        public Nullable<int> UserIdCreatedBy { get; set; }
        public Nullable<int> UserIdFirstSampling { get; set; }
        public Nullable<int> UserIdSecondSampling { get; set; }
        public Nullable<int> UserIdUnderSampling { get; set; }
        public Nullable<int> UserIdComputerBy { get; set; }
        public Nullable<int> UserIdComputerIn { get; set; }
        public Nullable<int> UserIdReviewBy { get; set; }
        public Nullable<int> UserIdDeliverBy { get; set; }
        public Nullable<int> UserIdWhatsAppDeliverBy { get; set; }
        public Nullable<int> UserIdPrintedBy { get; set; }
        public Nullable<int> UserIdFollowUpBy { get; set; }
        /// <summary>
        /// Kept as strings, so ordering or comparing these values sorts them as text, not as dates.
        /// </summary>
        public string DateVisitClientCreatedAt { get; set; }
        public string DateFirstSamplingCreatedAt { get; set; }
        public string DateSecondSamplingCreatedAt { get; set; }
        public string DateSamplingUnderCreatedAt { get; set; }
        public string DateReviewCreatedAt { get; set; }
        public string DateDeliveredCreatedAt { get; set; }
        public string DateVisitServerCreatedAt { get; set; }
        public string DateVisitResultExecpectFinishAt { get; set; }
        public string DatePrintCreatedAt { get; set; }
        public string DateFollowUpCreatedAt { get; set; }
        public string DateWhatsAppCreatedAt { get; set; }
        public string DateComputerInCreatedAt { get; set; }
        public string DateComputerReadyCreatedAt { get; set; }
        public string RequestAudit { get; set; }
    }
}
