/*
 * Declares permission calls: adding a permission, checking whether a permission code exists, and
 * synchronously listing all permissions.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Threading.Tasks;

namespace IXSAVIO.Business
{
    public interface IPermissionsBLL
    {
        Task<AddPermissionsResponse> AddingNewPermission(AddPermissionsRequest model);
        Task<CheckPermissionCodeExistResponse> CheckPermissionCodeExist(CheckPermissionCodeExistRequest model);
        System.Collections.Generic.List<A_Permission> GetAllPermissions();
    }
}
