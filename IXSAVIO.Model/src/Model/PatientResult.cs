/*
 * Entity for the PatientResult table holding one test result per document: the test code and
 * result type, four flag pairs, thirty short result slots, three free-text comments, and creation
 * and modification stamps. Each flag (Verfied, Confirmed, Reviewed, Delivered) is a nullable bool,
 * so it can be unset as well as true or false, and each has an int? beside it. Only DOCID is
 * required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PatientResult")]
    public class PatientResult
    {
        /// <summary>
        /// Carries no Key attribute, unlike most entities in this model.
        /// </summary>
        public int PatientResultID { get; set; }
        [Required]
        [StringLength(50)]
        public string DOCID { get; set; }
        /// <summary>
        /// Stored as text of up to 150 characters rather than as a DateTime, so any comparison on
        /// it is a string comparison.
        /// </summary>
        [StringLength(150)]
        public string? VisitDate { get; set; }
        public int? TestCode { get; set; }
        public int? ResultTypeID { get; set; }
        public Boolean? Verfied { get; set; }
        public int? VerfiedBy { get; set; }
        public Boolean? Confirmed { get; set; }
        public int? ConfirmedBy { get; set; }
        public Boolean? Reviewed { get; set; }
        public int? ReviewedBy { get; set; }
        public Boolean? Delivered { get; set; }
        public int? DeliveredBy { get; set; }
        /// <summary>
        /// R1 to R30 are optional text slots of up to 50 characters each; a longer value fails
        /// length validation.
        /// </summary>
        [StringLength(50)]
        public string? R1 { get; set; }
        [StringLength(50)]
        public string? R2 { get; set; }
        [StringLength(50)]
        public string? R3 { get; set; }
        [StringLength(50)]
        public string? R4 { get; set; }
        [StringLength(50)]
        public string? R5 { get; set; }
        [StringLength(50)]
        public string? R6 { get; set; }
        [StringLength(50)]
        public string? R7 { get; set; }
        [StringLength(50)]
        public string? R8 { get; set; }
        [StringLength(50)]
        public string? R9 { get; set; }
        [StringLength(50)]
        public string? R10 { get; set; }
        [StringLength(50)]
        public string? R11 { get; set; }
        [StringLength(50)]
        public string? R12 { get; set; }
        [StringLength(50)]
        public string? R13 { get; set; }
        [StringLength(50)]
        public string? R14 { get; set; }
        [StringLength(50)]
        public string? R15 { get; set; }
        [StringLength(50)]
        public string? R16 { get; set; }
        [StringLength(50)]
        public string? R17 { get; set; }
        [StringLength(50)]
        public string? R18 { get; set; }
        [StringLength(50)]
        public string? R19 { get; set; }
        [StringLength(50)]
        public string? R20 { get; set; }
        [StringLength(50)]
        public string? R21 { get; set; }
        [StringLength(50)]
        public string? R22 { get; set; }
        [StringLength(50)]
        public string? R23 { get; set; }
        [StringLength(50)]
        public string? R24 { get; set; }
        [StringLength(50)]
        public string? R25 { get; set; }
        [StringLength(50)]
        public string? R26 { get; set; }
        [StringLength(50)]
        public string? R27 { get; set; }
        [StringLength(50)]
        public string? R28 { get; set; }
        [StringLength(50)]
        public string? R29 { get; set; }
        [StringLength(50)]
        public string? R30 { get; set; }
        /// <summary>
        /// Comment1 to Comment3 have no length cap, unlike the R slots.
        /// </summary>
        public string? Comment1 { get; set; }
        public string? Comment2 { get; set; }
        public string? Comment3 { get; set; }
        /// <summary>
        /// The creation and modification fields are all nullable, so this mapping does not require
        /// any of them.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModifiedAt { get; set; }

    }
}
