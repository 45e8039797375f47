/*
 * Keyless barcode row with the visit id and serial, the customer name, a long SampleNo, the VacId,
 * the tests text and a string VisitDate.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetVisitBarcodes
{
    public string VisitId { get; set; }
    public int DaySerial { get; set; }
    public string CustomerName { get; set; }
    public long SampleNo { get; set; }
    public int VacId { get; set; }
    public string Tests { get; set; }
    public string VisitDate { get; set; }
}
