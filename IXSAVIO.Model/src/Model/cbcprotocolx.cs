/*
 * Entity mapped to the cbcprotocolx table; it exposes only the int primary key cbcprotocolxID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("cbcprotocolx")]
    public class cbcprotocolx
    {
        [Key]
        public int cbcprotocolxID { get; set; }
    }
}
