/*
 * Entity mapped to the RPTS table, not RPT; it exposes only its key RPTID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("RPTS")]
    public class RPT
    {
        [Key]
        public int RPTID { get; set; }
    }
}
