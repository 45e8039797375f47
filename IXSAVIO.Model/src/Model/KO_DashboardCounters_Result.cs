/*
 * Keyless EF Core row of five nullable totals: requests, customers, tests, doctors and users.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_DashboardCounters_Result
    {
        public int? Req { get; set; }
        public int? Customers { get; set; }
        public int? Tests { get; set; }
        public int? Doctors { get; set; }
        public int? Users { get; set; }
    }
}
