/*
 * Keyless EF Core row of per-user counts, one nullable int per activity column, so a missing value
 * reads as null, not zero.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_AllRewards_Result
    {
        public int UserId { get; set; }
        public string UserFname { get; set; }
        public int? TotalRequests { get; set; }
        public int? Pull { get; set; }
        public int? PullSecond { get; set; }
        public int? PullUnder { get; set; }
        public int? Reception { get; set; }
        public int? ComputerIn { get; set; }
        public int? ComputerBy { get; set; }
        public int? WhatsApp { get; set; }
        public int? Tzreef { get; set; }
        public int? Deliverd { get; set; }
    }
}
