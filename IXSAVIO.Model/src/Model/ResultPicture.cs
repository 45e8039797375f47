/*
 * Entity mapped to the ResultPictures table; it exposes only the int primary key ResultPictureID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("ResultPictures")]
    public class ResultPicture
    {
        [Key]
        public int ResultPictureID { get; set; }
    }
}
