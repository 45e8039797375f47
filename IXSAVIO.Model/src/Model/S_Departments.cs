/*
 * Entity mapped to the S_Departments table; it exposes only the int primary key S_DepartmentsID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Departments")]
    public class S_Departments
    {
        [Key]
        public int S_DepartmentsID { get; set; }
    }
}
