/*
 * Entity mapped to the users table and keyed by userid. It holds username and userpass, display
 * names in userfname and UserNameEn, LastBranchID and LastDrawerID, integer fields such as
 * MaxDisc, minPay and PriceList, the bool flags AADD, Amodify, Adelete, Aprint, paymodify, USERS
 * and CONFIG, and nullable created and modify audit pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("users")]
    public class user
    {
        [Key]
        public int userid { get; set; }
        public bool Active { get; set; }
        public string username { get; set; }
        public string userpass { get; set; }
        public int LastBranchID { get; set; }
        public int LastDrawerID { get; set; }
        public int MaxDisc { get; set; }
        public int PriceList { get; set; }
        public int boxcode { get; set; }
        public bool AADD { get; set; }
        public bool Amodify { get; set; }
        public bool Adelete { get; set; }
        public bool Aprint { get; set; }
        public int minPay { get; set; }
        public bool paymodify { get; set; }
        public bool USERS { get; set; }
        public bool CONFIG { get; set; }
        public string PC { get; set; }
        public int? created_by { get; set; }
        public DateTime? created_at { get; set; }
        public int? modify_by { get; set; }
        public DateTime? modify_at { get; set; }
        public int? rec { get; set; }
        public int PART { get; set; }
        public string userfname { get; set; }
        /// <summary>
        /// UserAppSettings is a free-form string, and nothing in this class constrains its content.
        /// </summary>
        public string UserAppSettings { get; set; }
        public string UserNameEn { get; set; }
    }
}
