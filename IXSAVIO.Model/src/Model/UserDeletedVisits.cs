/*
 * Record of a deleted visit: its VisitId, DaySerial, Customer, DeleteReason, a VisitObject string,
 * a UserId, and the optional creation time and required DeletedAt time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    /// <summary>
    /// Without a [Table] attribute, EF takes the table name by convention, from the DbSet property
    /// name or else the class name.
    /// </summary>
    public class UserDeletedVisits
    {
        [Key]
        public int UserDeletedVisitsID { get; set; }
        public string VisitId { get; set; }
        public int DaySerial { get; set; }
        public string Customer { get; set; }
        public string DeleteReason { get; set; }
        public string VisitObject { get; set; }
        public int UserId { get; set; }
        public DateTime? VisitCreatedAt { get; set; }
        public DateTime DeletedAt { get; set; }
    }
}
