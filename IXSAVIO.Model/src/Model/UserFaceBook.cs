/*
 * Entity mapped to the UserFaceBook table; it exposes only the int primary key UserFaceBookID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("UserFaceBook")]
    public class UserFaceBook
    {
        [Key]
        public int UserFaceBookID { get; set; }
    }
}
