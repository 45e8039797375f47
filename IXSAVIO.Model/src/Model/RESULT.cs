/*
 * Entity mapped to the RESULT table. Each row ties a TESTCODE to a DOCID and sample and repeats
 * customer and date fields. SAMPLE, RESULT and VERFIY by/at pairs record who handled each step and
 * when, and TESTORDER, TESTDEP and TESTPARENT are stored alongside.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("RESULT")]
    public class RESULT
    {
        [Key]
        public int RESULTID { get; set; }
        public string DOCID { get; set; }
        public string TID { get; set; }
        public int AGEUNIT { get; set; }
        public DateTime COLLECTDATE { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int CREATED_BY { get; set; }
        public int CUSTAGE { get; set; }
        public string CUSTCODE { get; set; }
        public int CUSTSEX { get; set; }
        public int CYEAR { get; set; }
        public int D { get; set; }
        public int M { get; set; }
        public int Y { get; set; }
        public int DaySerial { get; set; }
        public DateTime DOCDATE { get; set; }
        public bool DONE { get; set; }
        public DateTime DUEDATE { get; set; }
        public string Flag { get; set; }
        public int PID { get; set; }
        public int Report { get; set; }
        public string titre { get; set; }
        /// <summary>
        /// C# does not allow a member named RESULT inside class RESULT, so the value is held in
        /// RESULT1, which by convention maps to a column of that name.
        /// </summary>
        public string RESULT1 { get; set; }
        public int resTZRF { get; set; }
        public DateTime RESULT_AT { get; set; }
        public int RESULT_BY { get; set; }
        public int SAMPLEID { get; set; }
        /// <summary>
        /// SampleNo is nullable here, but every DateTime, VERFIY_AT included, is not; a NULL in any
        /// of those date columns cannot be read into this class.
        /// </summary>
        public long? SampleNo { get; set; }
        public DateTime SAMPLE_AT { get; set; }
        public int SAMPLE_BY { get; set; }
        public string SendBack { get; set; }
        public int TESTCODE { get; set; }
        public int TESTTYPE { get; set; }
        public int VACID { get; set; }
        public int TESTDEP { get; set; }
        public int TESTORDER { get; set; }
        public DateTime VERFIY_AT { get; set; }
        public int TESTPARENT { get; set; }
        public int TESTSTAT { get; set; }
        public bool VERFIY { get; set; }
        public int tslm { get; set; }
        public int VERFIY_BY { get; set; }
    }
}
