/*
 * Maps MarqueeDetails rows, each tied by an int MarqueeId to a Marquee and carrying its own
 * isActive flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("MarqueeDetails")]
    public class MarqueeDetail
    {
        [Key]
        public int MarqueeDetailsID { get; set; }
        public int MarqueeId { get; set; }
        public bool isActive { get; set; }
    }
}
