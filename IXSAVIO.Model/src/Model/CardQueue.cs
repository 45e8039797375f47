/*
 * Maps the CardQueue table, with one card per row holding its name, code and membership text;
 * IsPrinted defaults to false for new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CardQueue")]
    public class CardQueue
    {
        [Key]
        public int ID { get; set; }
        public bool IsPrinted { get; set; }
        public string cardName { get; set; }
        public string cardCode { get; set; }
        public string cardMembership { get; set; }
    }
}
