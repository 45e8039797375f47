/*
 * Drives the HomeVisit routes: adding and updating a home visit request, listing it, checking
 * whether a customer has one, deleting it and converting it into a visit. SeedCustomerAndTests
 * writes a customer and two tests straight to the database. Request builds the body that both add
 * and update share, and Listed picks the customer's request out of the full list by customer code.
 * A RequestId of zero adds a request, while an existing ID updates that row. Conversion writes a
 * visit and its cash row, after which the request is no longer listed, found or convertible.
 */
using System.Net.Http.Json;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;

namespace IXSAVIO.Tests;

[Collection("api")]
public class HomeVisitTests(ApiFixture api)
{
    /// <summary>
    /// Carries the seeded customer's code and name plus both test codes and names, so assertions
    /// can compare listing output against what was written.
    /// </summary>
    record Seed(string CustomerCode, string CustomerName, int TestA, int TestB, string NameA, string NameB);

    /// <summary>A customer and two tests (no route of ours creates them).</summary>
    Seed SeedCustomerAndTests()
    {
        // An eight-character random tag makes the customer code, name and test captions distinct
        // per call.
        var tag = Guid.NewGuid().ToString("N")[..8];
        using var db = api.Db();
        var customer = new CUSTOMER { CUSTCODE = "H" + tag, CUSTNAME = "Home " + tag, ename = "Home", CUSTBIRTH = new DateTime(1980, 3, 1), CUSTADD = "Street " + tag };
        var a = new Test { TestName = "Glucose " + tag, TestCap = "GLU" + tag, TestVac = 1, TestSmp = 1, TestType = 1 };
        var b = new Test { TestName = "Lipids " + tag, TestCap = "LIP" + tag, TestVac = 1, TestSmp = 1, TestType = 1 };
        db.CUSTOMERS.Add(customer);
        db.Tests.AddRange(a, b);
        db.SaveChanges();
        // TestCode values are read after SaveChanges, once the database has assigned them.
        return new Seed(customer.CUSTCODE, customer.CUSTNAME, a.TestCode, b.TestCode, a.TestName, b.TestName);
    }

    T Post<T>(string url, object body)
    {
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        // On failure the response body becomes the assertion message, so a server error shows its
        // text.
        Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>
    /// RequestId 0 means a new request. Tests defaults to both seeded codes joined by a comma. The
    /// amounts agree: 100 less a 10 discount is 90, plus 20 fees is 110 to pay.
    /// </summary>
    object Request(Seed seed, int requestId = 0, string comment = "morning", string tests = null) => new
    {
        CurrentUserId = api.UserId,
        ClientDateTime = DateTime.Now,
        RequestId = requestId,
        CustomerCode = seed.CustomerCode,
        RequestComment = comment,
        MedecinObjec = "none",
        Tests = tests ?? $"{seed.TestA},{seed.TestB}",
        Total = 100.0,
        AfterDealDiscount = 90.0,
        HomeVisitFees = 20.0,
        NeedToPaied = 110.0,
        Discount = 10.0,
        VisitAgreedDate = DateTime.Today.AddDays(1)
    };

    /// <summary>
    /// SingleOrDefault gives null when the customer has no listed request and throws if there are
    /// two.
    /// </summary>
    KO_GetAllHomeVisitRequest_Result Listed(Seed seed) =>
        Post<List<KO_GetAllHomeVisitRequest_Result>>("/HomeVisit/GetAllHomeVisitRequest", new { }).SingleOrDefault(r => r.CustomerCode == seed.CustomerCode);

    int AddRequest(Seed seed)
    {
        Assert.True(Post<bool>("/HomeVisit/AddNewHomeVisit", Request(seed)));
        // The add route returns only a bool, so the new ID is read back from the listing.
        return Listed(seed).HomeVisitRequestId;
    }

    [Fact]
    public void AddListUpdateAndDeleteAHomeVisitRequest()
    {
        var seed = SeedCustomerAndTests();
        Assert.True(Post<bool>("/HomeVisit/AddNewHomeVisit", Request(seed)));
        var listed = Listed(seed);
        Assert.Equal(seed.CustomerName, listed.CustomerName);
        // The listing turns the stored code list into test names joined by a comma and a space.
        Assert.Equal($"{seed.NameA}, {seed.NameB}", listed.Tests);
        Assert.Equal(20, listed.HomeVisitFees);
        Assert.Contains(seed.CustomerCode, listed.Customer);
        var id = listed.HomeVisitRequestId;

        // Posting an existing ID to the add route updates that request in place: same ID, new
        // comment, and only the second test.
        Assert.True(Post<bool>("/HomeVisit/AddNewHomeVisit", Request(seed, id, "evening", $"{seed.TestB}")));
        listed = Listed(seed);
        Assert.Equal(id, listed.HomeVisitRequestId);
        Assert.Equal("evening", listed.RequestComment);
        Assert.Equal(seed.NameB, listed.Tests);
        using (var db = api.Db())
        {
            var row = db.CustomerHomeVistRequests.Single(r => r.CustomerHomeVistRequestID == id);
            Assert.Equal(api.UserId, row.CreatedBy);
            // The stored row keeps the raw code list, here the single test code as text, and
            // CreatedBy is the posting user.
            Assert.Equal(seed.TestB.ToString(), row.Tests);
        }
        // The log calls name their arguments as ILoggingBLL does.
        var logs = ApiFixture.Eventually(() => { using var db = api.Db(); return db.OperationLogs.Where(l => l.ObjectDetails.Contains(seed.CustomerCode)).ToList(); }, l => l.Count >= 2);
        // The add and the update together leave two logs naming the customer code, both credited
        // to the fixture user.
        Assert.All(logs, l => Assert.Equal(api.UserId, l.CreatedBy));
        Assert.Equal(2, logs.Count);

        // The delete route takes its ID from the query string. Deleting the same ID a second time
        // returns false.
        var deleted = api.Client.PostAsync("/HomeVisit/DeleteHomeVisitRequest?homeVisitRequestId=" + id, null).Result;
        Assert.True(deleted.Content.ReadFromJsonAsync<bool>().Result);
        Assert.Null(Listed(seed));
        using (var db = api.Db())
            Assert.False(db.CustomerHomeVistRequests.Any(r => r.CustomerHomeVistRequestID == id));
        Assert.False(api.Client.PostAsync("/HomeVisit/DeleteHomeVisitRequest?homeVisitRequestId=" + id, null).Result.Content.ReadFromJsonAsync<bool>().Result);
    }

    [Fact]
    public void TheCheckFindsOnlyACustomerWithARequest()
    {
        var seed = SeedCustomerAndTests();
        var other = SeedCustomerAndTests();
        AddRequest(seed);
        Assert.True(Post<bool>("/HomeVisit/CheckIfCustomerHasHomeVisitRequest", new { CustomerCode = seed.CustomerCode }));
        Assert.False(Post<bool>("/HomeVisit/CheckIfCustomerHasHomeVisitRequest", new { CustomerCode = other.CustomerCode }));
    }

    [Fact]
    public void ConvertingARequestMakesAVisitAndTheRequestStopsWaiting()
    {
        var seed = SeedCustomerAndTests();
        var id = AddRequest(seed);
        var convert = new
        {
            CurrentUserId = api.UserId,
            ClientDateTime = DateTime.Now,
            HomeVisitRequestId = id,
            RegisterFromDrawerId = 3,
            RegisterFromBranchId = 1,
            Total = 100.0,
            DiscountValue = 10.0,
            AfterDealDiscount = 90.0,
            OtherHomeVisitFees = 20.0,
            NeedToPaied = 110.0,
            Paied = 80.0,
            Later = 30.0,
            VisitComment = "home " + seed.CustomerCode
        };
        // Paid 80 plus 30 later makes up the 110 owed. The cash row records only the 80 paid, and
        // the visit's OTHERS field takes the 20 in fees.
        Assert.True(Post<bool>("/HomeVisit/ConvertHomeVisitRequestToVisit", convert));

        string visitId;
        using (var db = api.Db())
        {
            // After conversion, the request row holds the DOCID of the visit it became.
            visitId = db.CustomerHomeVistRequests.Single(r => r.CustomerHomeVistRequestID == id).VisitId;
            var req = db.REQs.Single(r => r.DOCID == visitId);
            Assert.Equal(seed.CustomerCode, req.CUSTCODE);
            Assert.Equal(20, req.OTHERS);
            Assert.Equal(80, db.CASHERS.Single(c => c.VISIID == visitId).THEVALUE);
        }
        // The Visit route's details show the conversion's comment and both tests from the request.
        var response = api.Client.GetAsync("/Visit/GetVisitDetailsByID?VisitID=" + visitId).Result;
        Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        var details = response.Content.ReadFromJsonAsync<List<AK_GetVisitDetailsWithTests_Result>>().Result.Single();
        Assert.Equal("home " + seed.CustomerCode, details.VisitComment);
        Assert.Contains(seed.NameA, details.Tests);
        Assert.Contains(seed.NameB, details.Tests);

        // Once converted, the request is neither listed nor found by the check, and a second
        // conversion returns false.
        Assert.Null(Listed(seed));
        Assert.False(Post<bool>("/HomeVisit/CheckIfCustomerHasHomeVisitRequest", new { CustomerCode = seed.CustomerCode }));
        Assert.False(Post<bool>("/HomeVisit/ConvertHomeVisitRequestToVisit", convert));
    }
}
