/*
 * Entity mapped to the QuickCodeFC table; each row holds a ConfigurationType, a CodePrefix, one
 * free Config1 string and an isActive flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("QuickCodeFC")]
    public class QuickCodeFC
    {
        [Key]
        public int QuickCodeConfigurationID { get; set; }
        public string ConfigurationType { get; set; }
        public string CodePrefix { get; set; }
        public string Config1 { get; set; }
        public bool isActive { get; set; }
    }
}
