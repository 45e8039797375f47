/*
 * Keyless chart point: a VisitCount for a DateDay held as a string.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetChartDataPer_Result
{
    public int VisitCount { get; set; }
    public string DateDay { get; set; }
}
