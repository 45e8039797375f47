/*
 * Keyless summary row of cash totals: income, out, in drawer, and cash or paid amounts split into
 * new visit, old visit, visit and other.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetCashers_Result
{
    /// <summary>
    /// Every total is a nullable double, so a missing figure reads as null, not zero.
    /// </summary>
    public double? Allincome { get; set; }
    public double? Allout { get; set; }
    public double? AllInDrawer { get; set; }
    public double? AllCashNewVisit { get; set; }
    public double? AllCashOldVisit { get; set; }
    public double? AllPaiedVisit { get; set; }
    public double? AllPaiedOther { get; set; }
    public double? AllCashOther { get; set; }
}
