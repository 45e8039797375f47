/*
 * Keyless EF Core row for a visit result: customer name, file code, comment, contact numbers,
 * tests, a revision reason, a Printed flag and a Whatsapp value. EF Core reads it without tracking
 * or saving it.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class AK_Whatsapp_result
{
    public int DaySerial { get; set; }
    public string CustomerName { get; set; }
    public string FileCode { get; set; }
    public string Comment { get; set; }
    public string? VisitId { get; set; }
    public string CustomerId { get; set; }
    public string Telephone { get; set; }
    public string? Mobile { get; set; }
    public string? Tests { get; set; }
    public string? VisitRevisionReason { get; set; }
    /// <summary>
    /// DaySerial and Printed are non-nullable, so a NULL in either column fails materialization,
    /// unlike the nullable flags below.
    /// </summary>
    public bool Printed { get; set; }
    public int? Whatsapp { get; set; }
    public double? VisitLater { get; set; }
    public bool? IsAsafra { get; set; }
    public bool? IsCulture { get; set; }
}
