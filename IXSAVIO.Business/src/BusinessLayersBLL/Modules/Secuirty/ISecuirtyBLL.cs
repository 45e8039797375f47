/*
 * Login contract: it checks credentials for a domain into a key/value result, and it loads a
 * user's login addons by user id.
 */
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty
{
    public interface ISecuirtyBLL
    {
        Dictionary<string, object> LoginWithPermission(LoginRequest model, string domain);
        Task<LoginResponseAddon> LoadAllLoginAddons(int userId);
    }
}
