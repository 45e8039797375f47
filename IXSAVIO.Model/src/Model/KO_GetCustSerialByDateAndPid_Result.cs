/*
 * Keyless row returning a non-nullable num with a status string.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetCustSerialByDateAndPid_Result
{
    public int num { get; set; }
    public string status { get; set; }
}
