/*
 * Maps the CallCenterCallLevel table, exposing only its int primary key CallCenterCallLevelID to
 * Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CallCenterCallLevel")]
    public class CallCenterCallLevel
    {
        [Key]
        public int CallCenterCallLevelID { get; set; }
    }
}
