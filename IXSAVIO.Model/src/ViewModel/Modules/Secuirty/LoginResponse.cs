/*
 * Login result carrying a token, a success flag and optional add-on settings strings. Which
 * constructor is used decides IsSuccess.
 */
namespace IXSAVIO.Model.ViewModel.Modules.Secuirty
{
    public class LoginResponse
    {
        public LoginResponse(string token, bool isSuccess)
        {
            Token = token;
            IsSuccess = isSuccess;
        }
        public LoginResponse(string token, bool isSuccess, LoginResponseAddon loginAddons)
        {
            Token = token;
            IsSuccess = isSuccess;
            LoginAddons = loginAddons;
        }

        /// <summary>
        /// Passing only a token implies success.
        /// </summary>
        public LoginResponse(string token)
        {
            Token = token;
            IsSuccess = true;
        }

        /// <summary>
        /// Passing nothing means failure, with Token and LoginAddons left null.
        /// </summary>
        public LoginResponse()
        {
            IsSuccess = false;
        }
        public bool IsSuccess { get; set; }
        public string Token { get; set; }
        public LoginResponseAddon? LoginAddons { get; set; }
    }


    public class LoginResponseAddon
    {
        public string? UserAppSettings { get; set; }
        public string? WhatsAppTemplates { get; set; }
    }
}
