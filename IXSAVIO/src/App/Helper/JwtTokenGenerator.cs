/*
 * Builds and reads the app's bearer tokens. Generate turns roles, user identity, lab id and a
 * desktop flag into claims, signs them with HMAC-SHA256 and returns the compact JWT string. Each
 * Get method parses a token and reads one claim from its payload, using the same claim names
 * Generate writes, so the names must match on both sides.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace IXSAVIO.App.Helper
{
    public static class JwtTokenGenerator
    {
        public static string Generate(IList<string> roles, string userId, string userName,
            string userNameAr, string labid, bool isDeskop,string desktopConnectionId = "")
        {
            var claims = new List<Claim>();

            // A null or empty role list gives a token with no role claims. Otherwise each role
            // becomes its own ClaimTypes.Role claim.
            if (roles != null && roles.Count > 0)
            {
                foreach (var x in roles)
                {
                    claims.Add(new Claim(ClaimTypes.Role, x));
                }
            }

            claims.Add(new Claim("UserId", userId));
            claims.Add(new Claim("UserName", userName));
            claims.Add(new Claim("UserNameAR", userNameAr));
            claims.Add(new Claim("SecretLabId", labid));
            claims.Add(new Claim("IsDesktop", isDeskop.ToString()));
            if (!isDeskop)
                claims.Add(new Claim("desktopConnectionId", desktopConnectionId));

            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes("YOUR_JWT_SIGNING_KEY_PLACEHOLDER"));
            var credentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);

            // Issuer, audience, not-before and expiry are all null, so the token has no lifetime
            // of its own.
            var token =
                new JwtSecurityToken(null, null, claims, null, null, signingCredentials: credentials);

            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        public static string GetSectetLabId(string token)
        {
            // ReadJwtToken only decodes the token and checks neither signature nor lifetime. If
            // the claim is missing, the payload indexer throws KeyNotFoundException.
            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            var payload = jwtToken.Payload;
            return Convert.ToString(payload["SecretLabId"]);
        }
        
        public static bool GetIsDesktop(string token)
        {
            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            var payload = jwtToken.Payload;
            // IsDesktop was written with bool.ToString() as "True" or "False", and
            // Convert.ToBoolean parses that back.
            return Convert.ToBoolean(payload["IsDesktop"]);
        }

        public static string GetUsername(string token)
        {
            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            var payload = jwtToken.Payload;
            return Convert.ToString(payload["UserName"]);
        }
        
        public static string GetUserId(string token)
        {
            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            var payload = jwtToken.Payload;
            return Convert.ToString(payload["UserId"]);
        }
    }
}
