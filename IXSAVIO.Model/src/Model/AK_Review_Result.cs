/*
 * Keyless query row for one visit: the day serial, the string visit id, the visit date, the
 * branch, the customer code and name, and a Tests text. It also holds who printed it and when
 * (both nullable), a revision reason and a nullable VisitLater value.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_Review_Result
{
    public int DaySerial { get; set; }
    public string VisitId { get; set; }
    public DateTime VisitDate { get; set; }
    public int BranchId { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public string Tests { get; set; }
    public int? PrintedBy { get; set; }
    public DateTime? PrintedAt { get; set; }
    public string RevisionReason { get; set; }
    public double? VisitLater { get; set; }
}
