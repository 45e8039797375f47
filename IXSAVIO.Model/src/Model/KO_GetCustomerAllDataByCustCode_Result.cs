/*
 * Keyless row combining a customer's full record with extra details: title and member names, AGE
 * text, doctor of the last and of the most frequent visit, a TypeNumber, and visit and later
 * counts.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetCustomerAllDataByCustCode_Result
{
    public string? TITELNAME { get; set; }
    public string? MEMBERNAME { get; set; }
    public string? AGE { get; set; }
    public string? DOCTORLASTVISIT  { get; set; }
    public string? DOCTORMOSTVISIT { get; set; }
    public string? TypeNumber { get; set; }

    /// <summary>
    /// ID, PID, CYEAR, SERIAL, TITLEID, CUSTSEX, AGEUNIT and the CREATED and MODIFY audit fields
    /// are non-nullable, so a NULL in any of them fails materialization.
    /// </summary>
    public decimal ID { get; set; }
    public string? CUSTCODE { get; set; }
    public int PID { get; set; }
    public int CYEAR { get; set; }
    public int SERIAL { get; set; }
    public int TITLEID { get; set; }
    public string? CUSTFNAME { get; set; }
    public string? CUSTSNAME { get; set; }
    public string? CUSTLNAME { get; set; }
    public string? CUSTNAME { get; set; }
    public string? ENAME { get; set; }
    public int CUSTSEX { get; set; }
    /// <summary>
    /// CUSTBIRTH is a string, not a DateTime, stored alongside the text AGE and the AGEUNIT
    /// integer.
    /// </summary>
    public string? CUSTBIRTH { get; set; }
    public int AGEUNIT { get; set; }
    public string? CUSTCITY { get; set; }
    public string? CUSTADD { get; set; }
    public string? CUSTTEL { get; set; }
    public string? CUSTMOB { get; set; }
    public string? CUSTGRP { get; set; }
    public string? CUSTNAT { get; set; }
    public string? CUSTMAIL { get; set; }
    public string? CUSTPASS { get; set; }
    public bool? CARD { get; set; }
    public int CREATED_BY { get; set; }
    public DateTime CREATED_AT { get; set; }
    public int MODIFY_BY { get; set; }
    public DateTime MODIFY_AT { get; set; }
    
    /// <summary>
    /// VISITCOUNT and LATERCOUNT are nullable; VISITCOUNT is an int while LATERCOUNT is a double.
    /// </summary>
    public int? VISITCOUNT { get; set; }
    public double? LATERCOUNT { get; set; }
}
