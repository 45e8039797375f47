/*
 * Maps the CustomerDataChangeRequset table for Entity Framework, declaring only its int primary
 * key CustomerDataChangeRequsetID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CustomerDataChangeRequset")]
    public class CustomerDataChangeRequset
    {
        [Key]
        public int CustomerDataChangeRequsetID { get; set; }
    }
}
