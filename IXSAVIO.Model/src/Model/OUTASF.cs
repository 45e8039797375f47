/*
 * Entity for the OUTASF table linking a REQDETID to who created the row and when; every column is
 * non-nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("OUTASF")]
    public class OUTASF
    {
        public int id { get; set; }
        public int REQDETID { get; set; }
        public DateTime Created_AT { get; set; }
        public int Created_BY { get; set; }
    }
}
