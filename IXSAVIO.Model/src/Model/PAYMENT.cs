/*
 * Entity for the PAYMENTS table: one payment document per DOCID with type codes, a serial, an
 * amount and a comment. Each optional party or source id is nullable, so a row can leave any of
 * them null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PAYMENTS")]
    public class PAYMENT
    {
        [Key]
        [StringLength(50)]
        public string DOCID { get; set; }
        public DateTime DOCDATE { get; set; }
        public int TRTYPE { get; set; }
        public int PID { get; set; }
        public int? cyear { get; set; }
        public int SERIAL { get; set; }
        public int DOCTYPE { get; set; }
        public int SAVEID { get; set; }
        public int? BOXID { get; set; }
        public int? BANKID { get; set; }
        public int? DEELID { get; set; }
        public int? LABID { get; set; }
        public int? SLSID { get; set; }
        public int? VENID { get; set; }
        public int? EMPID { get; set; }
        public int? EXPID { get; set; }
        /// <summary>
        /// Decimal rather than double, so the amount keeps exact decimal digits; it is nullable, so
        /// a payment may carry no value.
        /// </summary>
        public decimal? THEVALUE { get; set; }
        public string? COMMENT { get; set; }
        public int? DrawerID { get; set; }
        public int CREATED_BY { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int? MODIFY_BY { get; set; }
        /// <summary>
        /// Nullable, so a payment can be saved without a category set.
        /// </summary>
        public int? PaymentCategoryID { get; set; }
        public DateTime? MODIFY_AT { get; set; }
    }
}
