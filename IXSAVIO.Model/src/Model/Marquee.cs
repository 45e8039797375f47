/*
 * Maps the Marquee table by its int MarqueeId, with an isActive flag that defaults to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Marquee")]
    public class Marquee
    {
        [Key]
        public int MarqueeId { get; set; }
        public bool isActive { get; set; }
    }
}
