/*
 * Records a home visit request for a customer code. It holds the tests wanted, optional doctor and
 * Deel links, the money amounts, the agreed visit date, and the visit the request later becomes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CustomerHomeVistRequest")]
    public class CustomerHomeVistRequest
    {
        [Key]
        public int CustomerHomeVistRequestID { get; set; }
        public string CustomerCode { get; set; }
        public string RequestComment { get; set; }
        public string MedecinObjec { get; set; }
        /// <summary>
        /// The requested tests' codes, comma separated.
        /// </summary>
        public string Tests { get; set; }
        public int? DoctorID { get; set; }
        public int? DeelId { get; set; }
        /// <summary>
        /// The amounts are doubles, and the class derives none of them; each one holds whatever the
        /// caller sets.
        /// </summary>
        public double Total { get; set; }
        public double AfterDealDiscount { get; set; }
        public double HomeVisitFees { get; set; }
        public double NeedToPaied { get; set; }
        public double Discount { get; set; }
        /// <summary>
        /// Non-nullable, so a request saved without an agreed date gets DateTime.MinValue.
        /// </summary>
        public DateTime VisitAgreedDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// The visit the request was converted into; null while it waits.
        /// </summary>
        public string VisitId { get; set; }
    }
}
