/*
 * Entity for the Antibiotic table; only its key, AntibioticID, is mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Antibiotic")]
    public class Antibiotic
    {
        [Key]
        public int AntibioticID { get; set; }
    }
}
