/*
 * Maps the EmployeeKPIs table, exposing only its int primary key EmployeeKPIID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("EmployeeKPIs")]
    public class EmployeeKPI
    {
        [Key]
        public int EmployeeKPIID { get; set; }
    }
}
