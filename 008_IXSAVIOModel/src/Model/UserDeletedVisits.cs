using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class UserDeletedVisits
    {
        [Key]
        public int UserDeletedVisitsID { get; set; }
    }
}
