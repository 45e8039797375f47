/*
 * Maps the CustomerComplaint table, exposing only its int primary key CustomerComplaintID to
 * Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CustomerComplaint")]
    public class CustomerComplaint
    {
        [Key]
        public int CustomerComplaintID { get; set; }
    }
}
