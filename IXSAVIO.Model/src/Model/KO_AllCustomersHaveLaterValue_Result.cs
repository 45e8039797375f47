/*
 * Keyless EF Core row of one document with its later, paid, value, total and discount amounts, all
 * nullable doubles, plus customer and user text.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_AllCustomersHaveLaterValue_Result
    {
        public string docid { get; set; }
        public double? later { get; set; }
        public double? paied { get; set; }
        public double? thevalue { get; set; }
        public double? thetotal { get; set; }
        public double? discvalue { get; set; }
        public string docdate { get; set; }
        /// <summary>
        /// The only non-nullable column, so a null here fails the read.
        /// </summary>
        public int dayserial { get; set; }
        public string custname { get; set; }
        public string ename { get; set; }
        public string custmob { get; set; }
        public string custtel { get; set; }
        public string userfname { get; set; }
    }
}
