/*
 * Maps a clinic type to a database-generated ID and an optional name, with the table name left to
 * convention.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class ClinicClinicType
    {
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ClinicTypeID { get; set; }
        public string? ClinicTypeName { get; set; }
    }


}
