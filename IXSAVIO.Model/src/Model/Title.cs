/*
 * Lookup entity for the titels table with a TitleID key, a TitleName and an isActive flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("titels")]
    public class Title
    {
        [Key]
        public int TitleID { get; set; }
        public string TitleName { get; set; }
        public bool isActive { get; set; }
    }
}
