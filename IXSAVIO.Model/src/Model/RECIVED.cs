/*
 * Entity mapped to the RECIVED table; it exposes only its integer primary key RECIVEDID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("RECIVED")]
    public class RECIVED
    {
        [Key]
        public int RECIVEDID { get; set; }
    }
}
