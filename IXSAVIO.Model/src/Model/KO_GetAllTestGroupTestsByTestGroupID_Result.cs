/*
 * Keyless row linking one test's TestCode and TestCap to a TestGroupID; both ids are non-nullable.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllTestGroupTestsByTestGroupID_Result
{
    public string? TestCap { get; set; }
    public int TestCode { get; set; }
    public int TestGroupID { get; set; }
}
