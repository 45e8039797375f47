/*
 * Keyless EF Core row per doctor: a nullable visit count, nullable money totals as doubles, and
 * contact and specialty text, so missing totals arrive as null rather than zero.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_DoctorStatistics_Result
    {
        public int? VisitCount { get; set; }
        public string DoctorName { get; set; }
        public double? TotalVisit { get; set; }
        public double? TotalVisitDiscount { get; set; }
        public double? TotalPaiedInVisit { get; set; }
        public string DoctorMobile1 { get; set; }
        public string DoctorMobile2 { get; set; }
        public string DoctorAddress { get; set; }
        public string DoctorSpecialist { get; set; }
    }
}
