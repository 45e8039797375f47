/*
 * Entity mapped to the Unites table; it exposes only its int key UniteID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Unites")]
    public class Unite
    {
        [Key]
        public int UniteID { get; set; }
    }
}
