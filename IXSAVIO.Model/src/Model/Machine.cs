/*
 * Maps the Machines table, exposing only its int primary key MachineID to Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Machines")]
    public class Machine
    {
        [Key]
        public int MachineID { get; set; }
    }
}
