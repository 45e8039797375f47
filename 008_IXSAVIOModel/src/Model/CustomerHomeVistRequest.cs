using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CustomerHomeVistRequest")]
    public class CustomerHomeVistRequest
    {
        [Key]
        public int CustomerHomeVistRequestID { get; set; }
    }
}
