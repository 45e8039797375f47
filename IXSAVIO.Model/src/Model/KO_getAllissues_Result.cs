/*
 * Keyless EF Core row that combines an issue with a user record. The issue columns run from
 * issueTrackerId to periority and are mostly nullable; the rest mirror user columns, including
 * permissions as nullable bools, discount and payment limits as decimals, and audit fields.
 * Active, store, userid, created_by and created_at are non-nullable, so a null in any of them
 * fails the read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_getAllissues_Result
    {
        public int issueTrackerId { get; set; }
        public string issueTitle { get; set; }
        public string issueDescription { get; set; }
        public int? statusid { get; set; }
        public bool? isDeleted { get; set; }
        public int? createdby { get; set; }
        public DateTime? createdat { get; set; }
        public int? periority { get; set; }
        public int userid { get; set; }
        public string username { get; set; }
        public string userfname { get; set; }
        public string userpass { get; set; }
        public decimal? MaxDisc { get; set; }
        public int? PriceList { get; set; }
        public int? boxcode { get; set; }
        public bool? AADD { get; set; }
        public bool? Amodify { get; set; }
        public bool? Adelete { get; set; }
        public bool? Aprint { get; set; }
        public decimal? minPay { get; set; }
        public bool? paymodify { get; set; }
        public bool? USERS { get; set; }
        public bool? CONFIG { get; set; }
        public bool Active { get; set; }
        public string PC { get; set; }
        /// <summary>
        /// These audit columns belong to the user part; the issue keeps its own createdby and
        /// createdat.
        /// </summary>
        public int created_by { get; set; }
        public DateTime created_at { get; set; }
        public int? modify_by { get; set; }
        public DateTime? modify_at { get; set; }
        public int? rec { get; set; }
        public int? c1 { get; set; }
        public int? c2 { get; set; }
        public int? PcID { get; set; }
        public int? PART { get; set; }
        public int? ustat { get; set; }
        public bool store { get; set; }
        public int? LastBranchID { get; set; }
        public int? LastDrawerID { get; set; }
    }
}
