/*
 * Drives the visit endpoints end to end against the shared API and its database.
 * SeedCustomerAndTests writes each test's own customer, two tests in different tubes and a price
 * list straight into the database. NewVisit builds the SaveVisit body from those keys, and With or
 * Marks add or override JSON properties for the other endpoints. Post and Get fail the test with
 * the response body as message on any non-success status, so refusals are checked through the
 * Result and Messages of the reply. Each test then reads REQs, REQDETs, CASHERS and related
 * tables, or the details endpoint, to confirm what was written.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;

namespace IXSAVIO.Tests;

/// <summary>
/// Classes in this collection run one at a time, so two calls in a test see no visit saved by
/// another class in between.
/// </summary>
[Collection("api")]
public class VisitTests(ApiFixture api)
{
    /// <summary>
    /// One shape covers every visit reply: Result is 0 on success and 1 on refusal, with the reason
    /// in Messages. VisitId and DaySerial come back from SaveVisit, while Later and CustomerName
    /// come back from delivery marks.
    /// </summary>
    public record Res(int Result, List<string> Messages, string VisitId, int? DaySerial, double? Later, string CustomerName);

    record Seed(string CustomerCode, string CustomerName, int PriceListId, int TestA, int TestB, string CapA, string CapB);

    /// <summary>A customer, two tests in two tubes and a price list with their prices (their own issues' routes are not ours to use).</summary>
    Seed SeedCustomerAndTests()
    {
        // The 8-hex tag makes every code and name unique, so a query by customer code finds only
        // this test's rows.
        var tag = Guid.NewGuid().ToString("N")[..8];
        using var db = api.Db();
        var customer = new CUSTOMER { CUSTCODE = "C" + tag, CUSTNAME = "Visitor " + tag, ename = "Visitor", CUSTBIRTH = new DateTime(1990, 5, 1) };
        // TestVac 1 and 2 put the tests in different tubes; the barcode check expects VacId 1 and
        // 2 in this order.
        var a = new Test { TestName = "Glucose " + tag, TestCap = "GLU" + tag, TestVac = 1, TestSmp = 1, TestType = 1 };
        var b = new Test { TestName = "Blood count " + tag, TestCap = "CBC" + tag, TestVac = 2, TestSmp = 2, TestType = 1 };
        var list = new PriceList { docname = "List " + tag, isActive = true };
        db.CUSTOMERS.Add(customer);
        db.Tests.AddRange(a, b);
        db.PriceLists.Add(list);
        // Saving first fills list.docid and the TestCode keys, which the price rows below need.
        db.SaveChanges();
        // Prices of 40 and 60 are what the receipt check reads back.
        db.PricesDetails.AddRange(new PricesDetails { docid = list.docid, TestId = a.TestCode, netvalue = 40 },
            new PricesDetails { docid = list.docid, TestId = b.TestCode, netvalue = 60 });
        db.SaveChanges();
        return new Seed(customer.CUSTCODE, customer.CUSTNAME, list.docid, a.TestCode, b.TestCode, a.TestCap, b.TestCap);
    }

    /// <summary>
    /// Total, AfterDealDiscount and NeedToPaied all equal paid + later; with the defaults of 100
    /// and 0 the visit is fully paid. Drawer 8, Sugar true and the single "staff" discount are what
    /// the first tests assert. Tests defaults to both seeded tests, each sent as an object with a
    /// TestCode.
    /// </summary>
    object NewVisit(Seed seed, int branch = 1, double paid = 100, double later = 0, int? doctorId = null, int? deelId = null, int[] tests = null) => new
    {
        CurrentUserId = api.UserId,
        ClientDateTime = DateTime.Now,
        DoctorId = doctorId,
        DeelId = deelId,
        RegisterFromBranchId = branch,
        RegisterFromDrawerId = 8,
        PriceListId = seed.PriceListId,
        CustomerCode = seed.CustomerCode,
        VisitComment = "first comment",
        Total = paid + later,
        AfterDealDiscount = paid + later,
        NeedToPaied = paid + later,
        Others = 0.0,
        Paid = paid,
        Later = later,
        Sugar = true,
        Thyroid = false,
        Proth = false,
        IsUrgent = false,
        Tests = (tests ?? [seed.TestA, seed.TestB]).Select(t => new { TestCode = t }).ToList(),
        CreateVisitDateTime = DateTime.Now,
        DiscountDetails = new[] { new { DiscountType = 1, DiscountValue = 5.0, DiscountComment = "staff" } }
    };

    /// <summary>
    /// Anonymous objects can't gain or change properties, so the body becomes a JsonObject that the
    /// callback edits. For example, UpdateVisit adds VisitId this way.
    /// </summary>
    static JsonObject With(object body, Action<JsonObject> change)
    {
        var json = JsonSerializer.SerializeToNode(body)!.AsObject();
        change(json);
        return json;
    }

    /// <summary>
    /// A non-success status fails the test with the response text as message before the body is
    /// parsed as T.
    /// </summary>
    T Post<T>(string url, object body)
    {
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    T Get<T>(string url)
    {
        var response = api.Client.GetAsync(url).Result;
        Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>
    /// Saves a visit with the defaults of NewVisit and requires Result 0 before returning its id.
    /// </summary>
    string CreateVisit(Seed seed, int branch = 1, double paid = 100, double later = 0)
    {
        var created = Post<Res>("/Visit/SaveVisit", NewVisit(seed, branch, paid, later));
        Assert.Equal(0, created.Result);
        return created.VisitId;
    }

    /// <summary>
    /// The endpoint returns a list; Single requires exactly one row for the visit.
    /// </summary>
    AK_GetVisitDetailsWithTests_Result Details(string visitId) =>
        Get<List<AK_GetVisitDetailsWithTests_Result>>("/Visit/GetVisitDetailsByID?VisitID=" + visitId).Single();

    [Fact]
    public void CreateUpdateAndDeleteAVisitThenItShowsInTheDeletedLists()
    {
        var seed = SeedCustomerAndTests();
        var created = Post<Res>("/Visit/SaveVisit", NewVisit(seed, paid: 80, later: 20));
        Assert.Equal(0, created.Result);
        var visitId = created.VisitId;
        using (var db = api.Db())
        {
            // One REQ row is expected, holding the customer, the serial returned by SaveVisit and
            // the 20 left to pay.
            var req = db.REQs.Single(r => r.DOCID == visitId);
            Assert.Equal(seed.CustomerCode, req.CUSTCODE);
            Assert.Equal(created.DaySerial, req.DaySerial);
            Assert.Equal(20, req.LATER);
            // Details, results and patient results each get one row per test, two here.
            Assert.Equal(2, db.REQDETs.Count(d => d.DOCID == visitId));
            Assert.Equal(2, db.RESULTs.Count(d => d.DOCID == visitId));
            Assert.Equal(2, db.PatientResults.Count(d => d.DOCID == visitId));
            Assert.Single(db.VisitDisountDetails.Where(d => d.VisitId == visitId));
            var casher = db.CASHERS.Single(c => c.VISIID == visitId);
            // Only the 80 paid goes to the cash row, on the drawer sent in the body; the 20 left
            // is not cashed.
            Assert.Equal(80, casher.THEVALUE);
            Assert.Equal(8, casher.DrawerID);
        }

        // The update sends paid 40 and TestA alone.
        var update = NewVisit(seed, paid: 40, tests: [seed.TestA]);
        // With adds the VisitId and overrides the comment.
        var updated = Post<Res>("/Visit/UpdateVisit", With(update, o => { o["VisitId"] = visitId; o["VisitComment"] = "changed"; }));
        Assert.Equal(0, updated.Result);
        using (var db = api.Db())
        {
            var req = db.REQs.Single(r => r.DOCID == visitId);
            Assert.Equal("changed", req.COMMENT);
            Assert.Equal(40, req.PAIED);
            // The visit now holds TestA alone, since the update replaces the test list rather than
            // adding to it.
            Assert.Equal(seed.TestA, db.REQDETs.Single(d => d.DOCID == visitId).TESTCODE);
            // There is still a single cash row, now 40.
            Assert.Equal(40, db.CASHERS.Single(c => c.VISIID == visitId).THEVALUE);
        }

        var deleted = Post<Res>("/Visit/DeleteVisit", new { VisitId = visitId, Reason = "entered twice", ClientDateTime = DateTime.Now });
        Assert.Equal(0, deleted.Result);
        using (var db = api.Db())
        {
            Assert.False(db.REQs.Any(r => r.DOCID == visitId));
            Assert.False(db.REQDETs.Any(d => d.DOCID == visitId));
            Assert.False(db.CASHERS.Any(c => c.VISIID == visitId));
            // Deleting removes the visit rows but records the reason in UserDeletedVisits.
            Assert.Equal("entered twice", db.UserDeletedVisits.Single(v => v.VisitId == visitId).DeleteReason);
        }
        var mine = Get<List<KO_GetDeletedVisitsByUserId_Result>>("/Visit/GetDeletedVisitsByUserId?UserId=" + api.UserId).Single(v => v.VisitId == visitId);
        Assert.Equal(seed.CustomerName, mine.Customer);
        Assert.Equal(ApiFixture.UserName, mine.UserNameEnglish);
        // VisitObject keeps the visit as last updated, comment "changed" included.
        Assert.Contains("changed", mine.VisitObject);
        Assert.Contains(Get<List<KO_GetDeletedVisitsByUserId_Result>>("/Visit/GetAllDeletedVisits"), v => v.VisitId == visitId && v.DeleteReason == "entered twice");
        // Another user id, UserId + 1000, does not list the visit.
        Assert.DoesNotContain(Get<List<KO_GetDeletedVisitsByUserId_Result>>("/Visit/GetDeletedVisitsByUserId?UserId=" + (api.UserId + 1000)), v => v.VisitId == visitId);
    }

    [Fact]
    public void VisitsOfABranchOnADayTakeTheNextSerials()
    {
        var seed = SeedCustomerAndTests();
        var first = Post<Res>("/Visit/SaveVisit", NewVisit(seed, branch: 3));
        var second = Post<Res>("/Visit/SaveVisit", NewVisit(seed, branch: 3));
        // Two saves in a row for branch 3 get consecutive day serials and consecutive numeric
        // visit ids.
        Assert.Equal(first.DaySerial + 1, second.DaySerial);
        Assert.Equal(long.Parse(first.VisitId) + 1, long.Parse(second.VisitId));
        // A visit id starts with the two-digit year followed by the branch as two digits, "03"
        // here, and the day serial starts with the branch number.
        Assert.StartsWith(DateTime.Now.ToString("yy") + "03", first.VisitId);
        Assert.StartsWith("3", first.DaySerial.ToString());
    }

    [Fact]
    public void AVisitForAnUnknownCustomerOrTestIsRefusedAndNothingIsWritten()
    {
        var seed = SeedCustomerAndTests();

        // `with` copies the seed with an unknown customer code only.
        var noCustomer = Post<Res>("/Visit/SaveVisit", NewVisit(seed with { CustomerCode = "missing-" + Guid.NewGuid() }));
        Assert.Equal(1, noCustomer.Result);
        Assert.Equal(["Customer Not Found"], noCustomer.Messages);

        var noTest = Post<Res>("/Visit/SaveVisit", NewVisit(seed, tests: [seed.TestA, -5]));
        Assert.Equal(1, noTest.Result);
        // The message names the missing test code after the colon.
        Assert.Equal(["Test Not Found:-5"], noTest.Messages);
        // Neither refusal wrote a REQ row, even though the second body also held the valid TestA.
        using (var db = api.Db()) Assert.False(db.REQs.Any(r => r.CUSTCODE == seed.CustomerCode));
    }

    [Fact]
    public void AVisitsDetailsReceiptBarcodesAndCommentLogsShowWhatItHolds()
    {
        var seed = SeedCustomerAndTests();
        var doctor = new Doctor { DoctorName = "Dr " + seed.CustomerCode, created_at = DateTime.Now };
        var deel = new Deel { docname = "Deal " + seed.CustomerCode };
        using (var db = api.Db())
        {
            db.Doctors.Add(doctor);
            db.Deels.Add(deel);
            // Saving assigns DoctorID and docid, which the visit body below refers to.
            db.SaveChanges();
        }
        var visitId = Post<Res>("/Visit/SaveVisit", NewVisit(seed, paid: 90, later: 10, doctorId: doctor.DoctorID, deelId: deel.docid)).VisitId;

        var details = Details(visitId);
        Assert.Contains(seed.CustomerName, details.Customer);
        Assert.Contains(seed.CapA, details.Tests);
        Assert.Contains(seed.CapB, details.Tests);
        Assert.Equal(doctor.DoctorName, details.VisitDoctorName);
        Assert.Equal(deel.docname, details.VisitDeel);
        Assert.Equal(ApiFixture.UserName, details.UserCreatedBy);
        Assert.Equal(10, details.VisitLater);
        Assert.Contains("staff", details.VisitDiscountDetails);
        // VisitCasherData is JSON text in which the paid 90 appears as "Value" : 90; the 10 left
        // shows separately as VisitLater.
        Assert.Contains("\"Value\" : 90", details.VisitCasherData);
        Assert.True(details.CheckSugar);

        // The visit id goes in the query string; the body is empty.
        var receipt = Post<List<KO_GetReceiptByVisitId>>("/Visit/GetReceiptByVisitId?visitId=" + visitId, new { });
        // Prices come from the seeded price list, in the order of the visit's tests.
        Assert.Equal([40.0, 60.0], receipt.Select(r => r.TestPrice));
        Assert.All(receipt, r => Assert.Equal(seed.CustomerName, r.CustomerName));

        var barcodes = Post<List<KO_GetVisitBarcodes>>("/Visit/GetBarcodesByVisitId?visitId=" + visitId, new { });
        Assert.Equal([seed.CapA, seed.CapB], barcodes.Select(b => b.Tests));
        // Each barcode carries the test caption and the VacId of its tube, which matches the
        // seeded TestVac.
        Assert.Equal([1, 2], barcodes.Select(b => b.VacId));

        var updated = Post<Res>("/Visit/UpdateComment", new { VisitId = visitId, Comment = "call the doctor", ClientDateTime = DateTime.Now });
        Assert.Equal(0, updated.Result);
        Assert.Equal("call the doctor", Details(visitId).VisitComment);
        // The comment log is read through ApiFixture.Eventually with the condition that it holds
        // at least one entry.
        var logs = ApiFixture.Eventually(() => Get<List<KO_GetCommentsLogsForVisit_Result>>("/Visit/GetCommentsLogsForVisit?visitId=" + visitId), l => l.Count > 0);
        var log = Assert.Single(logs);
        // One log row is expected, of type "Comment", holding the new text and the user's English
        // name.
        Assert.Equal(("Comment", "call the doctor", ApiFixture.UserName), (log.CommentType, log.Comment, log.UserNameEnglish));
    }

    /// <summary>
    /// Builds the body of the bulk mark endpoints: the flags in more, plus the visit ids, the user
    /// and the client time. These endpoints reply with one Res per visit.
    /// </summary>
    object Marks(object visits, object more) =>
        With(more, o =>
        {
            o["VisitsId"] = JsonSerializer.SerializeToNode(visits);
            o["CurrentUserId"] = api.UserId;
            o["ClientDateTime"] = JsonSerializer.SerializeToNode(DateTime.Now);
        });

    [Fact]
    public void WorkflowMarksOverVisitsShowInTheirDetails()
    {
        var seed = SeedCustomerAndTests();
        var visitId = CreateVisit(seed);
        var other = CreateVisit(seed);
        string[] one = [visitId];

        // Print comes first, since review is refused before print and delivery before review.
        var printed = Post<List<Res>>("/Visit/MarkPrint", Marks(new[] { visitId, other }, new { PrintCheck = true }));
        Assert.Equal([0, 0], printed.Select(r => r.Result));
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkReview", Marks(one, new { Review = true })).Single().Result);
        // The default visit is fully paid, so delivery succeeds and echoes the customer's name.
        var delivered = Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = true })).Single();
        Assert.Equal((0, seed.CustomerName), (delivered.Result, delivered.CustomerName));
        Assert.Equal(["WhatsappSuccess"], Post<List<Res>>("/Visit/MarkWhatsApp", Marks(one, new { WhatsappCheck = true })).Single().Messages);
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkFolloowUp", Marks(one, new { FollowUpCheck = true, FollowUpResult = 2 })).Single().Result);
        Assert.Equal(0, Post<List<Res>>("/Visit/UpdateFollowUpComment", Marks(one, new { FollowComment = "called twice" })).Single().Result);
        Assert.Equal(0, Post<List<Res>>("/Visit/UpdateProthComment", Marks(one, new { ProthComment = "on warfarin" })).Single().Result);
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkComputerIn", Marks(one, new { ComputerInCheck = true })).Single().Result);
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkComputerBy", Marks(one, new { ComputerByCheck = true })).Single().Result);
        // The per-test marks take one visit, one test code and the user, and answer with a single
        // Res.
        Assert.Equal(0, Post<Res>("/Visit/ReviewOneTest", new { VisitId = visitId, TestCode = seed.TestA, Check = true, CurrentUserId = api.UserId }).Result);
        Assert.Equal(0, Post<Res>("/Visit/DeliverOneTest", new { VisitId = visitId, TestCode = seed.TestA, Check = true, CurrentUserId = api.UserId }).Result);

        var details = Details(visitId);
        var user = ApiFixture.UserName;
        // Each visit-wide mark records the user who set it.
        Assert.Equal([user, user, user, user, user, user, user],
            [details.UserPrintedBy, details.UserReviewBy, details.UserDeliverBy, details.UserWhatsAppDeliverBy, details.UserFollowUpBy, details.UserComputerIn, details.UserComputerBy]);
        Assert.Equal((2, "called twice", "on warfarin"), (details.FollowUpResult, details.FollowComment, details.ProthComment));
        Assert.NotNull(details.DatePrintCreatedAt);
        Assert.Equal(user, Details(other).UserPrintedBy);
        using var db = api.Db();
        var result = db.PatientResults.Single(p => p.DOCID == visitId && p.TestCode == seed.TestA);
        // The per-test marks set the flags and user ids on TestA's PatientResults row.
        Assert.Equal((true, api.UserId, true, api.UserId), (result.Reviewed, result.ReviewedBy, result.Delivered, result.DeliveredBy));
        var req = db.REQs.Single(r => r.DOCID == visitId);
        // Quest7, Quest5 and Quest6 are the REQ flags that print, review and delivery set; Quest7
        // is nullable, hence the == true.
        Assert.True(req.Quest7 == true && req.Quest5 && req.Quest6);
    }

    [Fact]
    public void ReviewBeforePrintIsRefused()
    {
        var visitId = CreateVisit(SeedCustomerAndTests());
        var review = Post<List<Res>>("/Visit/MarkReview", Marks(new[] { visitId }, new { Review = true })).Single();
        // The refusal carries Result 1 and "Not Print", and the review flag Quest5 stays false.
        Assert.Equal((1, "Not Print"), (review.Result, review.Messages.Single()));
        using var db = api.Db();
        Assert.False(db.REQs.Single(r => r.DOCID == visitId).Quest5);
    }

    [Fact]
    public void PrintingAgainFailsAndUnprintingTakesBackTheReview()
    {
        var visitId = CreateVisit(SeedCustomerAndTests());
        string[] one = [visitId];
        Post<List<Res>>("/Visit/MarkPrint", Marks(one, new { PrintCheck = true }));
        Post<List<Res>>("/Visit/MarkReview", Marks(one, new { Review = true }));
        // Printing an already printed visit is refused with "faild".
        Assert.Equal(["faild"], Post<List<Res>>("/Visit/MarkPrint", Marks(one, new { PrintCheck = true })).Single().Messages);

        // PrintCheck false unprints the visit and also clears the review flag and PRINTED_BY.
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkPrint", Marks(one, new { PrintCheck = false })).Single().Result);
        using var db = api.Db();
        var req = db.REQs.Single(r => r.DOCID == visitId);
        Assert.Equal((false, false, null), (req.Quest7, req.Quest5, req.PRINTED_BY));
    }

    [Fact]
    public void AVisitIsDeliveredOnlyReviewedAndWithNothingLeftToPayNorSentByWhatsAppWithAnAmountLeft()
    {
        // Paying 70 of 100 leaves 30 to pay later.
        var visitId = CreateVisit(SeedCustomerAndTests(), paid: 70, later: 30);
        string[] one = [visitId];
        Post<List<Res>>("/Visit/MarkPrint", Marks(one, new { PrintCheck = true }));
        Assert.Equal(["Not Reviewed"], Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = true })).Single().Messages);

        Post<List<Res>>("/Visit/MarkReview", Marks(one, new { Review = true }));
        var delivered = Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = true })).Single();
        // Even once reviewed, delivery is refused while an amount is left, and the reply reports
        // that amount.
        Assert.Equal((1, "Have Later", 30.0), (delivered.Result, delivered.Messages.Single(), delivered.Later));
        var whatsApp = Post<List<Res>>("/Visit/MarkWhatsApp", Marks(one, new { WhatsappCheck = true })).Single();
        Assert.Equal((1, "HaveLater:30"), (whatsApp.Result, whatsApp.Messages.Single()));
        // EvenifLaterCash lets the WhatsApp mark pass despite the 30 left.
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkWhatsApp", Marks(one, new { WhatsappCheck = true, EvenifLaterCash = true })).Single().Result);
        using var db = api.Db();
        // Neither the refused delivery nor the WhatsApp mark set the delivered flag.
        Assert.False(db.REQs.Single(r => r.DOCID == visitId).Quest6);
    }

    [Fact]
    public void TheUserWhoDeliveredAVisitTakesItBackAnotherUserIsRefused()
    {
        var visitId = CreateVisit(SeedCustomerAndTests());
        string[] one = [visitId];
        Post<List<Res>>("/Visit/MarkPrint", Marks(one, new { PrintCheck = true }));
        Post<List<Res>>("/Visit/MarkReview", Marks(one, new { Review = true }));
        Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = true }));
        Quest6(visitId, true);

        // The user who delivered may take the delivery back, and deliver again.
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = false })).Single().Result);
        Quest6(visitId, false);
        Assert.Equal(0, Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = true })).Single().Result);
        using (var db = api.Db())
        {
            // delv holds the delivering user's id; setting another id makes the visit look
            // delivered by someone else.
            db.REQs.Single(r => r.DOCID == visitId).delv = api.UserId + 1000;
            db.SaveChanges();
        }
        var refused = Post<List<Res>>("/Visit/MarkDeliverd", Marks(one, new { Deliver = false })).Single();
        Assert.Equal((1, "You Can NOT Decline Deliver"), (refused.Result, refused.Messages.Single()));
        // The refused take-back leaves the visit delivered.
        Quest6(visitId, true);
    }

    void Quest6(string visitId, bool delivered)
    {
        using var db = api.Db();
        Assert.Equal(delivered, db.REQs.Single(r => r.DOCID == visitId).Quest6);
    }

    [Fact]
    public void OnlyTheUserWhoMarkedAVisitComputerInMayUnmarkIt()
    {
        var visitId = CreateVisit(SeedCustomerAndTests());
        using (var db = api.Db())
        {
            // computerin_by is set directly to an id other than the caller's.
            db.REQs.Single(r => r.DOCID == visitId).computerin_by = api.UserId + 1000;
            db.SaveChanges();
        }
        Assert.Equal(["YouCantNot"], Post<List<Res>>("/Visit/MarkComputerIn", Marks(new[] { visitId }, new { ComputerInCheck = false })).Single().Messages);
        using (var db = api.Db())
            Assert.Equal(api.UserId + 1000, db.REQs.Single(r => r.DOCID == visitId).computerin_by);
    }

    [Fact]
    public void EditsOfAVisitChangeWhatItShows()
    {
        var seed = SeedCustomerAndTests();
        var doctor = new Doctor { DoctorName = "Dr edit " + seed.CustomerCode, created_at = DateTime.Now };
        var deel = new Deel { docname = "Deal edit " + seed.CustomerCode };
        using (var db = api.Db())
        {
            db.Doctors.Add(doctor);
            db.Deels.Add(deel);
            db.SaveChanges();
        }
        var visitId = CreateVisit(seed, paid: 60, later: 40);
        int detailId;
        // The id of TestA's detail row is what the lab-to-lab endpoint takes.
        using (var db = api.Db()) detailId = db.REQDETs.Single(d => d.DOCID == visitId && d.TESTCODE == seed.TestA).REQDETID;
        var now = DateTime.Now;

        Assert.Equal(0, Post<Res>("/Visit/UpdateVisitDoctor", new { VisitId = visitId, NewDoctorId = doctor.DoctorID, ClientDateTime = now }).Result);
        Assert.Equal(0, Post<Res>("/Visit/UpdateVisitDeel", new { VisitId = visitId, NewDeelId = deel.docid, ClientDateTime = now }).Result);
        // TreatmentType 2 is the one that shows as CheckProth below.
        Assert.Equal(0, Post<Res>("/Visit/UpdateCustomerTreatment", new { VisitId = visitId, CustomerCode = seed.CustomerCode, TreatmentType = 2, Value = true, ClientDateTime = now }).Result);
        Assert.Equal(0, Post<Res>("/Visit/UpdateVisitTestToLabToLab", new { VisitDetailsIds = new[] { detailId }, LabId = 5, ClientDateTime = now }).Result);
        // Lowering what is left to pay from 40 to 10 moves 30 into paid, on drawer 9.
        Assert.Equal(0, Post<Res>("/Visit/UpdateLater", new { VisitId = visitId, Later = 10.0, RegisterFromBranchId = 1, RegisterFromDrawerId = 9, CurrentUserId = api.UserId, ClientDateTime = now }).Result);

        var details = Details(visitId);
        Assert.Equal((doctor.DoctorName, deel.docname, true), (details.VisitDoctorName, details.VisitDeel, details.CheckProth));
        // Paid is 60 + 30 = 90, with 10 left.
        Assert.Equal((10.0, 90.0), (details.VisitLater, details.VisitPaied));
        var labToLab = JsonDocument.Parse(details.Tests).RootElement.EnumerateArray().ToDictionary(t => t.GetProperty("TestCode").GetInt32(), t => t.GetProperty("IsLabToLab").GetInt32());
        // Only the detail row sent above is marked lab to lab, and it holds LabId 5.
        Assert.Equal((1, 0), (labToLab[seed.TestA], labToLab[seed.TestB]));

        var refund = Post<Res>("/Visit/RefundAmount", new
        {
            VisitId = visitId, RefundAmount = 20.0, AfterDealDiscount = 80.0, NeedToPaied = 80.0, Others = 0.0, Paid = 70.0, Later = 10.0,
            RegisterFromBranchId = 1, RegisterFromDrawerId = 9, CurrentUserId = api.UserId, ClientDateTime = now
        });
        Assert.Equal(0, refund.Result);
        using (var db = api.Db())
        {
            var req = db.REQs.Single(r => r.DOCID == visitId);
            // The refund of 20 takes paid from 90 to 70, and the amount after discount is stored
            // as 80 from the body.
            Assert.Equal((20.0, 70.0, 80.0), (req.REFUND, req.PAIED, req.AFTERDISC));
            // Ordered by DOCSERIAL, the cash rows are the first 60 paid, the 30 moved by
            // UpdateLater, and -20 for the refund.
            Assert.Equal([60.0, 30.0, -20.0], db.CASHERS.Where(c => c.VISIID == visitId).OrderBy(c => c.DOCSERIAL).Select(c => c.THEVALUE.Value).ToList());
            Assert.Equal(5, db.REQDETs.Single(d => d.REQDETID == detailId).LabToLabId);
        }
    }

    [Fact]
    public void TheCurrentVisitCountCountsTheMainBranchsVisitsSinceTheGivenTime()
    {
        var seed = SeedCustomerAndTests();
        // The window runs from a minute ago to a day ahead, so both visits saved below fall inside
        // it.
        var from = new { DateFrom = DateTime.Now.AddMinutes(-1), DateTo = DateTime.Now.AddDays(1) };
        var before = Post<int>("/Visit/GetCurrntVisitCounts", from);
        CreateVisit(seed, branch: 1);
        CreateVisit(seed, branch: 2);
        // Only the branch-1 visit adds to the count; the branch-2 visit does not.
        Assert.Equal(before + 1, Post<int>("/Visit/GetCurrntVisitCounts", from));
    }
}
