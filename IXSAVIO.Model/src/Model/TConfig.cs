/*
 * Entity for the TConfig table that stores a TConfigObj string, a TConfigUName and Param3,
 * optionally tied to a user through the nullable TUserID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TConfig")]
    public class TConfig
    {
        [Key]
        public int TConfigID { get; set; }
        public int? TUserID { get; set; }
        public string TConfigObj { get; set; }
        public string Param3 { get; set; }
        public string TConfigUName { get; set; }
    }
}
