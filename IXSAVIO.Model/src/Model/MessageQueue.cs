/*
 * Entity for one row of the MessageQueue table: a message body, a recipient, an optional image
 * URL, a channel, a type and a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("MessageQueue")]
    public class MessageQueue
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id { get; set; }
        public string MessageBody { get; set; }
        public string MessageTo { get; set; }
        public string ImageURL { get; set; }
        public int ChannelID { get; set; }
        /// <summary>
        /// Nullable bool, so a row can hold null, false or true here.
        /// </summary>
        public bool? IsSended { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int Type { get; set; }
    }
}
