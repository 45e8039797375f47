/*
 * Entity mapped to the S_Store table; it exposes only its int key S_StoreID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Store")]
    public class S_Store
    {
        [Key]
        public int S_StoreID { get; set; }
    }
}
