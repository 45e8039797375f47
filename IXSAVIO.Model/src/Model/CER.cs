/*
 * Maps a CER row with the same members as CDEF: a 50-character DOCID key, DOCDATE, a 12-character
 * CUSTCODE, an int TESTCODE, fifteen text fields, a comment and audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CER")]
    public class CER
    {
        /// <summary>
        /// DOCID is a non-nullable string key with no generation option, so calling code sets it,
        /// and it must be unique within CER.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [StringLength(50)]
        public string DOCID { get; set; }

        public DateTime? DOCDATE { get; set; }

        [StringLength(12)]
        public string? CUSTCODE { get; set; }

        public int? TESTCODE { get; set; }

        /// <summary>
        /// Each FLD column holds at most 25 characters, so numbers or dates written into them must
        /// be formatted as text and fit that limit.
        /// </summary>
        [StringLength(25)]
        public string? FLD1 { get; set; }

        [StringLength(25)]
        public string? FLD2 { get; set; }

        [StringLength(25)]
        public string? FLD3 { get; set; }

        [StringLength(25)]
        public string? FLD4 { get; set; }

        [StringLength(25)]
        public string? FLD5 { get; set; }

        [StringLength(25)]
        public string? FLD6 { get; set; }

        [StringLength(25)]
        public string? FLD7 { get; set; }

        [StringLength(25)]
        public string? FLD8 { get; set; }

        [StringLength(25)]
        public string? FLD9 { get; set; }

        [StringLength(25)]
        public string? FLD10 { get; set; }

        [StringLength(25)]
        public string? FLD11 { get; set; }

        [StringLength(25)]
        public string? FLD12 { get; set; }

        [StringLength(25)]
        public string? FLD13 { get; set; }

        [StringLength(25)]
        public string? FLD14 { get; set; }

        [StringLength(25)]
        public string? FLD15 { get; set; }

        /// <summary>
        /// Comment is the only text column with no length limit set by annotation.
        /// </summary>
        public string? Comment { get; set; }

        public int? CREATED_BY { get; set; }

        public DateTime? CREATED_AT { get; set; }

        public int? MODIFY_BY { get; set; }

        public DateTime? MODIFY_AT { get; set; }



    }
}
