/*
 * Reads and writes a user's stored app-settings value and lists the user's last operations, each
 * call opening and disposing its own database context on the base connection string. Login add-ons
 * are handed to SecuirtyBLL, which calls back into GetUserAppSettings here.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty
{
    public class ProfileBLL : IXSAVIOBaseBLL, IProfileBLL
    {
        public ProfileBLL(string LabID) : base(LabID)
        {
        }

        public async Task<UpdateUserAppSettingsResponse> UpdateUserAppSettings(UpdateUserAppSettingsRequest model, int userId)
        {
            await using var db = new MELMEBEXContext(base.conString);
            // Single throws when no user, or more than one, has this id, so an unknown id surfaces
            // as an exception rather than a failed response.
            var user = db.users.Single(x => x.userid == userId);
            user.UserAppSettings = model.UserAppSettings;
            var Result = await db.SaveChangesAsync();
            // SaveChangesAsync returns the number of rows written, so saving a value equal to the
            // stored one can yield 0 and report failure.
            return Result > 0 ? new UpdateUserAppSettingsResponse("success") : new UpdateUserAppSettingsResponse("faild");
        }

        public async Task<GetUserAppSettingsResponse> GetUserAppSettings(int userId)
        {
            await using var db = new MELMEBEXContext(base.conString);
            var user = await db.users.SingleAsync(x => x.userid == userId);
            return new GetUserAppSettingsResponse(user.UserAppSettings);
        }

        public Task<LoginResponseAddon> LoadAllLoginAddons(int userId) => new SecuirtyBLL(BaseLabID).LoadAllLoginAddons(userId);

        public List<AK_GetLastOperationForUser_Result> GetLastOperationForUser(int userId)
        {
            using var db = new MELMEBEXContext(base.conString);
            return db.AK_GetLastOperationForUser(userId);
        }
    }
}
