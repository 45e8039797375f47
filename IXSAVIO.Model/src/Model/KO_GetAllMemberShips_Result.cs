/*
 * Keyless row holding mebid and mebname; both columns may be NULL.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllMemberShips_Result
{
    public int? mebid { get; set; }
    public string? mebname { get; set; }
}
