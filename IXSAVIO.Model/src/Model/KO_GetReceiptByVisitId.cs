/*
 * Keyless receipt row that combines visit-level fields with one test's code, name and price.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetReceiptByVisitId
{
    public string VisitId { get; set; }
    public int DaySerial { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    /// <summary>
    /// VisitDate is text. All money fields below are nullable doubles, so an absent amount reads
    /// null instead of 0.
    /// </summary>
    public string VisitDate { get; set; }
    public int TestCode { get; set; }
    public string TestName { get; set; }
    public double? TestPrice { get; set; }
    public double? VisitTotal { get; set; }
    public double? VisitDiscountValue { get; set; }
    public double? VisitOthers { get; set; }
    public double? VisitPaied { get; set; }
    public double? VisitLater { get; set; }
    public string UserCreatedBy { get; set; }
}
