/*
 * Keyless result row for one user, holding userid, userfname and an IsOnline flag.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KHA_GetAllUsersForChat_Result
{
    public int userid { get; set; }
    public string userfname { get; set; }
    public bool IsOnline { get; set; }
}
