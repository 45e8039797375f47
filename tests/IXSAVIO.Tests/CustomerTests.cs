/*
 * Drives the /Customer routes of the API over HTTP through the shared fixture and checks their
 * effect by reading the database directly. Where no route creates them, it seeds visits, cashier
 * rows, points and memberships through the context. Each test makes its own customers under a
 * unique first name, so tests sharing one database don't see each other's rows, and finds them
 * again by that name or by the code the API assigned. Post throws on any non-success status; tests
 * that expect an error or an empty 204 reply call the client directly.
 */
using System.Net;
using System.Net.Http.Json;
using IXSAVIO.Business;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Tests;

[Collection("api")]
public class CustomerTests(ApiFixture api)
{
    /// <summary>
    /// Eight hex characters from a new GUID keep names apart for the Single lookups that follow.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    async Task<T> Post<T>(string action, object body)
    {
        var response = await api.Client.PostAsJsonAsync("/Customer/" + action, body);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>();
    }

    /// <summary>
    /// Creates a customer through SaveCustomer with second and last names "Samir Adel", title 2 and
    /// address "Cairo", which later assertions rely on; without a mobile it draws "011" plus eight
    /// random digits. The first name must be unique because the customer is read back with Single
    /// on it.
    /// </summary>
    async Task<CUSTOMER> NewCustomer(string firstName, string mobile = null)
    {
        var created = await Post<CreateCustomerResponse>("SaveCustomer", new CreateCustomerParameters
        {
            RegisterFromBranchId = 3, TitleId = 2, CustomerFirstName = firstName, CustomerSecondName = "Samir", CustomerLastName = "Adel",
            CustomerGender = 1, CustomerAgeUnit = 1, CustomerBirthDate = new DateTime(1990, 5, 17), CustomerAddress = "Cairo",
            CustomerMobilePhone = mobile ?? "011" + Random.Shared.Next(10000000, 99999999), CustomerMembershipId = 0, CustomerEmail = "a@b.c"
        });
        Assert.True(created.IsSuccess);
        using var db = api.Db();
        return db.CUSTOMERS.Single(c => c.CUSTFNAME == firstName);
    }

    /// <summary>
    /// Adds, without saving, one visit totalling 150 with 100 paid and 50 left, its two test rows
    /// and one cashier row tied to it through VISIID: four rows per call, and the caller saves.
    /// </summary>
    static void SeedVisit(MELMEBEXContext db, string custCode, string docId, DateTime date)
    {
        db.REQs.Add(new REQ { DOCID = docId, CUSTCODE = custCode, DaySerial = 7, DOCDATE = date, CREATED_AT = date, TESTCOUNT = 2, THETOTAL = 150, PAIED = 100, LATER = 50 });
        db.REQDETs.Add(new REQDET { DOCID = docId, CUSTCODE = custCode, TESTCODE = 11 });
        db.REQDETs.Add(new REQDET { DOCID = docId, CUSTCODE = custCode, TESTCODE = 12 });
        db.CASHERS.Add(new CASHER { DOCID = Unique("C"), VISIID = docId, CUSTCODE = custCode, THEVALUE = 100 });
    }

    [Fact]
    public async Task SaveCustomerCreatesItAndDeleteCustomerRemovesItWithItsVisitsAndCashers()
    {
        var name = Unique("Mona");
        var created = await Post<CreateCustomerResponse>("SaveCustomer", new CreateCustomerParameters
        {
            RegisterFromBranchId = 5, TitleId = 2, CustomerFirstName = name, CustomerSecondName = "Samir", CustomerLastName = "Adel",
            CustomerGender = 2, CustomerAgeUnit = 1, CustomerBirthDate = new DateTime(1990, 5, 17), CustomerMobilePhone = "01012345678",
            CustomerWhatsappNumber = "01112345678", CustomerMembershipId = 4, CustomerFileCode = "F-1", CustomerEmail = "m@x.eg"
        });
        string code;
        using (var db = api.Db())
        {
            var customer = db.CUSTOMERS.Single(c => c.CUSTFNAME == name);
            code = customer.CUSTCODE;
            Assert.True(created.IsSuccess);
            Assert.False(created.IsExist);
            // CustomerStr has the form "code - first second last - mobile", the same form the
            // search results use.
            Assert.Equal($"{customer.CUSTCODE} - {name} Samir Adel - 01012345678", created.CustomerStr);
            // The code joins the branch, the current year and the serial, so branch 5 gives
            // "5-<year>-<SERIAL>".
            Assert.Equal($"5-{DateTime.Now.Year}-{customer.SERIAL}", customer.CUSTCODE);
            // The branch lands in PID and the membership id in CUSTNAT as the text "4"; CREATED_BY
            // is the fixture's logged-in user, though the request carries no user id.
            Assert.Equal((5, 2, 2, "4", new DateTime(1990, 5, 17), "01112345678", api.UserId),
                (customer.PID, customer.TITLEID.Value, customer.CUSTSEX, customer.CUSTNAT, customer.CUSTBIRTH, customer.CUSTWHATSAPP, customer.CREATED_BY));
            SeedVisit(db, customer.CUSTCODE, Unique("V"), DateTime.Today);
            db.SaveChanges();

            // The seeded visit is saved before the delete so the returned count covers rows in all
            // four tables.
            var deleted = await Post<int>("DeleteCustomer", new DeleteCustomerRequest
            { CustomerCode = customer.CUSTCODE, DeleteAllCashers = true, DeleteAllVisits = true, DeleteCustomerInfo = true });
            Assert.Equal(5, deleted);   // the customer, one visit with two tests, one casher
        }
        // A new context, so the checks read the database rather than entities the first context
        // tracked.
        using (var db = api.Db())
            Assert.False(db.CUSTOMERS.Any(c => c.CUSTCODE == code) || db.REQs.Any(r => r.CUSTCODE == code)
                || db.REQDETs.Any(r => r.CUSTCODE == code) || db.CASHERS.Any(r => r.CUSTCODE == code));
    }

    [Fact]
    public async Task SaveCustomerWithTheNameAndMobileOfAnExistingOneCreatesNoSecond()
    {
        var name = Unique("Hoda");
        var first = await NewCustomer(name, "01099990000");
        // Same three names and mobile as the first customer and no other fields: the API reports
        // the existing customer, whose code opens CustomerStr, instead of adding a second row.
        var again = await Post<CreateCustomerResponse>("SaveCustomer", new CreateCustomerParameters
        { RegisterFromBranchId = 3, CustomerFirstName = name, CustomerSecondName = "Samir", CustomerLastName = "Adel", CustomerMobilePhone = "01099990000" });
        Assert.False(again.IsSuccess);
        Assert.True(again.IsExist);
        Assert.StartsWith(first.CUSTCODE + " - ", again.CustomerStr);
        using var db = api.Db();
        Assert.Equal(1, db.CUSTOMERS.Count(c => c.CUSTFNAME == name));
    }

    [Fact]
    public async Task TheUpdateRoutesWriteTheCustomersFields()
    {
        var code = (await NewCustomer(Unique("Sara"))).CUSTCODE;
        // Each update route answers the number of rows it changed, so 1 means exactly this
        // customer was written.
        Assert.Equal(1, await Post<int>("UpdateCustomerName", new UpdateCustomerNameParameters
        { CustomerCode = code, CustomerFirstName = "Sara", CustomerMiddleName = "Ali", CustomerLastName = "Hany", CustomerName = "Sara Ali Hany " + code }));
        Assert.Equal(1, await Post<int>("UpdateCustomerAddress", new UpdateCustomerAddressParameters { CustomerCode = code, CustomerAddress = "Giza" }));
        // The file code is stored in the ename column.
        Assert.Equal(1, await Post<int>("UpdateCustomerFileCode", new UpdateCustomerFileCodeParameters { CustomerCode = code, FileCode = "2-5-77" }));
        Assert.Equal(1, await Post<int>("UpdateCustomerMobileNumber", new UpdateCustomerMobileNumberParameters { CustomerCode = code, MobileNumber = "01200000001" }));
        Assert.Equal(1, await Post<int>("UpdateCustomerWhatsappNumber", new UpdateCustomerWhatsappNumberParameters { CustomerCode = code, WhatsappNumber = "01200000002" }));
        Assert.Equal(1, await Post<int>("UpdateCustomerTelephoneNumber", new UpdateCustomerTelephoneParameters { CustomerCode = code, TelephoneNumber = "0233334444" }));
        // Relationship ids go to CUSTNAT as text, the column SaveCustomer filled from the
        // membership id.
        Assert.Equal(1, await Post<int>("UpdateCustomerRelationShip", new UpdateCustomerRelationshipParameters { CustomerCode = code, RelationShipId = "9" }));
        Assert.Equal(1, await Post<int>("UpdateCustomerTitle", new UpdateCustomerTitleParameters { CustomerCode = code, TitleId = "6" }));
        Assert.Equal(1, await Post<int>("UpdateCustomerGender", new { CustomerCode = code, Gender = 2 }));
        // Only the date is kept: the 15:30 time is gone when read back.
        Assert.Equal(1, await Post<int>("UpdateCustomerBirthDate", new UpdateCustomerBirthDateRequest { CustomerCode = code, BirthDate = new DateTime(2001, 3, 9, 15, 30, 0) }));
        Assert.Equal(1, await Post<int>("MarkAsWhatsappCustomer", new UpdateCustomerAsWhatsappCustomerParameters { CustomerCode = code, isWhatsAppCustomer = true }));
        // Type 3 moves the current telephone into the address and stores the new one. With
        // 0233334444 set above and address Giza, CUSTADD becomes "Giza 0233334444" and CUSTTEL
        // "0255556666".
        Assert.Equal(1, await Post<int>("SendTelephoneToAddress", new { CustomerCode = code, TelephoneType = 3, NewTelephone = "0255556666" }));

        using var db = api.Db();
        var c = db.CUSTOMERS.Single(x => x.CUSTCODE == code);
        Assert.Equal(("Sara", "Ali", "Hany", "Sara Ali Hany " + code), (c.CUSTFNAME, c.CUSTSNAME, c.CUSTLNAME, c.CUSTNAME));
        Assert.Equal(("2-5-77", "01200000001", "01200000002", "9", 6, 2), (c.ename, c.CUSTMOB, c.CUSTWHATSAPP, c.CUSTNAT, c.TITLEID.Value, c.CUSTSEX));
        Assert.Equal(new DateTime(2001, 3, 9), c.CUSTBIRTH);
        Assert.True(c.IsWhatsAppCustomer);
        Assert.Equal(("Giza 0233334444", "0255556666"), (c.CUSTADD, c.CUSTTEL));
    }

    [Fact]
    public async Task AnUpdateThatTheDatabaseRefusesGivesZeroAndOneOfNoCustomerChangesNothing()
    {
        var customer = await NewCustomer(Unique("Nour"));
        // A title that isn't numeric makes the database refuse the write; the route answers 0
        // instead of failing, and the title stays 2 from NewCustomer.
        Assert.Equal(0, await Post<int>("UpdateCustomerTitle", new UpdateCustomerTitleParameters { CustomerCode = customer.CUSTCODE, TitleId = "not a number" }));
        // An unknown code changes no row: 0.
        var unknown = Unique("NO-");
        Assert.Equal(0, await Post<int>("UpdateCustomerAddress", new UpdateCustomerAddressParameters { CustomerCode = unknown, CustomerAddress = "Giza" }));
        using var db = api.Db();
        Assert.Equal(2, db.CUSTOMERS.Single(c => c.CUSTCODE == customer.CUSTCODE).TITLEID);
        Assert.False(db.CUSTOMERS.Any(c => c.CUSTCODE == unknown));
    }

    [Fact]
    public async Task AdditionalDataIsAddedSwitchedWithTheOriginalAndRemoved()
    {
        var customer = await NewCustomer(Unique("Amal"));
        // Adds a second mobile for the customer; the generated row id is then read back by
        // customer, value and type.
        Assert.True(await Post<bool>("AddAditionalCustomerData", new AddAdditonalCustomerDataRequest
        { CustomerCode = customer.CUSTCODE, DataValue = "01500000000", DataType = CustomerAdditionalDataType.Mobile }));
        int id;
        using (var db = api.Db())
            id = db.CustomerAdditionalDatas.Single(x => x.CUSTCODE == customer.CUSTCODE && x.DataValue == "01500000000" && x.DataType == CustomerAdditionalDataType.Mobile).CustomerAdditionalDataID;

        // Switching swaps the two values: CUSTMOB becomes the additional number, the additional
        // row takes the old mobile, and OriginalValue in the reply is that old mobile.
        var switched = await Post<SwitchAdditionalCustomerDataWithOriginalDataResponse>("SwitchAdditionalCustomerDataWithOriginalData",
            new SwitchAdditionalCustomerDataWithOriginalDataRequest { CustomerAdditionalDataID = id, CustomerCode = customer.CUSTCODE, DataType = CustomerAdditionalDataType.Mobile });
        Assert.Equal(customer.CUSTMOB, switched.OriginalValue);
        using (var db = api.Db())
        {
            Assert.Equal("01500000000", db.CUSTOMERS.Single(c => c.CUSTCODE == customer.CUSTCODE).CUSTMOB);
            Assert.Equal(customer.CUSTMOB, db.CustomerAdditionalDatas.Single(x => x.CustomerAdditionalDataID == id).DataValue);
        }

        Assert.True(await Post<bool>("RemoveAditionalCustomerData", new RemoveAdditonalCustomerDataRequest { CustomerAdditionalDataID = id }));
        using (var db = api.Db())
            Assert.False(db.CustomerAdditionalDatas.Any(x => x.CustomerAdditionalDataID == id));
        // Removing the same id again finds no row and answers false rather than an error.
        Assert.False(await Post<bool>("RemoveAditionalCustomerData", new RemoveAdditonalCustomerDataRequest { CustomerAdditionalDataID = id }));
    }

    [Fact]
    public async Task AnotherCustomersAdditionalDataIsNotSwitched()
    {
        var owner = await NewCustomer(Unique("Rana"));
        var other = await NewCustomer(Unique("Dina"));
        await Post<bool>("AddAditionalCustomerData", new AddAdditonalCustomerDataRequest { CustomerCode = owner.CUSTCODE, DataValue = "Alex", DataType = CustomerAdditionalDataType.Address });
        using var db = api.Db();
        var id = db.CustomerAdditionalDatas.Single(x => x.CUSTCODE == owner.CUSTCODE).CustomerAdditionalDataID;
        // Called directly because the 204 reply has no JSON body for Post to read; the other
        // customer's address must still be "Cairo" from NewCustomer.
        var response = await api.Client.PostAsJsonAsync("/Customer/SwitchAdditionalCustomerDataWithOriginalData",
            new SwitchAdditionalCustomerDataWithOriginalDataRequest { CustomerAdditionalDataID = id, CustomerCode = other.CUSTCODE, DataType = CustomerAdditionalDataType.Address });
        Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
        Assert.Equal("Cairo", db.CUSTOMERS.Single(c => c.CUSTCODE == other.CUSTCODE).CUSTADD);
    }

    [Fact]
    public async Task CustomerSearchFindsByNameByAllWordsAndByNumber()
    {
        var word = Unique("Zeinab");
        // "0109" plus seven digits gives an eleven-digit mobile to search by.
        var mobile = "0109" + Random.Shared.Next(1000000, 9999999);
        var customer = await NewCustomer(word, mobile);
        var expected = $"{customer.CUSTCODE} - {word} Samir Adel - {mobile}";

        // word[..12] is "Zeinab" plus six of its eight hex characters, so a prefix of the name is
        // enough to find it.
        Assert.Equal([expected], (await Post<List<KO_GetCustomerTop20ByName_Result>>("CustomerSearch",
            new CustomerSearchRequest { CustomerSearchText = word[..12] })).Select(r => r.Customer));
        // With IsAdvancedSearch the words may come in another order and case ("adel" before the
        // first name); the plain search of the same text below finds nothing.
        Assert.Equal([expected], (await Post<List<KO_GetCustomerTop20ByName_Result>>("CustomerSearch",
            new CustomerSearchRequest { CustomerSearchText = "adel " + word, IsAdvancedSearch = true })).Select(r => r.Customer));
        Assert.Empty(await Post<List<KO_GetCustomerTop20ByName_Result>>("CustomerSearch", new CustomerSearchRequest { CustomerSearchText = "adel " + word }));
        Assert.Equal([expected], (await Post<List<KO_GetCustomerTop20ByName_Result>>("CustomerSearch",
            new CustomerSearchRequest { CustomerSearchText = mobile })).Select(r => r.Customer));
    }

    [Fact]
    public async Task CalculateCustomerBirthDateTurnsAnAgeIntoADate()
    {
        // Type 1 counts the age in years and type 2 in months, both back from today with no time
        // part.
        var years = await Post<CalculateCustomerAgeByAgeAndTypeResponse>("CalculateCustomerBirthDate", new CalculateCustomerAgeByAgeAndTypeRequest { Age = 30, Type = 1 });
        var months = await Post<CalculateCustomerAgeByAgeAndTypeResponse>("CalculateCustomerBirthDate", new CalculateCustomerAgeByAgeAndTypeRequest { Age = 5, Type = 2 });
        Assert.Equal(DateTime.Today.AddYears(-30), years.BirthDate);
        Assert.Equal(DateTime.Today.AddMonths(-5), months.BirthDate);
        // An unknown unit 9 ends in a 500 status, so it is read through the client rather than
        // Post.
        var unknownUnit = await api.Client.PostAsJsonAsync("/Customer/CalculateCustomerBirthDate", new CalculateCustomerAgeByAgeAndTypeRequest { Age = 5, Type = 9 });
        Assert.Equal(HttpStatusCode.InternalServerError, unknownUnit.StatusCode);
    }

    [Fact]
    public async Task GetCustomerVisitsAndCalcCustomerDataShowTheCustomersVisits()
    {
        var code = (await NewCustomer(Unique("Laila"))).CUSTCODE;
        var older = Unique("V");
        var newer = Unique("V");
        using (var db = api.Db())
        {
            SeedVisit(db, code, older, new DateTime(2024, 1, 10));
            SeedVisit(db, code, newer, new DateTime(2025, 2, 20));
            db.SaveChanges();
        }
        // The route takes the code from the query string, so the POST carries no body; visits come
        // newest first, so the later-dated one leads.
        var visits = await (await api.Client.PostAsync($"/Customer/GetCustomerVisits?CustomerCode={code}", null)).Content.ReadFromJsonAsync<List<KO_GetCustomerVisitsByCustCode>>();
        Assert.Equal([newer, older], visits.Select(v => v.DOCID));
        // These figures are SeedVisit's: day serial 7, two tests, 150 total, 100 paid, 50 left.
        Assert.Equal((7, new DateTime(2025, 2, 20), 2.0, 150.0, 100.0, 50.0),
            (visits[0].DaySerial, visits[0].DOCDATE, visits[0].TESTCOUNT, visits[0].THETOTAL.Value, visits[0].PAIED.Value, visits[0].LATER.Value));

        var figures = await (await api.Client.PostAsync($"/Customer/CalcCustomerData?CustomerCode={code}", null)).Content.ReadFromJsonAsync<CalcCustomerResponse>();
        // Two seeded visits give two cashier rows, two visits and four tests, two for each visit.
        Assert.Equal((2, 2, 4), (figures.CashersCount, figures.ReqCount, figures.TestsCount));
    }

    [Fact]
    public async Task ConvertCustomerRemainingPointsSpendsNoMoreThanRemain()
    {
        var code = (await NewCustomer(Unique("Heba"))).CUSTCODE;
        using (var db = api.Db())
        {
            // Two point rows make 100 points in all.
            db.CasherPoints.Add(new CasherPoint { CUSTCODE = code, Points = 70 });
            db.CasherPoints.Add(new CasherPoint { CUSTCODE = code, Points = 30 });
            db.SaveChanges();
        }
        // Spending 60 of 100 succeeds and leaves 40, so asking for 41 fails and changes nothing:
        // the total stays 40.
        Assert.True(await Post<bool>("ConvertCustomerRemainingPoints", new ConvertCustomerRemainingPointsParameters { CustomerCode = code, Points = 60 }));
        Assert.False(await Post<bool>("ConvertCustomerRemainingPoints", new ConvertCustomerRemainingPointsParameters { CustomerCode = code, Points = 41 }));
        using (var db = api.Db())
            Assert.Equal(40, db.CasherPoints.Where(x => x.CUSTCODE == code).Sum(x => x.Points));
    }

    [Fact]
    public async Task PrintCustomerCardQueuePutsTheCardInTheDesktopsQueue()
    {
        var customer = await NewCustomer(Unique("Yara"));
        var membership = new Membership { Mebname = Unique("Gold") };
        using (var db = api.Db())
        {
            db.memberships.Add(membership);
            db.SaveChanges();
        }
        // SaveChanges filled Mebid, which the relationship update stores on the customer as text.
        await Post<int>("UpdateCustomerRelationShip", new UpdateCustomerRelationshipParameters { CustomerCode = customer.CUSTCODE, RelationShipId = membership.Mebid.ToString() });

        // The route takes the customer code in a parameter called CustomerId and answers 1 when it
        // queued a card.
        Assert.Equal(1, await api.Client.GetFromJsonAsync<int>($"/Customer/PrintCustomerCardQueue?CustomerId={customer.CUSTCODE}"));
        // The queue is read through the business layer for the fixture's lab; the card carries the
        // customer's full name and the name of the membership linked through CUSTNAT.
        var card = Assert.Single(new CardQueueBLL(ApiFixture.LabId).GetAllCardQueues(), q => q.cardCode == customer.CUSTCODE);
        Assert.Equal((customer.CUSTNAME, membership.Mebname), (card.cardName, card.cardMembership));
        // Queuing also sets the customer's Card field to "1".
        using (var db = api.Db())
            Assert.Equal("1", db.CUSTOMERS.Single(c => c.CUSTCODE == customer.CUSTCODE).Card);

        var unknown = Unique("NO-");
        // An unknown code queues nothing and answers 0.
        Assert.Equal(0, await api.Client.GetFromJsonAsync<int>($"/Customer/PrintCustomerCardQueue?CustomerId={unknown}"));
        using (var db = api.Db())
            Assert.False(db.CardQueues.Any(q => q.cardCode == unknown));
    }
}
