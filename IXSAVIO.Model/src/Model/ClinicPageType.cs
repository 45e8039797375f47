/*
 * Maps a clinic page type to a database-generated int key and an optional name string with no
 * length limit.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class ClinicPageType
    {
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ClinicPageTypeID { get; set; }
        public string? ClinicPageTypeName { get; set; }
    }


}
