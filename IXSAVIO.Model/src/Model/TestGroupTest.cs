/*
 * Entity for the TestGroupTests table that pairs a TestGroupID with a TestCode as plain ints,
 * without navigation properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TestGroupTests")]
    public class TestGroupTest
    {
        [Key]
        public int TestGroupTestID { get; set; }
        public int TestGroupID { get; set; }
        public int TestCode { get; set; }
    }
}
