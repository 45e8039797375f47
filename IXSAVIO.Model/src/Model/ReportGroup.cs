/*
 * Entity mapped to the ReportGroups table; it exposes only its int key ReportGroupID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ReportGroups")]
    public class ReportGroup
    {
        [Key]
        public int ReportGroupID { get; set; }
    }
}
