/*
 * Holds a flat customer record: name parts, contact fields, birth date, a card flag and audit
 * columns. It does not derive from FixedDataInRequest, so it has no CurrentUserId, and its
 * CREATED_BY and MODIFY_BY are plain ints.
 */
using IXSAVIO.Model.Model;
using System;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class CustomerRequestViewModel
    {
        public decimal ID { get; set; }
        public string CUSTCODE { get; set; }
        public int PID { get; set; }
        public int CYEAR { get; set; }
        public int SERIAL { get; set; }
        public int TITLEID { get; set; }
        public string CUSTFNAME { get; set; }
        public string CUSTSNAME { get; set; }
        public string CUSTLNAME { get; set; }
        public string CUSTNAME { get; set; }
        public string ename { get; set; }
        public int CUSTSEX { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted birth date becomes DateTime.MinValue instead of null.
        /// </summary>
        public DateTime CUSTBIRTH { get; set; }
        public int AGEUNIT { get; set; }
        public string CUSTCITY { get; set; }
        public string CUSTADD { get; set; }
        public string CUSTTEL { get; set; }
        public string CUSTMOB { get; set; }
        public string CUSTGRP { get; set; }
        public string CUSTNAT { get; set; }
        public string CUSTMAIL { get; set; }
        public string CUSTPASS { get; set; }
        /// <summary>
        /// card has three states: true, false, or null when not sent.
        /// </summary>
        public bool? card { get; set; }
        public int CREATED_BY { get; set; }
        public DateTime CREATED_AT { get; set; }
        public int MODIFY_BY { get; set; }
        public DateTime MODIFY_AT { get; set; }
    }
}
