/*
 * Link entity for the ReportGroupTests table that pairs a TestCode with a ReportGroupID as plain
 * ints, with no navigation properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ReportGroupTests")]
    public class ReportGroupTest
    {
        [Key]
        public int ReportGroupTestID { get; set; }
        public int TestCode { get; set; }
        public int ReportGroupID { get; set; }
    }
}
