/*
 * Entity mapped to the S_OperationsDetails table; it exposes only the int primary key
 * S_OperationsDetailsID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_OperationsDetails")]
    public class S_OperationsDetails
    {
        [Key]
        public int S_OperationsDetailsID { get; set; }
    }
}
