/*
 * Maps the DynamicReports table, exposing only its int primary key DynamicReportID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("DynamicReports")]
    public class DynamicReport
    {
        [Key]
        public int DynamicReportID { get; set; }
    }
}
