/*
 * Keyless row of three non-nullable integers: a Total per BranchID with an OrderBy value.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetALLStatisticsToPushEmail_Result
{
    public int Total { get; set; }
    public int BranchID { get; set; }
    public int OrderBy { get; set; }
}
