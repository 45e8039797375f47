/*
 * Entity for the Alert table: the key AlertID, a seen flag and a seen time that cannot be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Alert")]
    public class Alert
    {
        [Key]
        public int AlertID { get; set; }
        public bool AlertSeen { get; set; }
        public DateTime AlertSeenAt { get; set; }
    }
}
