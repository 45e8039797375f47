/*
 * Keyless EF Core row of a nullable Total per DOCTYPE and PID, with their names; both ids are
 * non-nullable.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_Dashboard_Payemnts_Result
    {
        public int? Total { get; set; }
        public string mytypename { get; set; }
        public int DOCTYPE { get; set; }
        public string pidname { get; set; }
        public int PID { get; set; }
    }
}
