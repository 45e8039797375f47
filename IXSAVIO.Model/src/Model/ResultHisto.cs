/*
 * Entity mapped to the ResultHisto table; it exposes only the int primary key ResultHistoID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ResultHisto")]
    public class ResultHisto
    {
        [Key]
        public int ResultHistoID { get; set; }
    }
}
