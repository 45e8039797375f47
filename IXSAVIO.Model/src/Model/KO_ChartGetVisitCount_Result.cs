/*
 * Same shape as the test-count row: a PeriodDetail label and a nullable count.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_ChartGetVisitCount_Result
    {
        public string PeriodDetail { get; set; }
        public int? count { get; set; }
    }
}
