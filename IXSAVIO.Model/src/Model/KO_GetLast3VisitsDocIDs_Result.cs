/*
 * Keyless row pairing a nullable DOCID with its non-nullable DOCDATE.
 */
using System;
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetLast3VisitsDocIDs_Result
{
    public string? DOCID { get; set; }
    public DateTime DOCDATE { get; set; }
}
