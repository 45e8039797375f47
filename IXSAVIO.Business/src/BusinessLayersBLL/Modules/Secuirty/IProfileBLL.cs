/*
 * Declares per-user profile calls, each keyed by a user id: reading and updating app settings,
 * loading login add-ons, and listing the user's last operations, which is the only synchronous
 * call.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty
{
    public interface IProfileBLL
    {
        Task<GetUserAppSettingsResponse> GetUserAppSettings(int userId);
        Task<UpdateUserAppSettingsResponse> UpdateUserAppSettings(UpdateUserAppSettingsRequest model,int userId);
        Task<LoginResponseAddon> LoadAllLoginAddons(int userId);
        List<AK_GetLastOperationForUser_Result> GetLastOperationForUser(int userId);
    }
}
