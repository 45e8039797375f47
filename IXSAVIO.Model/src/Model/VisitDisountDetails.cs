/*
 * Entity for the ReqDiscDet table recording one discount on a visit: its type, value, ratio and
 * points, plus optional DeelId, DiscountCardId and comment.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ReqDiscDet")]
    public class VisitDisountDetails
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// Stored as text here, while Order keeps VisitID as an int?.
        /// </summary>
        public string VisitId { get; set; }
        public int DiscountType { get; set; }
        public double? DiscountValue { get; set; }
        public double? DiscountRatio { get; set; }
        public double? AmountOfPoints { get; set; }
        public int? DeelId { get; set; }
        public int? DiscountCardId { get; set; }
        public string? DiscountComment { get; set; }

    }
}
