/*
 * Declares only the int key DealExcludedFromStatisticsID; with no [Table] attribute, EF Core names
 * the table by convention.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class DealExcludedFromStatistics
    {
        [Key]
        public int DealExcludedFromStatisticsID { get; set; }
    }
}
