/*
 * Keyless query row holding one permission's id, code, name and details, with an IsGranted flag
 * that is never null.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model;

[Keyless]
public class AK_GetAllPermissionsAndUserGranted_Result
{
    public int PermissionID { get; set; }
    public string PermissionCode { get; set; }
    public string PermissionName { get; set; }
    public string PermissionDetails { get; set; }
    public bool IsGranted { get; set; }
}
