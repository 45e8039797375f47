/*
 * Maps the ComputerDevices table by its int key ID; IsActive is a non-nullable flag that defaults
 * to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ComputerDevices")]
    public class ComputerDevice
    {
        [Key]
        public int ID { get; set; }
        public bool IsActive { get; set; }
    }
}
