/*
 * Entity mapped to the ReciverEmail table. It holds an address in ReviverEmail, an isActive flag
 * and four independent audience flags, and any combination of those flags may be true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ReciverEmail")]
    public class ReciverEmail
    {
        [Key]
        public int ReciverEmailID { get; set; }
        public bool isActive { get; set; }
        public bool isAdmin { get; set; }
        public bool isCustomer { get; set; }
        public bool isDoctor { get; set; }
        public bool isUser { get; set; }
        public string ReviverEmail { get; set; }
    }
}
