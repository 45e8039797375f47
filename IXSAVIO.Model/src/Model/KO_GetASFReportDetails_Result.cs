/*
 * Keyless report row with DaySerial, a decimal ID, DOCDATE, customer age and name, TestName and
 * realtime; every numeric and date column is non-nullable.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetASFReportDetails_Result
{
    public int DaySerial { get; set; }
    public decimal ID { get; set; }
    public DateTime DOCDATE { get; set; }
    public int custage { get; set; }
    public string CUSTNAME { get; set; }
    public string TestName { get; set; }
    public int realtime { get; set; }
}
