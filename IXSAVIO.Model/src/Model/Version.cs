/*
 * Entity for the Versions table that records a VersionNumber for each DataName. Inside this
 * namespace, Version means this class rather than System.Version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Versions")]
    public class Version
    {
        [Key]
        public int VersionID { get; set; }
        public string DataName { get; set; }
        public int VersionNumber { get; set; }
    }
}
