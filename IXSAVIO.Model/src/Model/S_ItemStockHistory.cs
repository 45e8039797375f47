/*
 * Entity mapped to the S_ItemStockHistory table; it exposes only the int primary key
 * S_ItemStockHistoryID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_ItemStockHistory")]
    public class S_ItemStockHistory
    {
        [Key]
        public int S_ItemStockHistoryID { get; set; }
    }
}
