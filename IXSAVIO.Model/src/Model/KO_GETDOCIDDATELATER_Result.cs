/*
 * Keyless, untracked row holding a docid, its non-nullable docdate and a nullable later value.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GETDOCIDDATELATER_Result
{
    public DateTime docdate { get; set; }
    public string docid { get; set; }
    public double? later { get; set; }
}
