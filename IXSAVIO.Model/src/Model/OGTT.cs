/*
 * Entity for the OGTT table: one row per DOCID, carrying a customer code, a test code, fifteen
 * short text fields, a comment, and creation and modification stamps. Every column except the key
 * is nullable, so a row can be saved with only its DOCID set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("OGTT")]
    public class OGTT
    {
        /// <summary>
        /// String key of up to 50 characters, supplied by the caller when the row is created.
        /// </summary>
        [Key]
        [StringLength(50)]
        public string DOCID { get; set; }
        public DateTime? DOCDATE { get; set; }
        [StringLength(12)]
        public string CUSTCODE { get; set; }
        public int? TESTCODE { get; set; }
        /// <summary>
        /// FLD1 to FLD15 all have the same shape: optional text capped at 25 characters each, so a
        /// longer value fails length validation.
        /// </summary>
        [StringLength(25)]
        public string FLD1 { get; set; }
        [StringLength(25)]
        public string FLD2 { get; set; }
        [StringLength(25)]
        public string FLD3 { get; set; }
        [StringLength(25)]
        public string FLD4 { get; set; }
        [StringLength(25)]
        public string FLD5 { get; set; }
        [StringLength(25)]
        public string FLD6 { get; set; }
        [StringLength(25)]
        public string FLD7 { get; set; }
        [StringLength(25)]
        public string FLD8 { get; set; }
        [StringLength(25)]
        public string FLD9 { get; set; }
        [StringLength(25)]
        public string FLD10 { get; set; }
        [StringLength(25)]
        public string FLD11 { get; set; }
        [StringLength(25)]
        public string FLD12 { get; set; }
        [StringLength(25)]
        public string FLD13 { get; set; }
        [StringLength(25)]
        public string FLD14 { get; set; }
        [StringLength(25)]
        public string FLD15 { get; set; }
        public string Comment { get; set; }
        public int? CREATED_BY { get; set; }
        public DateTime? CREATED_AT { get; set; }
        public int? MODIFY_BY { get; set; }
        public DateTime? MODIFY_AT { get; set; }
    }
}
