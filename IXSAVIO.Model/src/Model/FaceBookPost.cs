/*
 * Maps the FaceBookPosts table, exposing only its int primary key FaceBookPostID to Entity
 * Framework.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("FaceBookPosts")]
    public class FaceBookPost
    {
        [Key]
        public int FaceBookPostID { get; set; }
    }
}
