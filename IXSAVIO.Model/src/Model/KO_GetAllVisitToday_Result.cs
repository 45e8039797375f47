/*
 * Keyless row for one visit of the day: customer name, code, sex, AGE as text and address, a
 * UserName, DaySerial and DOCID, Quest1 to Quest3 flags, DEELID and DOCTORID references, money
 * figures, and a test count with a Tests string.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllVisitToday_Result
{
    public string? CUSTNAME { get; set; }
    public string? UserName { get; set; }
    public int DaySerial { get; set; }
    public string? CUSTCODE { get; set; }
    public string? DOCID { get; set; }
    public int CUSTSEX { get; set; }
    public string? AGE { get; set; }
    public string? CUSTADD { get; set; }
    public bool? Quest1 { get; set; }
    public bool? Quest2 { get; set; }
    public string? A2 { get; set; }
    public double? OTHERS { get; set; }
    public bool? Quest3 { get; set; }
    public string? COMMENT { get; set; }
    public int? DEELID { get; set; }
    public int? DOCTORID { get; set; }
    /// <summary>
    /// Amounts are nullable doubles; lifted arithmetic such as THETOTAL - DISCVALUE gives null if
    /// either value is NULL.
    /// </summary>
    public double? THETOTAL { get; set; }
    public double? DISCRATE { get; set; }
    public double? DISCVALUE { get; set; }
    public double? AFTERDISC { get; set; }
    public double? PAIED { get; set; }
    public double? LATER { get; set; }
    public int? TestCount { get; set; }
    public string? Tests { get; set; }
}
