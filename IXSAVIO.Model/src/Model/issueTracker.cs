/*
 * Entity mapped to the issueTracker table; it exposes only the int primary key issueTrackerID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("issueTracker")]
    public class issueTracker
    {
        [Key]
        public int issueTrackerID { get; set; }
    }
}
