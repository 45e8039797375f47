using System.IdentityModel.Tokens.Jwt;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Tests;

[Collection("api")]
public class StartTests(ApiFixture api)
{
    [Fact]
    public void SchemaIsCreatedAndProceduresRunThroughTheStandIn()
    {
        using (var db = api.Db())
        {
            db.Deels.Add(new Deel { docname = "schema check" });
            db.SaveChanges();
        }
        using (var db = api.Db())
        {
            Assert.Contains(db.Deels.ToList(), d => d.docname == "schema check");
            var rows = db.Login(ApiFixture.UserName, ApiFixture.Password);
            Assert.Contains(rows, r => r.Key == "UserId" && r.Value == api.UserId.ToString());
            Assert.Contains(rows, r => r.Key == "Permission" && r.Value == "localhost");
        }
    }

    [Fact]
    public void LoginGivesATokenWithTheUsersClaimsAndAWrongPasswordGivesNone()
    {
        var login = api.Login(ApiFixture.UserName, ApiFixture.Password, true, addons: true);
        Assert.True(login.IsSuccess);
        Assert.NotNull(login.LoginAddons);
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
