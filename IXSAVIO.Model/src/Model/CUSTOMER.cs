/*
 * Maps one row of the CUSTOMERS table for Entity Framework, with the string CUSTCODE as primary
 * key. EF Core does not generate string keys by default, so a code must be set before the row is
 * inserted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("CUSTOMERS")]
    public class CUSTOMER
    {
        [Key]
        public string CUSTCODE { get; set; }
        public string ename { get; set; }
        public string CUSTFNAME { get; set; }
        /// <summary>
        /// Non-nullable, so a customer saved without a birth date is stored as DateTime.MinValue,
        /// not NULL.
        /// </summary>
        public DateTime CUSTBIRTH { get; set; }
        public string CUSTNAT { get; set; }
        public string CUSTNAME { get; set; }
        /// <summary>
        /// Columns written only by the raw SQL updates of the customer business class.
        /// </summary>
        public string CUSTSNAME { get; set; }
        public string CUSTLNAME { get; set; }
        public string CUSTADD { get; set; }
        public string CUSTMOB { get; set; }
        public string CUSTTEL { get; set; }
        public string Card { get; set; }
        /// <summary>
        /// The only nullable number in the class; the other int columns read 0 when unset.
        /// </summary>
        public int? TITLEID { get; set; }
        public int PID { get; set; }
        public int CYEAR { get; set; }
        public int SERIAL { get; set; }
        public int CUSTSEX { get; set; }
        public int AGEUNIT { get; set; }
        public string CUSTMAIL { get; set; }
        public string CUSTWHATSAPP { get; set; }
        public bool IsWhatsAppCustomer { get; set; }
        public int CREATED_BY { get; set; }
        public DateTime CREATED_AT { get; set; }
    }
}
