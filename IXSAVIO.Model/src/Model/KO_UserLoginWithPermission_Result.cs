/*
 * Keyless row holding a user's UserId, Userfname and one PermissionCode string.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class KO_UserLoginWithPermission_Result
{
    public int UserId { get; set; }
    public string Userfname { get; set; }
    public string PermissionCode { get; set; }
}
