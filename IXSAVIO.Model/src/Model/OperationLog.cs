/*
 * Log entry for the OperationLog table: an action type, the document, customer and test codes
 * involved, who made the entry and when, and free-text description and details.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("OperationLog")]
    public class OperationLog
    {
        public int OperationLogId { get; set; }
        public int? ActionType { get; set; }
        [StringLength(20)]
        public string Docid { get; set; }
        [StringLength(20)]
        public string? CustCode { get; set; }
        /// <summary>
        /// Stored as text capped at 20 characters, whereas the other entities store TestCode as an
        /// int.
        /// </summary>
        [StringLength(20)]
        public string? TestCode { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string? FullDesctiption { get; set; }
        public string? ObjectDetails { get; set; }
    }
}
