/*
 * Entity for the CASHERS table, keyed by the string DOCID. It holds visit and customer codes, the
 * year, PID, the document date, serial and type, and the box and drawer ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CASHERS")]
    public class CASHER
    {
        [Key]
        public string DOCID { get; set; }
        public string VISIID { get; set; }
        public int CYEAR { get; set; }
        public int PID { get; set; }
        public DateTime DOCDATE { get; set; }
        public int DOCSERIAL { get; set; }
        public int BOXID { get; set; }
        public double? TheLater { get; set; }
        public string Comment { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int CREATED_BY { get; set; }
        public string CUSTCODE { get; set; }
        public int DOCTYPE { get; set; }
        public int DrawerID { get; set; }
        public DateTime ORIGINAL_DATE { get; set; }
        /// <summary>
        /// TheLater and THEVALUE are nullable doubles. The creation time and creator are required,
        /// while the modify time and modifier may be null.
        /// </summary>
        public double? THEVALUE { get; set; }
        public DateTime? MDOIFY_AT { get; set; }
        public int? MODIFY_BY { get; set; }
    }
}
