/*
 * Maps a city to an int key and a name of at most 50 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace IXSAVIO.Model.Model
{
    public class city
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int citycode { get; set; }

        [StringLength(50)]
        public string? cityname { get; set; }
    }
}
