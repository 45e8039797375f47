/*
 * Keyless row holding one nullable Customer string per result row.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetCustomerTop20ByName_Result
{
    public string? Customer { get; set; }
}
