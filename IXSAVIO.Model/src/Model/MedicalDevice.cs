/*
 * Maps the MedicalDevices table by its int key MedicalDevicesID; Active is a flag that defaults to
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("MedicalDevices")]
    public class MedicalDevice
    {
        [Key]
        public int MedicalDevicesID { get; set; }
        public bool Active { get; set; }
    }
}
