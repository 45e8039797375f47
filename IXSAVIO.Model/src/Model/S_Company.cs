/*
 * Entity mapped to the S_Company table; it exposes only the int primary key S_CompanyID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("S_Company")]
    public class S_Company
    {
        [Key]
        public int S_CompanyID { get; set; }
    }
}
