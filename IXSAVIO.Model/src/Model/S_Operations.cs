/*
 * Entity mapped to the S_Operations table; it exposes only the int primary key S_OperationsID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Operations")]
    public class S_Operations
    {
        [Key]
        public int S_OperationsID { get; set; }
    }
}
