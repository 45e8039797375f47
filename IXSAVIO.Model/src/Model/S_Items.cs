/*
 * Entity mapped to the S_Items table; it exposes only its int key S_ItemsID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Items")]
    public class S_Items
    {
        [Key]
        public int S_ItemsID { get; set; }
    }
}
