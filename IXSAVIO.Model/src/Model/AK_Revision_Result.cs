/*
 * Keyless query row for one visit: the day serial, the string visit id, the visit date, the
 * branch, the customer code and name, and a Tests text. It also holds who marked the result ready
 * and when (both nullable), and a revision reason.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_Revision_Result
{
    public int DaySerial { get; set; }
    public string VisitId { get; set; }
    public DateTime VisitDate { get; set; }
    public int BranchId { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public string Tests { get; set; }
    public int? ResultReadyBy { get; set; }
    public DateTime? ResultReadyAt { get; set; }
    public string RevisionReason { get; set; }
}
