/*
 * Nested row shapes: each result holds patients, each patient holds tests, and each test holds
 * result rows of type Pr. Every level is keyless and no list has an initializer, so an unfilled
 * list is null rather than empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_AllPatientInWithDataInCimicalScreen_Result
    {
        public List<AllPatientAndMedical> AllPatientAndMedical { get; set; }
    }

    [Keyless]
    public partial class AllPatientAndMedical
    {
        public string Date { get; set; }
        public string CustName { get; set; }
        public int DaySerial { get; set; }
        public List<TestAndResult> TestAndResult { get; set; }
    }

    [Keyless]
    public partial class TestAndResult
    {
        public long TestCode { get; set; }
        public string TestName { get; set; }
        public List<Pr> Pr { get; set; }
    }

    [Keyless]
    public partial class Pr
    {
        /// <summary>
        /// Pr carries three result strings, R1 to R3, and one comment for a patient result id.
        /// </summary>
        public long PatientResultId { get; set; }
        public string R1 { get; set; }
        public string R2 { get; set; }
        public string R3 { get; set; }
        public string Comment1 { get; set; }
    }
}
