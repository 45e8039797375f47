/*
 * Entity for the TestsExcludedFromTestPrice table. Each row pairs a TestCode with a PriceListID
 * and records the creating user and date, using plain ints and no navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("TestsExcludedFromTestPrice")]
    public class TestsExcludedFromTestPrice
    {
        [Key]
        public int TestsExcludedFromTestPriceID { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int PriceListID { get; set; }
        public int TestCode { get; set; }
    }
}
