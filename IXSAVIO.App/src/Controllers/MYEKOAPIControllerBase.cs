using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers
{
    [ApiController]
    [Route("[controller]/[action]")]
    public class MYEKOAPIControllerBase : ControllerBase
    {
        // Read once here: actions also call GetUserID() after they returned (fire-and-forget logs).
        private readonly int userId;

        public MYEKOAPIControllerBase(IHttpContextAccessor httpContextAccessor)
        {
            int.TryParse(httpContextAccessor.HttpContext?.User.FindFirst("UserId")?.Value, out userId);
        }

        protected int GetUserID() => userId;
    }
}
