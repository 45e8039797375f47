/*
 * Maps the DoctorSpec table, exposing only its int primary key DoctorSpecID to Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("DoctorSpec")]
    public class DoctorSpec
    {
        [Key]
        public int DoctorSpecID { get; set; }
    }
}
