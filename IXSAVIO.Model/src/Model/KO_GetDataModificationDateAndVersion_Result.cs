/*
 * Keyless name and value pair, with both Name and Data as nullable strings.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetDataModificationDateAndVersion_Result
{
    public string? Name { get; set; }
    public string? Data { get; set; }
}
