/*
 * Keyless row for one price list, holding docid, docname, an active flag and its TestsCount.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_GetListOfPriceLists_Result
{
    public int docid { get; set; }
    public string docname { get; set; }
    public bool isActive { get; set; }
    public int TestsCount { get; set; }
}
