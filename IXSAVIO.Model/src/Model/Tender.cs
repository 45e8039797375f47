/*
 * Entity mapped to the Tenders table; it exposes only its int key TenderID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Tenders")]
    public class Tender
    {
        [Key]
        public int TenderID { get; set; }
    }
}
