/*
 * Keyless row holding a page ID, its visit count and a nullable last-visit time.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KHA_LoadMost5PageVisit
{
    public int PageId { get; set; }
    public int VisitCount { get; set; }
    public DateTime? LastVisit { get; set; }
}
