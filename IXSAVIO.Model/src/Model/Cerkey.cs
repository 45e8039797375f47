/*
 * Maps a Cerkey row with a sample type, a customer code, a document ID, a date and a Sending flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Cerkey")]
    public class Cerkey
    {

        /// <summary>
        /// The database generates ID as a numeric identity, so leave it unset on insert.
        /// </summary>
        [Column(TypeName = "numeric")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal ID { get; set; }

        [Required]
        [StringLength(50)]
        public string SampleType { get; set; }

        [Required]
        [StringLength(12)]
        public string Custcode { get; set; }

        [Required]
        [StringLength(50)]
        public string DocID { get; set; }

        public DateTime Docdate { get; set; }

        /// <summary>
        /// Sending is a bool and starts false on a new object.
        /// </summary>
        public bool Sending { get; set; }
    }
}
