/*
 * Keyless EF Core row pairing a PeriodDetail label with a nullable count for charting.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_ChartGetTestCount_Result
    {
        public string PeriodDetail { get; set; }
        public int? count { get; set; }
    }
}
