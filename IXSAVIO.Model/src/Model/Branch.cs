/*
 * Entity for the Pranches table; the Table attribute maps the Branch class to that name. PID is
 * the key, and the other columns hold the name, a main flag, priceID, BoxID, a start day serial,
 * the creator, and the create and modify times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Pranches")]
    public class Branch
    {
        [Key]
        public int PID { get; set; }
        public string PNAME { get; set; }
        public bool main { get; set; }
        public DateTime created_at { get; set; }
        public int priceID { get; set; }
        public int BoxID { get; set; }
        public int created_by { get; set; }
        public int StartDaySerial { get; set; }
        public DateTime modify_at { get; set; }
    }
}
