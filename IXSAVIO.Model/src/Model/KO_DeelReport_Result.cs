/*
 * Keyless EF Core row for one test line of a document along with its cost split. Lab costs are
 * ints, the patient cost is a decimal and the remaining amounts are doubles, so any arithmetic
 * that mixes them needs explicit conversions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_DeelReport_Result
    {
        public string Docid { get; set; }
        public DateTime DOCDATE { get; set; }
        public string CustName { get; set; }
        public string Testcap { get; set; }
        public int TestCostOnLab { get; set; }
        public int TestCostOnLabForDeel { get; set; }
        public decimal? TestCostOnPatient { get; set; }
        public double? CenterCost10P { get; set; }
        public double? After10ForCenter { get; set; }
        public double? AfterLabCost { get; set; }
        public double? TotalDividOnTwo { get; set; }
    }
}
