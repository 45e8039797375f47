/*
 * Entity for the PATH table: one report row per DOCID with customer and test codes, clinic, type
 * and three text sections, plus audit stamps. Unlike OGTT, its date, test code and creation fields
 * are non-nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PATH")]
    public class PATH
    {
        [Key]
        [StringLength(50)]
        public string DOCID { get; set; }
        public DateTime DOCDATE { get; set; }
        /// <summary>
        /// Required and capped at 12 characters, the same width OGTT gives CUSTCODE.
        /// </summary>
        [StringLength(12)]
        [Required]
        public string CUSTCODE { get; set; }
        public int TESTcode { get; set; }
        [StringLength(50)]
        public string CLINIC { get; set; }
        [StringLength(50)]
        public string TYPE { get; set; }
        [StringLength(50)]
        public string GROSS { get; set; }
        public string MICRO { get; set; }
        public string DIAGNOS { get; set; }
        public int CREATED_BY { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int? MODIFY_BY { get; set; }
        public DateTime? MODIFY_AT { get; set; }
    }
}
