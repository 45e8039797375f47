/*
 * Maps the CallCenter table by its int key CallCenterID; CallFinished is a plain flag that
 * defaults to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CallCenter")]
    public class CallCenter
    {
        [Key]
        public int CallCenterID { get; set; }
        public bool CallFinished { get; set; }
    }
}
