/*
 * Maps one clinic of a doctor: a generated key, three int references, and an optional name,
 * address and three mobile numbers.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class ClinicDoctorClinics
    {
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ClinicDoctorClinicsID { get; set; }
        /// <summary>
        /// DoctorID, ClinicTypeID and ClinicSkeltonID are non-nullable ints with no declared
        /// relationship, so an unset one is stored as 0.
        /// </summary>
        public int DoctorID { get; set; }
        public int ClinicTypeID { get; set; }
        public int ClinicSkeltonID { get; set; }
        public string? ClinicName { get; set; }
        public string? ClinicAddress { get; set; }
        public string? ClinicMobile1 { get; set; }
        public string? ClinicMobile2 { get; set; }
        public string? ClinicMobile3 { get; set; }
    }
}
