/*
 * Entity for the membership table: a database-numbered id, a name and an integer RowOrder that
 * defaults to 0 when not set.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("membership")]
    public class Membership
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Mebid { get; set; }
        public string Mebname { get; set; }
        public int RowOrder { get; set; }
    }
}
