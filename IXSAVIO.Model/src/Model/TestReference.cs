/*
 * Entity mapped to the TestReference table; it exposes only the int primary key TestReferenceID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TestReference")]
    public class TestReference
    {
        [Key]
        public int TestReferenceID { get; set; }
    }
}
