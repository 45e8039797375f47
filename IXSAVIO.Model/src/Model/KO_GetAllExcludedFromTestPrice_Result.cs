/*
 * Keyless EF Core row per test for a docid, with two required int time values, an optional
 * netvalue decimal and an optional Counts.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllExcludedFromTestPrice_Result
    {
        public int docid { get; set; }
        public int TestCode { get; set; }
        public string TestCap { get; set; }
        public string TestName { get; set; }
        public int realtime { get; set; }
        public int DealRealTime { get; set; }
        public decimal? netvalue { get; set; }
        public int? Counts { get; set; }
    }
}
