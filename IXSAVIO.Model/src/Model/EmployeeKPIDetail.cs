/*
 * Maps the EmployeeKPIDetails table, exposing only its int primary key EmployeeKPIDetailID to
 * Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("EmployeeKPIDetails")]
    public class EmployeeKPIDetail
    {
        [Key]
        public int EmployeeKPIDetailID { get; set; }
    }
}
