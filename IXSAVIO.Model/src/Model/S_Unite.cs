/*
 * Entity mapped to the S_Unite table; it exposes only its int key S_UniteID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Unite")]
    public class S_Unite
    {
        [Key]
        public int S_UniteID { get; set; }
    }
}
