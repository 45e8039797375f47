/*
 * Maps a clinic input type to a database-generated int ID and an optional name, with no [Table]
 * attribute naming its table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class ClinicInputType
    {
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ClinicInputTypeID { get; set; }
        public string? ClinicInputTypeName { get; set; }
    }


}
