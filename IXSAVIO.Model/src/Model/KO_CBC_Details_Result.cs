/*
 * Keyless EF Core row of CBC values: most are nullable doubles, but HB, RBC and comment are
 * strings, so those columns come back as text, not numbers.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_CBC_Details_Result
    {
        public string HB { get; set; }
        /// <summary>
        /// hbP is a separate nullable double that sits beside the string HB.
        /// </summary>
        public double? hbP { get; set; }
        public string RBC { get; set; }
        public double? HCT { get; set; }
        public double? MVC { get; set; }
        public double? MCH { get; set; }
        public double? MCHC { get; set; }
        public double? PLT { get; set; }
        public double? WBC { get; set; }
        public string comment { get; set; }
        public double? STAFF { get; set; }
        public double? NEUT { get; set; }
        public double? EOS { get; set; }
        public double? BAS { get; set; }
        public double? LYMPH { get; set; }
        public double? MONO { get; set; }
        public double? BLT { get; set; }
        public double? PRM { get; set; }
        public double? MYL { get; set; }
        public double? MET { get; set; }
    }
}
