/*
 * Keyless row for one marquee text entry tied to a MarqueeId, with creator, creation time and an
 * isActive flag; only MarqueeDetailsID is non-nullable.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllMarqueeDetails_Result
{
    public int MarqueeDetailsID { get; set; }
    public int? MarqueeId { get; set; }
    public string? MarqueeData { get; set; }
    public int? CreatedBy { get; set; }
    public DateTime? CreatedAt { get; set; }
    public bool? isActive { get; set; }
}
