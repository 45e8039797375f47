/*
 * Entity mapped to the TestUnitType table; it exposes only the int primary key TestUnitTypeID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TestUnitType")]
    public class TestUnitType
    {
        [Key]
        public int TestUnitTypeID { get; set; }
    }
}
