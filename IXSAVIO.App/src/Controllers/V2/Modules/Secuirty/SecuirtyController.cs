/*
 * Logs a user in. The security layer checks the request against the host the client called and
 * returns a key/value result. The action turns that result into a signed token, and adds the
 * user's login addons when the client asks for them.
 */
using IXSAVIO.App.Helper;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty;
using IXSAVIO.Model.ViewModel.Modules.Secuirty;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Secuirty
{
    public class SecuirtyController : MYEKOAPIControllerBase
    {
        private readonly ISecuirtyBLL service;
        public SecuirtyController(IHttpContextAccessor httpContextAccessor, ISecuirtyBLL service) : base(httpContextAccessor)
        {
            this.service = service;
        }

        /// <summary>
        /// The user must hold the permission named like the host the client called (the login domain).
        /// </summary>
        [HttpPost]
        public async Task<LoginResponse> Authenticate(LoginRequest model)
        {
            var result = service.LoginWithPermission(model, Request.Host.Host);
            // A result without UserId means the login failed, so the client gets an empty
            // response.
            if (!result.ContainsKey("UserId"))
                return new LoginResponse();
            // Only keys whose value is boolean true become token permissions, and IsDesktop is
            // left out. For {UserId:5, A:true, B:false, IsDesktop:true} the list is [A].
            var token = JwtTokenGenerator.Generate(result.Where(x => x.Value is true && x.Key != "IsDesktop").Select(x => x.Key).ToList(), result["UserId"].ToString(),
                result["UserName"]?.ToString(), result["UserNameAR"]?.ToString(), model.labid, model.IsDesktop);
            if (!model.addons)
                return new LoginResponse(token);
            return new LoginResponse(token, true, await service.LoadAllLoginAddons(int.Parse(result["UserId"].ToString())));
        }
    }
}
