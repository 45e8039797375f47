/*
 * Holds a double Points value for a CUSTCODE. With no [Table] attribute, EF Core chooses the table
 * name by convention.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class CasherPoint
    {
        [Key]
        public int CasherPointID { get; set; }
        public string CUSTCODE { get; set; }
        public double Points { get; set; }
    }
}
