/*
 * Keyless row linking a test, by TestCode and TestCap, to its ReportGroupName; every column is
 * nullable.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllReportGroupsDetails_Result
{
    public int? TestCode { get; set; }
    public string? TestCap { get; set; }
    public string? ReportGroupName { get; set; }
}
