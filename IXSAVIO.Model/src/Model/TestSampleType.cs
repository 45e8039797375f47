/*
 * Lookup entity for the samples table keyed by sampleID; Tests is the inverse of
 * Test.TestSampleType through Test.TestSampleTypeId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("samples")]
    public class TestSampleType
    {
        [Key]
        public int sampleID { get; set; }
        public string sampleName { get; set; }
        public bool isActive { get; set; }
        public virtual ICollection<Test> Tests { get; set; }
    }
}
