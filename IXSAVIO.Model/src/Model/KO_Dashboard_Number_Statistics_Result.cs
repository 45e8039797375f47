/*
 * Keyless EF Core row of dashboard totals; every column is non-nullable, so a null in any of them,
 * Laters included, fails the read.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_Dashboard_Number_Statistics_Result
    {
        public int Count { get; set; }
        public int Printed { get; set; }
        public int Revision { get; set; }
        public int Deliverd { get; set; }
        public int whatsapp { get; set; }
        public int Reviewed { get; set; }
        public double Laters { get; set; }
        public int pid { get; set; }
    }
}
