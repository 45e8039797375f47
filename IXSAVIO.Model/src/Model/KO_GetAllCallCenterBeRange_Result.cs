/*
 * Keyless EF Core row for one call-center entry on a visit. DaySerial and DOCDATE are required,
 * with DOCDATE as a real DateTime rather than text; CallFinished and CallSatisfactionLevel are
 * nullable, so unset values read as null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllCallCenterBeRange_Result
    {
        public string DOCID { get; set; }
        public string CUSTCODE { get; set; }
        public int DaySerial { get; set; }
        public DateTime DOCDATE { get; set; }
        public string AGE { get; set; }
        public string DoctorName { get; set; }
        public string CustomerName { get; set; }
        public string CUSTMOB { get; set; }
        public string CUSTTEL { get; set; }
        public string Comment { get; set; }
        public bool? CallFinished { get; set; }
        public int? CallSatisfactionLevel { get; set; }
        public string CalledBy { get; set; }
        public string CallCenterDetails { get; set; }
    }
}
