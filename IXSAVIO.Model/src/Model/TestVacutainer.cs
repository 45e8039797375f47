/*
 * Lookup entity for the vacutianers table keyed by vacID; Tests is the inverse of
 * Test.TestVacutainer through Test.TestVacutainerId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("vacutianers")]
    public class TestVacutainer
    {
        [Key]
        public int vacID { get; set; }
        public string vacName { get; set; }
        public bool isActive { get; set; }
        public virtual ICollection<Test> Tests { get; set; }
    }
}
