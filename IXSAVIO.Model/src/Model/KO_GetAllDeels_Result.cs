/*
 * Keyless EF Core row for one record keyed by an int docid, with contact text, a PriceID and its
 * pricelistname, limits and costs as nullable decimals, and audit fields. created_by and
 * created_at are required, while the modify pair is nullable, so an unmodified record reads as
 * null there.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllDeels_Result
    {
        public int docid { get; set; }
        public string docname { get; set; }
        public string docadd { get; set; }
        public string docTel { get; set; }
        public string DocMobile { get; set; }
        public int PriceID { get; set; }
        public int? MAXT { get; set; }
        public decimal? MAXV { get; set; }
        public decimal? COSTV { get; set; }
        public decimal? OCOSTV { get; set; }
        public string CERT { get; set; }
        public decimal? INITBAL { get; set; }
        public int created_by { get; set; }
        public DateTime created_at { get; set; }
        public int? modify_by { get; set; }
        public DateTime? modify_at { get; set; }
        public bool? FullyCashed { get; set; }
        public string pricelistname { get; set; }
    }
}
