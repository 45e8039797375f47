/*
 * Maps KPICategory rows with an int key, a name and a nullable KPITotalPoints that stays null
 * rather than 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("KPICategory")]
    public class KPICategory
    {
        [Key]
        public int KPICategoryID { get; set; }
        public string KPICategoryName { get; set; }
        public int? KPITotalPoints { get; set; }
    }
}
