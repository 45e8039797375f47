/*
 * Keyless query row with a search code string, a search type and an optional creation time.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_GetLastSearchsForUser_Result
{
    public string QuicCodeString { get; set; }
    public int SearchType { get; set; }
    public DateTime? CreatedAt { get; set; }
}
