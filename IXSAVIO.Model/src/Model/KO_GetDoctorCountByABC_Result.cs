/*
 * Keyless row holding one string Value column per returned row.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDoctorCountByABC_Result
{
    public string Value { get; set; }
}
