/*
 * Entity mapped to the REQDET table with an int key REQDETID. Each row pairs a TESTCODE and
 * TESTTYPE with a DOCID and repeats header fields also found on REQ, such as customer, dates, TID,
 * SampleNo and DaySerial.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("REQDET")]
    public class REQDET
    {
        [Key]
        public int REQDETID { get; set; }
        public int TESTCODE { get; set; }
        /// <summary>
        /// DOCID is a plain string with no navigation property, so loading the matching REQ takes
        /// an explicit join on DOCID.
        /// </summary>
        public string DOCID { get; set; }
        public int SLSID { get; set; }
        public int LABID { get; set; }
        public int ACCTYPE { get; set; }
        public int DEELID { get; set; }
        public int DOCTORID { get; set; }
        public int DOCTYPE { get; set; }
        public int D { get; set; }
        public int M { get; set; }
        public int Y { get; set; }
        public int AGEUNIT { get; set; }
        public int CUSTAGE { get; set; }
        public string CUSTCODE { get; set; }
        public int CYEAR { get; set; }
        public int PID { get; set; }
        public DateTime DEVDATE { get; set; }
        public string DELVTIME { get; set; }
        public string DOCTIME { get; set; }
        public DateTime DOCDATE { get; set; }
        public long SampleNo { get; set; }
        public string TID { get; set; }
        public int DaySerial { get; set; }
        public int TESTTYPE { get; set; }
        /// <summary>
        /// LabToLabId is the only nullable value type here; every other int, long and DateTime
        /// column must be non-NULL to load.
        /// </summary>
        public int? LabToLabId { get; set; }
    }
}
