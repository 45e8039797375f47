/*
 * Entity for an order message sent from an integer sender id to an optional target, optionally
 * tied to a visit. It has no Table attribute, so its table name is not fixed in this class.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class Order
    {
        [Key]
        public int OrdersID { get; set; }
        public int OrdersFrom { get; set; }
        public int? VisitSN { get; set; }
        public int? VisitID { get; set; }
        [StringLength(255)]
        public string? OrderName { get; set; }
        /// <summary>
        /// The only required field, capped at 500 characters; the other text fields here allow 255.
        /// </summary>
        [StringLength(500)]
        [Required]
        public string OrderMessage { get; set; }
        [StringLength(255)]
        public string? OrderNameO { get; set; }
        public int? OrderTo { get; set; }
        public int? ordertouser { get; set; }
        [StringLength(255)]
        public string? OrderFor { get; set; }
        [StringLength(255)]
        public string? OrderThis { get; set; }
        [StringLength(255)]
        public string? OrderPC { get; set; }
        public int? Ordernums { get; set; }
        public DateTime? created_at { get; set; }
        /// <summary>
        /// An int rather than a bool, so it can store values other than 0 and 1.
        /// </summary>
        public int? active { get; set; }
    }
}
