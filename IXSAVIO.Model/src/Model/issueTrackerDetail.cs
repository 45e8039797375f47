/*
 * Entity mapped to the issueTrackerDetails table, plural, exposing only the int primary key
 * issueTrackerDetailID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("issueTrackerDetails")]
    public class issueTrackerDetail
    {
        [Key]
        public int issueTrackerDetailID { get; set; }
    }
}
