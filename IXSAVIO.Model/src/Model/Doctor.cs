/*
 * Maps the Doctors table with an int DoctorID key, name, telephone and creation stamp; Created_by
 * is non-nullable and reads 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Doctors")]
    public class Doctor
    {
        [Key]
        public int DoctorID { get; set; }
        public string DoctorName { get; set; }
        public string Telephone { get; set; }
        public DateTime created_at { get; set; }
        public int Created_by { get; set; }
    }
}
