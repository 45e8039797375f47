/*
 * Maps the KPICategoryItems table, exposing only its int primary key KPICategoryItemID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("KPICategoryItems")]
    public class KPICategoryItem
    {
        [Key]
        public int KPICategoryItemID { get; set; }
    }
}
