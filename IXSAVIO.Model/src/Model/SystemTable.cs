/*
 * Entity mapped to the SystemTables table; it exposes only the int primary key SystemTableID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("SystemTables")]
    public class SystemTable
    {
        [Key]
        public int SystemTableID { get; set; }
    }
}
