/*
 * Maps the ClinicSkelton table, exposing only its int primary key ClinicSkeltonID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ClinicSkelton")]
    public class ClinicSkelton
    {
        [Key]
        public int ClinicSkeltonID { get; set; }
    }
}
