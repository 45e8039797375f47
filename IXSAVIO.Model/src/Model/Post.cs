/*
 * Maps the Post table, exposing only its int primary key PostID to Entity Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Post")]
    public class Post
    {
        [Key]
        public int PostID { get; set; }
    }
}
