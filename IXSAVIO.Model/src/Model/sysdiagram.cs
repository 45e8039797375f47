/*
 * Entity mapped to the sysdiagrams table; it exposes only the int primary key sysdiagramID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("sysdiagrams")]
    public class sysdiagram
    {
        [Key]
        public int sysdiagramID { get; set; }
    }
}
