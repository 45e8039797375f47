/*
 * Entity mapped to the SERVICES table; it exposes only its int key SERVICEID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("SERVICES")]
    public class SERVICE
    {
        [Key]
        public int SERVICEID { get; set; }
    }
}
