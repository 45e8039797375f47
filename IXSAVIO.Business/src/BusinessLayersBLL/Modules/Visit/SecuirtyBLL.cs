/*
 * Authenticates a user by turning the rows of the Login stored procedure into a key/value
 * dictionary, and LoginWithPermission then checks that the requested domain appears among those
 * keys before returning it. A failed login yields an empty dictionary, while a login lacking the
 * domain yields a dictionary holding only Error_Domain. LoadAllLoginAddons gathers the user's app
 * settings and WhatsApp templates into one response.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class SecuirtyBLL : IXSAVIOBaseBLL, ISecuirtyBLL
    {
        public SecuirtyBLL(string LabID) : base(LabID)
        {

        }

        public Dictionary<string, object> LoginWithPermission(LoginRequest model, string domain)
        {
            var result = Login(model.username, model.password);
            if (result.Count > 0)
            {
                // The domain counts as granted when it is any key of the login dictionary,
                // including the permission names that Login turns into keys.
                if (result.TryGetValue(domain, out _))
                {
                    // Add throws if the login rows already produced an IsDesktop key.
                    result.Add("IsDesktop", model.IsDesktop);
                    return result;
                }
                else
                {
                    result = new Dictionary<string, object>();
                    result.Add("Error_Domain", 0);
                    return result;
                }

            }
            else
            {
                result = new Dictionary<string, object>();
                return result;
            }
        }

        public Dictionary<string, object> Login(string username, string password)
        {
            using (MELMEBEXContext db = new MELMEBEXContext(conString))
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                var r = db.Login(username, password).ToList();
                for (int i = 0; i < r.Count; i++)
                {
                    // A Permission row becomes an entry keyed by its Value and set to true, so
                    // each permission name can be tested with a key lookup; e.g. rows (Permission,
                    // X) and (Name, Y) give {X: true, Name: Y}. Dictionary.Add throws
                    // ArgumentException on a repeated key.
                    if (r[i].Key == "Permission")
                    {
                        result.Add(r[i].Value, true);
                    }
                    else
                    {
                        result.Add(r[i].Key, r[i].Value);
                    }
                }
                return result;
            }
        }
        public async Task<LoginResponseAddon> LoadAllLoginAddons(int userId)
        {
            var UserAppSettings = await new ProfileBLL(BaseLabID).GetUserAppSettings(userId);
            // Settings come from ProfileBLL.GetUserAppSettings, which throws when the user id is
            // unknown.
            return new LoginResponseAddon() {UserAppSettings = UserAppSettings.Result, WhatsAppTemplates = new IXSAVIOMessegingSenderBLL(BaseLabID).GetWhatsAppTemplates()};
        }
    }
}
