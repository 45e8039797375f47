/*
 * Maps the PushEmails table, one email per row with its to, from, subject and message; isSended is
 * false unless set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("PushEmails")]
    public class PushEmails
    {
        [Key]
        public int EmailID { get; set; }
        public string EmailTo { get; set; }
        public string EmailMessage { get; set; }
        public string EmailSubject { get; set; }
        public string EmailFrom { get; set; }
        public bool isSended { get; set; }
    }
}
