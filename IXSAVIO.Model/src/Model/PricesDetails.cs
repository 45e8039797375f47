/*
 * Maps prices_det rows, each holding a docid, a test and its price figures; only netvalue is
 * nullable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("prices_det")]
    public class PricesDetails
    {
        public int docid { get; set; }
        /// <summary>
        /// Setting either TestId or testcode to 5 makes both read back 5, and saves 5 to the column
        /// testcode.
        /// </summary>
        [Column("testcode")]
        public int TestId { get; set; }
        // The old name (SettingsBLL) of the same column.
        [NotMapped]
        public int testcode { get => TestId; set => TestId = value; }
        public int RealTime { get; set; }
        public decimal? netvalue { get; set; }
        public int discrate { get; set; }
        public int discvalue { get; set; }
        public int testprice { get; set; }
    }
}
