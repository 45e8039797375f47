/*
 * Logs in through the shared fixture and checks two things: a correct password yields a token
 * whose claims carry the test user's id, names and lab id, and a wrong password yields neither
 * success nor a token.
 */
using System.IdentityModel.Tokens.Jwt;

namespace IXSAVIO.Tests;

[Collection("api")]
public class StartTests(ApiFixture api)
{
    [Fact]
    public void LoginGivesATokenWithTheUsersClaimsAndAWrongPasswordGivesNone()
    {
        var login = api.Login(ApiFixture.UserName, ApiFixture.Password, true, addons: true);
        Assert.True(login.IsSuccess);
        Assert.NotNull(login.LoginAddons);
        // ReadJwtToken only decodes the token and does not validate its signature. ToDictionary
        // would throw if a claim type appeared twice.
        var claims = new JwtSecurityTokenHandler().ReadJwtToken(login.Token).Claims.ToDictionary(c => c.Type, c => c.Value);
        Assert.Equal(api.UserId.ToString(), claims["UserId"]);
        Assert.Equal(ApiFixture.UserName, claims["UserName"]);
        Assert.Equal("مختبر", claims["UserNameAR"]);
        Assert.Equal(ApiFixture.LabId, claims["SecretLabId"]);
        Assert.Equal("True", claims["IsDesktop"]);

        var wrong = api.Login(ApiFixture.UserName, "wrong", false);
        Assert.False(wrong.IsSuccess);
        Assert.Null(wrong.Token);
    }
}
