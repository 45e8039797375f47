/*
 * Keyless row for one visit, with its day serial, date, test count and nullable money totals;
 * TESTCOUNT is read as a double.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetCustomerVisitsByCustCode
{
    public string DOCID { get; set; }
    public int DaySerial { get; set; }
    public DateTime DOCDATE { get; set; }
    public double TESTCOUNT { get; set; }
    public double? THETOTAL { get; set; }
    public double? PAIED { get; set; }
    public double? LATER { get; set; }
}
