/*
 * Maps the PullSecondTests table, holding a Testcode with its TestCap text; no property is marked
 * [Key].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PullSecondTests")]
    public class PullSecondTest
    {
        public int Testcode { get; set; }
        public string TestCap { get; set; }
    }
}
