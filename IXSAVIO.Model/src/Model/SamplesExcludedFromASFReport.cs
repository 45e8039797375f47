/*
 * Entity for the SamplesExcludedFromASFReport table. Each row names one REQDETID as a plain int
 * and records the creating user id and creation time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("SamplesExcludedFromASFReport")]
    public class SamplesExcludedFromASFReport
    {
        [Key]
        public int SamplesExcludedFromASFReportID { get; set; }
        public int Created_BY { get; set; }
        public DateTime Created_AT { get; set; }
        public int REQDETID { get; set; }
    }
}
