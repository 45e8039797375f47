/*
 * Keyless row with a non-nullable num and a status string, shaped like the other serial results.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDocSerialByYear_Result
{
    public int num { get; set; }
    public string status { get; set; }
}
