/*
 * Entity for the WaitingCustomer table with a customer code and name, an ActionType string, an
 * isActive flag and a nullable iSCustomerComeBefor that can stay unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("WaitingCustomer")]
    public class WaitingCustomer
    {
        [Key]
        public int WaitingCustomerID { get; set; }
        public bool isActive { get; set; }
        public bool? iSCustomerComeBefor { get; set; }
        public string Custcode { get; set; }
        public string Custname { get; set; }
        public string ActionType { get; set; }
    }
}
