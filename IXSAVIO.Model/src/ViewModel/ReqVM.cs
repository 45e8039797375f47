/*
 * Carries one record's columns as plain properties, together with its REQDET detail rows, a doctor
 * name and a MainSettings branch and drawer pair. Nullable types mark columns that may be absent.
 * Non-nullable value types instead fall back to 0, false or DateTime.MinValue when a sender omits
 * them. Money amounts are double? values, and several steps come with matching ..._BY and ..._AT
 * columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel
{
    public class ReqVM
    {

        /// <summary>
        /// Identity marks ID as generated by the database on insert, and Column stores the decimal
        /// as the numeric column type; both take effect only where Entity Framework maps this
        /// class.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "numeric")]
        public decimal ID { get; set; }
        public int CYEAR { get; set; }
        public int PID { get; set; }
        public long DOCSERIAL { get; set; }
        public string DOCID { get; set; }
        public string TID { get; set; }
        public long? SampleNo { get; set; }
        public int DaySerial { get; set; }

        public int CUSTSERIAL { get; set; }
        /// <summary>
        /// DOCDATE and DELVDATE are non-nullable, so an omitted value arrives as DateTime.MinValue
        /// rather than null. The times are kept apart as strings in DOCTIME and DELVTIME.
        /// </summary>
        public DateTime DOCDATE { get; set; }
        public string DOCTIME { get; set; }
        public DateTime DELVDATE { get; set; }
        public string DELVTIME { get; set; }
        public int? PRICEID { get; set; }
        public string CUSTCODE { get; set; }
        public int CUSTSEX { get; set; }
        public int CUSTAGE { get; set; }
        public int AGEUNIT { get; set; }

        public int? D { get; set; }
        public int? M { get; set; }
        public int? Y { get; set; }
        public double? PureAge { get; set; }
        public int DOCTYPE { get; set; }
        public int? DOCTORID { get; set; }
        public int? DEELID { get; set; }
        public int? ACCTYPE { get; set; }

        public int? TARFID { get; set; }
        public string CUST { get; set; }
        public string CUSTNAME { get; set; }
        public int? LABID { get; set; }
        public int? SLSID { get; set; }


        /// <summary>
        /// Each amount is double?, so null (not sent) stays distinct from 0. Nothing in this class
        /// derives one amount from another, for example AFTERDISC from THETOTAL.
        /// </summary>
        public double? CUSTAMOUNT { get; set; }

        public double? CUSTRATE { get; set; }

        public double? DEELAMOUNT { get; set; }

        public double? DEELRATE { get; set; }

        public double? THETOTAL { get; set; }

        public double? DISCVALUE { get; set; }
        public double? DISCRATE { get; set; }
        public double? AFTERDISC { get; set; }
        public double? OTHERS { get; set; }
        public double? THEVALUE { get; set; }
        public double? REFUND { get; set; }
        public double? PAIED { get; set; }
        public double? LATER { get; set; }
        public double? PAYID { get; set; }
        public double? TESTCOUNT { get; set; }
        public string COMMENT { get; set; }
        /// <summary>
        /// Quest1 to Quest7 are three-state flags: true, false or null.
        /// </summary>
        public bool? Quest1 { get; set; }
        public bool? Quest2 { get; set; }
        public bool? Quest3 { get; set; }
        public bool? Quest4 { get; set; }
        public bool? Quest5 { get; set; }
        public bool? Quest6 { get; set; }
        public bool? Quest7 { get; set; }
        public string A1 { get; set; }
        public string A2 { get; set; }
        public string A3 { get; set; }
        public string A4 { get; set; }
        /// <summary>
        /// DONE, VERFIY, PRINTED and calling are plain bools, so they read false when not set.
        /// </summary>
        public bool DONE { get; set; }
        public bool VERFIY { get; set; }
        public bool PRINTED { get; set; }

        public bool calling { get; set; }

        /// <summary>
        /// The nullable ..._BY and ..._AT pairs, such as PRINTED_BY with PRINTED_AT, stay null when
        /// unset.
        /// </summary>
        public int? PRINTED_BY { get; set; }

        public DateTime? PRINTED_AT { get; set; }

        /// <summary>
        /// Unlike the other _BY and _AT columns, CREATED_BY and CREATED_AT are non-nullable, so
        /// they default to 0 and DateTime.MinValue.
        /// </summary>
        public int CREATED_BY { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int? MODIFY_BY { get; set; }

        public DateTime? MDOIFY_AT { get; set; }

        public int? Verfiy_by { get; set; }

        public DateTime? verfiy_at { get; set; }

        public string a44 { get; set; }

        public int? delv { get; set; }

        public int? tzrf { get; set; }

        public DateTime? tzrf_at { get; set; }

        public DateTime? delv_at { get; set; }
        public int? pull { get; set; }

        public DateTime? pull_at { get; set; }

        /// <summary>
        /// pullunder and PULLSECOND are non-nullable ints, unlike pull, so they read 0 rather than
        /// null when unset.
        /// </summary>
        public int pullunder { get; set; }

        public int PULLSECOND { get; set; }

        public DateTime? PullSecond_AT { get; set; }

        public int? pullunder_BY { get; set; }

        public DateTime? pullunder_AT { get; set; }
        public int? pullsecond_by { get; set; }
        public int? computer_by { get; set; }
        public int? computerin_by { get; set; }
        public int? WhatsApp_by { get; set; }


        /// <summary>
        /// DoctorName, VisitDetails and settings start null; nothing in this class creates them.
        /// </summary>
        public string DoctorName { get; set; }
        public ICollection<REQDET> VisitDetails { get; set; }
        public MainSettings settings { get; set; }
    }
    /// <summary>
    /// Holds only a branch and drawer ID pair, and both default to 0.
    /// </summary>
    public class MainSettings
    {
        public int BranchID { get; set; }
        public int DrawerID { get; set; }
    }

}
