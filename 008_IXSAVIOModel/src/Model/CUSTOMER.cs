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
        public int? TITLEID { get; set; }
    }
}
