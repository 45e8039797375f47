/*
 * Keyless EF Core row for one visit of a day, covering customer, doctor, flag, follow-up and money
 * columns. Dates and the formatted hour come in as strings, while VisitHour is an int. Nullable
 * bools and numbers let a missing column value arrive as null rather than false or zero; the
 * derived class adds text forms of these flags.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KHA_DailyVisits_Result
    {
        /// <summary>
        /// Non-nullable, so a null in this column makes EF Core fail the read instead of giving
        /// zero.
        /// </summary>
        public int DaySerial { get; set; }
        public string DateVisitClientCreatedAt { get; set; }
        public string DateVisitServerCreatedAt { get; set; }
        public string RevisionReason { get; set; }
        public string VisitId { get; set; }
        public string HourWithFormat { get; set; }
        public int VisitHour { get; set; }
        public bool? CheckSugar { get; set; }
        public bool? CheckThyroid { get; set; }
        public bool? CheckProth { get; set; }
        public bool? CustomerCard { get; set; }
        public bool? Reviewed { get; set; }
        public bool? Deliverd { get; set; }
        public bool? Printed { get; set; }
        public bool? IsUrgent { get; set; }
        public string VisitDeelName { get; set; }
        public string VisitComment { get; set; }
        public string CustomerName { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerMobile { get; set; }
        public string FileCode { get; set; }
        public string CustomerAge { get; set; }
        public string CustomerAddress { get; set; }
        public string VisitDoctorName { get; set; }
        public string VisitDoctorTelephone { get; set; }
        public int? VisitDoctorId { get; set; }
        public int? VisitDeelId { get; set; }
        public int? FollowUpResult { get; set; }
        /// <summary>
        /// Raw text of the visit's tests; the derived class hides it with a parsed list.
        /// </summary>
        public string Tests { get; set; }
        public double? RemainingPoints { get; set; }
        public bool? IsAsafra { get; set; }
        public bool? IsCulture { get; set; }
        public string UserNameArabic { get; set; }
        public string FollowComment { get; set; }
        public int? UserCreatedBy { get; set; }
        public int? WhatsAppUserId { get; set; }
        /// <summary>
        /// The money columns are nullable doubles, so each may be absent for a visit.
        /// </summary>
        public double? VisitTotal { get; set; }
        public double? VisitPaied { get; set; }
        public double? VisitOthers { get; set; }
        public double? VisitDiscountValue { get; set; }
        public double? VisitDiscountRatio { get; set; }
        public double? VisitLater { get; set; }
        public string DateFollowUpCreatedAt { get; set; }
        public int? UserIdFollowUpBy { get; set; }
        public string UserFollowUpAR { get; set; }


    }
}
