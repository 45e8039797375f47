/*
 * Keyless query row for a visit's sampling: the day serial, the visit, the customer and a Tests
 * text, then three pull stages that each have a nullable user id and time.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_SamplingData_Result
{
    public int DaySerial { get; set; }
    public string VisitId { get; set; }
    public DateTime VisitDate { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public string Tests { get; set; }
    public int? PullBy { get; set; }
    public DateTime? PullAt { get; set; }
    /// <summary>
    /// NeedPullSecond is never null, while the second pull's user and time may be null.
    /// </summary>
    public bool NeedPullSecond { get; set; }
    public int? PullSecondBy { get; set; }
    public DateTime? PullSecondAt { get; set; }
    public int? PullUnderBy { get; set; }
    public DateTime? PullUnderAt { get; set; }
}
