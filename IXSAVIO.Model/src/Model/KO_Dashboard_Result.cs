/*
 * Same columns as the payments row, but DOCTYPE and PID are nullable here, so rows without them
 * still read.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_Dashboard_Result
    {
        public int? Total { get; set; }
        public string mytypename { get; set; }
        public int? DOCTYPE { get; set; }
        public string pidname { get; set; }
        public int? PID { get; set; }
    }
}
