/*
 * Entity for the PaymentCategory table: a database-numbered ID, an optional name and nullable
 * creation stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PaymentCategory")]
    public class PaymentCategory
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]

        public int ID { get; set; }
        /// <summary>
        /// Nullable, so a category can be stored without a name.
        /// </summary>
        public string? PaymentCategoryName { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }

    }
}
