/*
 * Entity mapped to the REQ table, one row per document keyed by the string DOCID. It carries
 * customer identity and age fields, document and delivery dates with separate time strings, and
 * money columns such as THETOTAL, DISCVALUE, PAIED and REFUND. It also holds several Quest flags
 * and pairs of *_by user ids with *_at timestamps for printing, pulling, verifying, WhatsApp and
 * follow-up. REQDET and RESULT repeat DOCID, TID, SampleNo and DaySerial, but no navigation
 * property links them to this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("REQ")]
    public class REQ
    {
        /// <summary>
        /// [Key] makes DOCID the primary key, which keeps EF's naming convention from picking the
        /// decimal ID property below. A string key gets no generated value, so every new row needs
        /// DOCID set before saving.
        /// </summary>
        [Key]
        public string DOCID { get; set; }
        public int DaySerial { get; set; }
        public DateTime CREATED_AT { get; set; }
        public string CUSTCODE { get; set; }
        /// <summary>
        /// Quest1 to Quest3 and Quest7 are nullable and can hold an unset state; Quest4 to Quest6
        /// are plain bools and default to false on a new instance.
        /// </summary>
        public bool? Quest7 { get; set; }
        public bool Quest6 { get; set; }
        public bool Quest5 { get; set; }
        public string a44 { get; set; }
        /// <summary>
        /// Nullable pairs such as PRINTED_BY and PRINTED_AT accept NULL columns. Non-nullable value
        /// types such as CREATED_AT, DOCDATE or PULLSECOND need a non-NULL column, because EF
        /// cannot read NULL into them.
        /// </summary>
        public int? PRINTED_BY { get; set; }
        public DateTime? PRINTED_AT { get; set; }
        public int? computer_by { get; set; }
        public DateTime? computer_At { get; set; }
        public int? computerin_by { get; set; }
        public DateTime? computerin_At { get; set; }
        public double? LATER { get; set; }
        public int? delv { get; set; }
        public DateTime? delv_at { get; set; }
        public int CYEAR { get; set; }
        public int PID { get; set; }
        public int DOCSERIAL { get; set; }
        public string TID { get; set; }
        public long SampleNo { get; set; }
        public DateTime DOCDATE { get; set; }
        /// <summary>
        /// The time of day is kept in a separate string beside the DateTime DOCDATE, and DELVTIME
        /// sits beside DELVDATE the same way; nothing here fixes the string format.
        /// </summary>
        public string DOCTIME { get; set; }
        public DateTime DELVDATE { get; set; }
        public string DELVTIME { get; set; }
        public int? Y { get; set; }
        public int? M { get; set; }
        public int? D { get; set; }
        public int PureAge { get; set; }
        public bool PRINTED { get; set; }
        public bool? Quest1 { get; set; }
        public bool? Quest2 { get; set; }
        public bool? Quest3 { get; set; }
        public bool Quest4 { get; set; }
        public double? THEVALUE { get; set; }
        public double TESTCOUNT { get; set; }
        public string A1 { get; set; }
        public string A2 { get; set; }
        public string A3 { get; set; }
        public string A4 { get; set; }
        public int? ACCTYPE { get; set; }
        public double? AFTERDISC { get; set; }
        public int AGEUNIT { get; set; }
        public bool calling { get; set; }
        public string COMMENT { get; set; }
        public int CREATED_BY { get; set; }
        public string CUST { get; set; }
        public int CUSTAGE { get; set; }
        public double? CUSTAMOUNT { get; set; }
        public string CUSTNAME { get; set; }
        public int? WhatsApp_by { get; set; }
        public int? DEELID { get; set; }
        public double? CUSTRATE { get; set; }
        public int CUSTSERIAL { get; set; }
        public int CUSTSEX { get; set; }
        public double? DEELAMOUNT { get; set; }
        public double? DEELRATE { get; set; }
        public double? DISCRATE { get; set; }
        public double? DISCVALUE { get; set; }
        public int? DOCTORID { get; set; }
        public int DOCTYPE { get; set; }
        public bool DONE { get; set; }
        public int? LABID { get; set; }
        public double? PAIED { get; set; }
        public DateTime? MDOIFY_AT { get; set; }
        public int? MODIFY_BY { get; set; }
        public double? OTHERS { get; set; }
        public double? PAYID { get; set; }
        public int? PRICEID { get; set; }
        public int? pull { get; set; }
        public int PULLSECOND { get; set; }
        public DateTime? PullSecond_AT { get; set; }
        public int? pullsecond_by { get; set; }
        public int pullunder { get; set; }
        public DateTime? pullunder_AT { get; set; }
        public int? pullunder_BY { get; set; }
        public DateTime? pull_at { get; set; }
        public double? REFUND { get; set; }
        public int? SLSID { get; set; }
        public int? TARFID { get; set; }
        public double? THETOTAL { get; set; }
        public int? tzrf { get; set; }
        public DateTime? tzrf_at { get; set; }
        public bool VERFIY { get; set; }
        public DateTime? verfiy_at { get; set; }
        /// <summary>
        /// Verfiy_by is a non-nullable int while verfiy_at is nullable, so a row with no verify
        /// time still needs a number in Verfiy_by.
        /// </summary>
        public int Verfiy_by { get; set; }
        public DateTime? WhatsApp_At { get; set; }
        public decimal ID { get; set; }
        public int? FollowUpResult { get; set; }
        public int? FollowUp_by { get; set; }
        public DateTime? FollowUp_At { get; set; }
        public string FollowComment { get; set; }
        public string ProthComment { get; set; }
    }
}
