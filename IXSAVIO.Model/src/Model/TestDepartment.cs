/*
 * Lookup entity for the departs table keyed by departCode; Tests is the inverse side of
 * Test.TestDepartment through Test.TestDepartmentId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("departs")]
    public class TestDepartment
    {
        [Key]
        public int departCode { get; set; }
        public string departName { get; set; }
        public bool isActive { get; set; }
        public virtual ICollection<Test> Tests { get; set; }
    }
}
