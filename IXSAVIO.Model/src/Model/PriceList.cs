/*
 * Maps the prices table with an int docid key, a docname and an isActive flag that defaults to
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("prices")]
    public class PriceList
    {
        [Key]
        public int docid { get; set; }
        public string docname { get; set; }
        public bool isActive { get; set; }
    }
}
