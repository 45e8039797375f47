/*
 * Keyless row with a docname and an integer docid; a NULL docid fails materialization.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllPriceLists_Result
{
    public string docname { get; set; }
    public int docid { get; set; }
}
