/*
 * Keyless row tying a user permission record to a permission with its name, details, code and an
 * isAcive flag; both ids are non-nullable.
 */
using Microsoft.EntityFrameworkCore;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.Model;
[Keyless]
public class KO_GetAllUserPermissions_Result
{
    public int UserPermissionsID { get; set; }
    public int PermissionID { get; set; }
    public string? PermissionName { get; set; }
    public string? PermissionDetails { get; set; }
    public bool? isAcive { get; set; }
    public string? PermissionCode { get; set; }
}
