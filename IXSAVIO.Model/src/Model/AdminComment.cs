/*
 * Entity for the AdminComment table; only its key, AdminCommentID, is mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("AdminComment")]
    public class AdminComment
    {
        [Key]
        public int AdminCommentID { get; set; }
    }
}
