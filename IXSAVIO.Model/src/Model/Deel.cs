/*
 * Maps a Deels row keyed by int docid, with an int PriceID, an isActive flag and creation stamps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Deels")]
    public class Deel
    {
        [Key]
        public int docid { get; set; }
        public string docname { get; set; }
        public int PriceID { get; set; }
        public bool isActive { get; set; }
        public int? RowOrder { get; set; }
        /// <summary>
        /// Nullable decimal; it stays null when no ratio is stored.
        /// </summary>
        public decimal? RatioOnTotal { get; set; }
        public int created_by { get; set; }
        public DateTime created_at { get; set; }
        /// <summary>
        /// Both nullable, unlike the non-nullable created_by and created_at.
        /// </summary>
        public int? modify_by { get; set; }
        public DateTime? modify_at { get; set; }
    }
}
