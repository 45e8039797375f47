/*
 * Integration tests for the search routes: the quick code with each operator on one visit, the
 * searches by name, the list of last searches, and the test report page. CreateVisit seeds a
 * customer, a test priced in a new price list, then saves a visit through /Visit/SaveVisit so it
 * gets a day serial from the API. Operate builds the quick code from that serial and today's day,
 * and Search posts it with a search type. After each operator the tests reread the REQ row to
 * check the flag and user it set.
 */
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Business.Helper;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.Extensions.DependencyInjection;

namespace IXSAVIO.Tests;

/// <summary>Search: the quick code and its operators on a visit, the searches by name, the last searches (issue #11).</summary>
[Collection("api")]
public class SearchTests(ApiFixture api)
{
    /// <summary>
    /// Web defaults so camel-cased properties bind when nested results are deserialized.
    /// </summary>
    static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// Holds what later checks need: the id and day serial from the API and the customer's code,
    /// name and file code.
    /// </summary>
    record Visit(string VisitId, int DaySerial, string CustomerCode, string CustomerName, string FileName);

    /// <summary>A customer, a test priced in a price list (seeded: their routes belong to other issues), and a visit
    /// of that customer made through /Visit/SaveVisit.</summary>
    Visit CreateVisit(double later)
    {
        // The eight-character tag keeps names and codes unique, so name searches match only this
        // test's rows.
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = new CUSTOMER { CUSTCODE = "S" + tag, CUSTNAME = "Searched " + tag, ename = "file" + Random.Shared.Next(1000000, 9999999), CUSTBIRTH = new DateTime(1985, 3, 2) };
        var test = new Test { TestName = "Ferritin " + tag, TestCap = "FER" + tag, TestVac = 1, TestSmp = 1, TestType = 1 };
        var list = new PriceList { docname = "List " + tag, isActive = true };
        using (var db = api.Db())
        {
            db.CUSTOMERS.Add(customer);
            db.Tests.Add(test);
            db.PriceLists.Add(list);
            db.SaveChanges();
            // The price row needs the list's docid and the test's code, which exist only after the
            // first SaveChanges, hence two saves.
            db.PricesDetails.Add(new PricesDetails { docid = list.docid, TestId = test.TestCode, testprice = 50 });
            db.SaveChanges();
        }
        // Paid is 50 - later, so later 20 leaves 20 unpaid on a 50 total.
        var created = Post<JsonElement>("/Visit/SaveVisit", new
        {
            CurrentUserId = api.UserId, ClientDateTime = DateTime.Now, RegisterFromBranchId = 1, RegisterFromDrawerId = 8,
            PriceListId = list.docid, CustomerCode = customer.CUSTCODE, Total = 50.0, AfterDealDiscount = 50.0,
            NeedToPaied = 50.0, Others = 0.0, Paid = 50 - later, Later = later, Tests = new[] { new { TestCode = test.TestCode } },
            Sugar = false, Thyroid = false, Proth = false, IsUrgent = false, CreateVisitDateTime = DateTime.Now
        });
        return new Visit(created.GetProperty("visitId").GetString(), created.GetProperty("daySerial").GetInt32(), customer.CUSTCODE, customer.CUSTNAME, customer.ename);
    }

    T Post<T>(string url, object body)
    {
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>
    /// As these tests use it, SearchType 0 is the quick code, 1 customers, 2 doctors, 3 tests and 4
    /// users.
    /// </summary>
    Dictionary<string, JsonElement> Search(string code, int searchType = 0) =>
        Post<Dictionary<string, JsonElement>>("/Search/QuickCode", new { QuicCodeString = code, ClientDate = DateTime.Now, SearchType = searchType });

    /// <summary>A visit's quick code (day serial, operator, day of the month) with each operator.</summary>
    Dictionary<string, JsonElement> Operate(Visit visit, char operation) => Search($"{visit.DaySerial}{operation}{DateTime.Now.Day}");

    REQ Req(string visitId)
    {
        using var db = api.Db();
        return db.REQs.Single(r => r.DOCID == visitId);
    }

    [Fact]
    public void EachQuickCodeOperatorDoesItsJobOnTheVisit()
    {
        var visit = CreateVisit(later: 0);

        var shown = Operate(visit, '.');
        Assert.Equal(("ShowDetail", visit.VisitId, visit.CustomerName), (shown["Operation"].GetString(), shown["Object"].GetString(), shown["Name"].GetString()));
        Assert.Equal(visit.VisitId, shown["Data"].GetProperty("visitId").GetString());

        // p prints the visit, setting Quest7 and PRINTED_BY to the fixture user.
        var printed = Operate(visit, 'p');
        Assert.Equal(("PrintResult", "success"), (printed["Operation"].GetString(), printed["Result"][0].GetProperty("messages")[0].GetString()));
        var req = Req(visit.VisitId);
        Assert.Equal((true, api.UserId), (req.Quest7.Value, req.PRINTED_BY.Value));

        var reviewed = Operate(visit, '*');
        Assert.Equal(("ReviewResult", "Review Success"), (reviewed["Operation"].GetString(), reviewed["Result"].GetProperty("result").GetString()));
        req = Req(visit.VisitId);
        Assert.Equal((true, api.UserId), (req.Quest5, req.tzrf.Value));

        // / delivers the visit, setting Quest6 and delv; the visit is fully paid because
        // CreateVisit was given later 0.
        var delivered = Operate(visit, '/');
        Assert.Equal(("DeliverResult", "Dlivered Success"), (delivered["Operation"].GetString(), delivered["Result"].GetString()));
        req = Req(visit.VisitId);
        Assert.Equal((true, api.UserId), (req.Quest6, req.delv.Value));

        var whatsapp = Operate(visit, 'w');
        Assert.Equal(("WhatsappDeliver", "WhatsappSuccess"), (whatsapp["Operation"].GetString(), whatsapp["Result"].GetString()));
        Assert.Equal(api.UserId, Req(visit.VisitId).WhatsApp_by);

        // - answers the customer's file code in FileName rather than changing the visit.
        var file = Operate(visit, '-');
        Assert.Equal(("OpenFile", "Path2Open", visit.FileName), (file["Operation"].GetString(), file["Result"].GetString(), file["FileName"].GetString()));
    }

    [Fact]
    public void AVisitWithMoneyLeftIsNeitherDeliveredNorSentByWhatsapp()
    {
        var visit = CreateVisit(later: 20);
        // Printing and reviewing first leave money owed as the only thing stopping delivery and
        // WhatsApp.
        Operate(visit, 'p');
        Operate(visit, '*');

        var delivered = Operate(visit, '/');
        Assert.Equal("Have Later", delivered["Result"].GetString());
        Assert.Equal(visit.VisitId, delivered["Object"].GetProperty("docid").GetString());
        var whatsapp = Operate(visit, 'w');
        // The unpaid amount appears both in the result text and as the number 20 in Object.
        Assert.Equal(("HaveLater:20", 20), (whatsapp["Result"].GetString(), whatsapp["Object"].GetDouble()));
        var req = Req(visit.VisitId);
        Assert.Equal((false, null, null), (req.Quest6, req.delv, req.WhatsApp_by));
    }

    [Fact]
    public void AQuickCodeNamingNoVisitAnswersAnError()
    {
        // The test expects no visit with day serial 987654 on today's date, so the route answers
        // with an error key.
        Assert.Equal("Error Happend", Search($"987654.{DateTime.Now.Day}")["error"].GetString());
    }

    [Fact]
    public void TheSearchesFindCustomersDoctorsUsersAndTests()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = new CUSTOMER { CUSTCODE = "F" + tag, CUSTNAME = "Findme " + tag, CUSTBIRTH = new DateTime(1970, 1, 1) };
        var user = new user { username = "finder" + tag, userpass = "x", userfname = "Finder " + tag, Active = true };
        var test = new Test { TestName = "Vitamin " + tag, TestCap = "VIT" + tag, isActive = true };
        using (var db = api.Db())
        {
            db.CUSTOMERS.Add(customer);
            db.users.Add(user);
            db.Tests.Add(test);
            db.SaveChanges();
        }
        var doctorId = Post<JsonElement>("/Doctors/AddNewDoctor", new { NewDoctorName = "Dr Found " + tag }).GetProperty("doctorID").GetInt32();

        var customers = Search("Findme " + tag, 1)["CustomerSearchResult"].Deserialize<List<KO_GetCustomerTop20ByName_Result>>(Web);
        Assert.StartsWith(customer.CUSTCODE + " - " + customer.CUSTNAME, Assert.Single(customers).Customer);
        var doctors = Search("Dr Found " + tag, 2)["DoctorSearchResult"].Deserialize<List<KO_GetDoctorStartWith_Result>>(Web);
        Assert.Equal(doctorId, Assert.Single(doctors).DoctorID);
        var users = Search("Finder " + tag, 4)["UserSearchResult"].Deserialize<List<GetAllUsersResponse>>(Web);
        Assert.Equal(user.userid, Assert.Single(users).UserId);
        // The lower-case "vit" plus tag is expected to find the test whose cap is "VIT" plus tag.
        var tests = Search("vit" + tag, 3)["TestSearchResult"].Deserialize<List<AK_GetTestByName_Result>>(Web);
        Assert.Equal((test.TestCode, test.TestName), (Assert.Single(tests).TestCode, tests[0].TestName));
    }

    [Fact]
    public void TheLastSearchesListTheCodesSearched()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        // A random serial with today's day, so this code can be found among the user's searches.
        var code = $"{new Random().Next(100000, 900000)}.{DateTime.Now.Day}";
        Search(code);
        Search("Nobody " + tag, 1);

        // Polls until both searches appear in the user's last searches.
        var last = ApiFixture.Eventually(
            () => api.Client.GetFromJsonAsync<List<AK_GetLastSearchsForUser_Result>>("/Search/GetLastSearchForUser?userid=0").Result,
            l => l.Any(s => s.QuicCodeString == code) && l.Any(s => s.QuicCodeString == "Nobody " + tag));
        // Newest first: the name search, made after the quick code, comes first.
        Assert.Equal(("Nobody " + tag, 1), (last[0].QuicCodeString, last[0].SearchType));
        Assert.Equal((code, 0), (last[1].QuicCodeString, last[1].SearchType));
        using var db = api.Db();
        // Each search writes exactly one operation log for the fixture user.
        Assert.Equal(2, db.OperationLogs.Count(o => o.CreatedBy == api.UserId && (o.ObjectDetails.Contains(code) || o.ObjectDetails.Contains("Nobody " + tag))));
    }

    [Fact]
    public void TheTestReportPageGivesItsLayoutAndStyle()
    {
        // The test report page is returned as html with placeholders such as #Title1# and a
        // separate css string.
        var page = api.Client.GetFromJsonAsync<JsonElement>("/Search/GetTestReport").Result;
        Assert.Contains("#Title1#", page.GetProperty("html").GetString());
        Assert.Contains(".result {border: #ffffff;", page.GetProperty("css").GetString());
    }
}
