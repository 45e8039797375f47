/*
 * Keyless EF Core row for one customer visit: dates, reason, status flags, customer and doctor
 * text, a user name for each handling step, and the tests as one string. Printed, Deliverd and
 * Reviewed are nullable, so an unset status reads as null rather than false.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CustomerVisits_Result
    {
        public int DaySerial { get; set; }
        public string CreatedDateClient { get; set; }
        public string CreatedDateServer { get; set; }
        public string Reason { get; set; }
        public string Docid { get; set; }
        public bool? Printed { get; set; }
        public bool? Deliverd { get; set; }
        public bool? Reviewed { get; set; }
        public string RequestComment { get; set; }
        public string CustName { get; set; }
        public string Ename { get; set; }
        public string AGE { get; set; }
        public string CustAddress { get; set; }
        public string DoctorName { get; set; }
        /// <summary>
        /// Each ...By column holds a name string, not a user id.
        /// </summary>
        public string CreatedBy { get; set; }
        public string SamplingBy { get; set; }
        public string SamplingTwoBy { get; set; }
        public string SamplingUnderBy { get; set; }
        public string ComputerReadyBy { get; set; }
        public string ComputerInBy { get; set; }
        public string WhatsAppBy { get; set; }
        public string Tests { get; set; }
    }
}
