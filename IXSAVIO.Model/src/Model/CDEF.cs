/*
 * Maps a CDEF row keyed by a document ID string. The row holds a date, a customer code, a test
 * code, fifteen generic text fields and a free comment, plus audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CDEF")]
    public class CDEF
    {
        /// <summary>
        /// The key is a string of up to 50 characters with no generation option, so the caller must
        /// supply DOCID before the row is added.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [StringLength(50)]
        public string DOCID { get; set; }

        public DateTime? DOCDATE { get; set; }

        [StringLength(12)]
        public string? CUSTCODE { get; set; }

        public int? TESTCODE { get; set; }

        /// <summary>
        /// FLD1 to FLD15 share one 25-character limit and have no type of their own beyond string,
        /// so any value stored in them must fit as text within that limit.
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
        /// Comment has no StringLength, so its length is bounded only by the column type.
        /// </summary>
        public string? Comment { get; set; }

        public int? CREATED_BY { get; set; }

        public DateTime? CREATED_AT { get; set; }

        public int? MODIFY_BY { get; set; }

        public DateTime? MODIFY_AT { get; set; }



    }
}
