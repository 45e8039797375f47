/*
 * Links users and permissions from both sides: adding permissions to a user or users to a
 * permission, listing the users of a permission, and listing one user's permissions, a call that
 * also takes the current user's id.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business
{
    public interface IUserPermissionsBLL
    {
        Task<AddPermissionsOnUserResponse> AddPermissionsOnUser(AddPermissionsOnUserRequest model);
        Task<AddUserOnPermissionsResponse> AddUsersOnPermission(AddUsersOnPermissionRequest model);
        List<KHA_GetAllUsersForPermissionGranted_Result> GetAllPermissionUsers(int PermissionId);
        List<AK_GetAllPermissionsAndUserGranted_Result> GetAllUserPermissions(int userid, int CurrentUserId);
    }
}
