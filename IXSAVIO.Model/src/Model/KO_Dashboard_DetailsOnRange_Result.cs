/*
 * Keyless EF Core row of a nullable hour number with its nullable count.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_Dashboard_DetailsOnRange_Result
    {
        public int? HourNumber { get; set; }
        public int? Count { get; set; }
    }
}
