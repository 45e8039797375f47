/*
 * Keyless row for one visit, with its customer, doctor, test text and amounts. The three amounts
 * are nullable doubles, so a missing figure reads null, not 0.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KHA_GetAllVisitsByDeelIDInRange_Result
{
    public string DOCID { get; set; }
    public int DaySerial { get; set; }
    public DateTime DOCDATE { get; set; }
    public string CUSTCODE { get; set; }
    public string CUSTNAME { get; set; }
    public string DoctorName { get; set; }
    public string Tests { get; set; }
    public double? THETOTAL { get; set; }
    public double? DEELAMOUNT { get; set; }
    public double? CUSTAMOUNT { get; set; }
}
