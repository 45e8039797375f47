/*
 * Drives the lookup routes over HTTP through the shared api fixture and checks each change twice:
 * in the JSON the routes answer, and in the database through api.Db(). Every row a test makes
 * carries a random name suffix, and the shared listings are filtered down to those names, so tests
 * in the "api" collection can share one database without seeing each other's rows. Deals and
 * memberships also take a random block of RowOrder values, so that reorders act on their own three
 * rows. The four plain lookups share one routine for create, list, update and delete. The last
 * fact checks the error answer for deleting an id that is not there.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Tests;

/// <summary>
/// Joining the "api" collection means this class is handed the same ApiFixture instance as the
/// other classes in that collection, and xUnit runs the classes of one collection one after another
/// rather than in parallel.
/// </summary>
[Collection("api")]
public class LookupsTests(ApiFixture api)
{
    /// <summary>
    /// Appends the first 8 of the 32 hex digits of a new GUID, e.g. "deal A 3f9c0a1b". A name is
    /// then all but certain to be new in the shared database, so the Contains filters below find
    /// only this fact's rows.
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];
    // Reorders move every row whose RowOrder lies between drag and drop: keep ours apart from other tests' rows.
    static int UniqueRowOrder() => Random.Shared.Next(1_000_000, 2_000_000_000);

    /// <summary>
    /// Fails the fact unless the answer is 200 OK, then deserializes the body into T. It serves
    /// both the object answers and the bare int counts that the update, reorder and delete routes
    /// return.
    /// </summary>
    async Task<T> Read<T>(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<T>();
    }

    [Fact]
    public async Task DealsAreListedCreatedUpdatedReorderedAndDeletedWithTheirOperationLog()
    {
        // A deal must point at a price list, so one is saved straight into the database first.
        // SaveChanges fills priceList.docid, which the create requests below then use.
        var priceList = new PriceList { docname = Unique("price list"), isActive = true };
        using (var db = api.Db())
        {
            db.PriceLists.Add(priceList);
            db.SaveChanges();
        }
        int order = UniqueRowOrder();
        string[] names = [Unique("deal A"), Unique("deal B"), Unique("deal C")];
        for (int i = 0; i < names.Length; i++)
        {
            // The three deals are created at order, order+1 and order+2, so both the listing and
            // the reorder below can be checked by position.
            var created = await Read<DealViewModel>(await api.Client.PostAsJsonAsync("/Deel/CreateDeel",
                new DealViewModel { Name = names[i], IsActive = true, PriceListId = priceList.docid, RowOrder = order + i, RatioOnTotal = 0.25m }));
            Assert.Equal(names[i], created.Name);
        }
        // Reads the whole deal list and keeps only this fact's names. There is no OrderBy here, so
        // the order checks below rest on the order in which the route answers.
        async Task<List<DealViewModel>> Ours() => (await api.Client.GetFromJsonAsync<List<DealViewModel>>("/Deel/GetAllDeel")).Where(d => names.Contains(d.Name)).ToList();
        var listed = await Ours();
        Assert.Equal(names, listed.Select(d => d.Name));
        // PriceListName in each answer must be the docname of the list saved above.
        Assert.All(listed, d => Assert.Equal(priceList.docname, d.PriceListName));
        // Reads the stored rows back and checks that each one's created_by equals api.UserId.
        using (var db = api.Db())
            Assert.All(db.Deels.Where(d => names.Contains(d.docname)).ToList(), d => Assert.Equal(api.UserId, d.created_by));

        // The operation log entry is found by the first deal's name inside ObjectDetails.
        // Eventually is handed the query together with the condition Count > 0, and Assert.Single
        // then demands exactly one matching entry.
        var log = ApiFixture.Eventually(() => { using var db = api.Db(); return db.OperationLogs.Where(l => l.ObjectDetails.Contains(names[0])).ToList(); }, l => l.Count > 0);
        Assert.Equal(api.UserId, Assert.Single(log).CreatedBy);
        Assert.Contains("\"PageId\":10", log[0].FullDesctiption);   // PageEnum.Lookups_Deel
        Assert.Contains("\"DataType\":38", log[0].FullDesctiption); // LogDataTypeEnum.Lookups_AddDeal

        // names[0] is replaced as well, so Ours, which filters on names, still finds the renamed
        // deal.
        var first = listed[0];
        first.Name = Unique("deal A renamed");
        names[0] = first.Name;
        // After the update, the stored row is read by Id to check docname and that modify_by is
        // api.UserId.
        Assert.Equal(1, await Read<int>(await api.Client.PostAsJsonAsync("/Deel/UpdateDeel", first)));
        using (var db = api.Db())
        {
            var deel = db.Deels.Find(first.Id);
            Assert.Equal(first.Name, deel.docname);
            Assert.Equal(api.UserId, deel.modify_by);
        }

        // Drag the last deal to the top: the others move down one place.
        Assert.Equal(3, await Read<int>(await api.Client.PostAsJsonAsync("/Deel/ReOrderDeelDeel", new ReOrderViewModel { rowOrderDrag = order + 2, rowOrderDrop = order })));
        // Worked through: C at order+2 is dragged to order, and A and B shift down to order+1 and
        // order+2. All three rows change, which is the 3 the reorder answered, and the listing now
        // reads C, A, B.
        listed = await Ours();
        Assert.Equal([names[2], names[0], names[1]], listed.Select(d => d.Name));
        Assert.Equal([order, order + 1, order + 2], listed.Select(d => d.RowOrder.Value));

        // Delete takes the id in the query string and sends no body. The row must then be gone
        // from both the listing and the database.
        Assert.Equal(1, await Read<int>(await api.Client.PostAsync($"/Deel/DeleteDeel?id={first.Id}", null)));
        Assert.DoesNotContain(await Ours(), d => d.Id == first.Id);
        using (var db = api.Db())
            Assert.Null(db.Deels.Find(first.Id));
    }

    [Fact]
    public async Task MembershipsAreListedCreatedUpdatedReorderedAndDeleted()
    {
        int order = UniqueRowOrder();
        string[] names = [Unique("membership A"), Unique("membership B"), Unique("membership C")];
        for (int i = 0; i < names.Length; i++)
            Assert.Equal(names[i], (await Read<IdNameDropDown>(await api.Client.PostAsJsonAsync("/Membership/CreateMembership",
                new IdNameDropDown { Id = 0, Name = names[i], IsActive = true, RowOrder = order + i }))).Name);
        // Unlike the deal listing, this one is sorted by RowOrder here, so the position checks do
        // not depend on the route's order.
        async Task<List<IdNameDropDown>> Ours() => (await api.Client.GetFromJsonAsync<List<IdNameDropDown>>("/Membership/GetAllMembership"))
            .Where(m => names.Contains(m.Name)).OrderBy(m => m.RowOrder).ToList();
        var listed = await Ours();
        Assert.Equal(names, listed.Select(m => m.Name));
        // The dropdown listing must also hold all three new memberships.
        Assert.Equal(3, (await api.Client.GetFromJsonAsync<List<IdNameDropDown>>("/Membership/GetAllForDropDownMembership")).Count(m => names.Contains(m.Name)));

        var first = listed[0];
        // names[0] is kept in step so that Ours still finds the row. Memberships are updated with
        // PUT, whereas deals are updated with POST.
        first.Name = names[0] = Unique("membership A renamed");
        Assert.Equal(1, await Read<int>(await api.Client.PutAsJsonAsync("/Membership/UpdateMembership", first)));
        // The membership's stored name lives in the Mebname column.
        using (var db = api.Db())
            Assert.Equal(first.Name, db.memberships.Find(first.Id).Mebname);

        // Dragging A from order down to order+2 moves B and C up one place each. That gives B, C,
        // A, and all 3 rows change.
        Assert.Equal(3, await Read<int>(await api.Client.PostAsJsonAsync("/Membership/ReOrderMembership", new ReOrderViewModel { rowOrderDrag = order, rowOrderDrop = order + 2 })));
        Assert.Equal([names[1], names[2], names[0]], (await Ours()).Select(m => m.Name));

        Assert.Equal(1, await Read<int>(await api.Client.PostAsync($"/Membership/DeleteMembership?id={first.Id}", null)));
        Assert.DoesNotContain(await Ours(), m => m.Id == first.Id);
        using (var db = api.Db())
            Assert.Null(db.memberships.Find(first.Id));
    }

    /// <summary>Create, list (both lists), update (PUT) and delete through one of the plain id-and-name lookups.</summary>
    async Task PlainLookup(string path, Func<MELMEBEXContext, int, string> nameInDb)
    {
        // The route path becomes the name prefix, e.g. "/Titles 1a2b3c4d", so each lookup's rows
        // carry their own marker.
        string name = Unique(path);
        // Action URLs are built from path and Suffix. For example, "/Titles" gives
        // /Titles/CreateTitle, and "/TestDepartment" gives /TestDepartment/CreateTestDepartment.
        Assert.Equal(name, (await Read<IdNameDropDown>(await api.Client.PostAsJsonAsync($"{path}/Create{Suffix(path)}",
            new IdNameDropDown { Id = 0, Name = name, IsActive = true }))).Name);
        // Assert.Single with a filter fails if the unique name appears zero times or more than
        // once. It yields the row carrying the id the database gave it.
        var created = Assert.Single(await api.Client.GetFromJsonAsync<List<IdNameDropDown>>($"{path}/GetAll{Suffix(path)}"), x => x.Name == name);
        Assert.True(created.IsActive);
        Assert.Contains(await api.Client.GetFromJsonAsync<List<IdNameDropDown>>($"{path}/GetAllForDropDown{Suffix(path)}"), x => x.Id == created.Id);
        // nameInDb looks the row up by that id in a fresh context.
        using (var db = api.Db())
            Assert.Equal(name, nameInDb(db, created.Id));

        // The renamed row is sent back whole with PUT and must then show its new name in the
        // listing and in the database.
        created.Name = Unique(path + " renamed");
        Assert.Equal(1, await Read<int>(await api.Client.PutAsJsonAsync($"{path}/Update{Suffix(path)}", created)));
        Assert.Contains(await api.Client.GetFromJsonAsync<List<IdNameDropDown>>($"{path}/GetAll{Suffix(path)}"), x => x.Id == created.Id && x.Name == created.Name);
        using (var db = api.Db())
            Assert.Equal(created.Name, nameInDb(db, created.Id));

        Assert.Equal(1, await Read<int>(await api.Client.PostAsync($"{path}/Delete{Suffix(path)}?id={created.Id}", null)));
        Assert.DoesNotContain(await api.Client.GetFromJsonAsync<List<IdNameDropDown>>($"{path}/GetAll{Suffix(path)}"), x => x.Id == created.Id);
        // nameInDb answers null through its ?. when Find returns no row, and this final check
        // relies on that.
        using (var db = api.Db())
            Assert.Null(nameInDb(db, created.Id));
    }

    /// <summary>
    /// The action suffix is the path without its leading slash, e.g. "/Vacutianer" gives
    /// "Vacutianer". "/Titles" is the exception, since its actions end in "Title".
    /// </summary>
    static string Suffix(string path) => path == "/Titles" ? "Title" : path[1..];

    /// <summary>
    /// Each of these facts passes a route path and a lambda that reads the name column of the
    /// matching table by id.
    /// </summary>
    [Fact]
    public Task TitlesAreListedCreatedUpdatedAndDeleted() =>
        PlainLookup("/Titles", (db, id) => db.Titles.Find(id)?.TitleName);

    [Fact]
    public Task VacutainersAreListedCreatedUpdatedAndDeleted() =>
        PlainLookup("/Vacutianer", (db, id) => db.TestVacutainers.Find(id)?.vacName);

    [Fact]
    public Task TestDepartmentsAreListedCreatedUpdatedAndDeleted() =>
        PlainLookup("/TestDepartment", (db, id) => db.TestDapartments.Find(id)?.departName);

    [Fact]
    public Task TestSampleTypesAreListedCreatedUpdatedAndDeleted() =>
        PlainLookup("/TestSampleType", (db, id) => db.TestSampleTypes.Find(id)?.sampleName);

    [Fact]
    public async Task DeletingAnIdThatDoesNotExistAnswersWithTheErrorHandlersServerError()
    {
        // The lookup finds no row and hands null to Remove (ArgumentNullException): the error middleware answers 500 with the message.
        var response = await api.Client.PostAsync("/Titles/DeleteTitle?id=-1", null);
        // The body is read as raw JSON. It must carry the request path and a message containing
        // "entity", and it must not carry an exceptionStackTrace property.
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        var body = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("/Titles/DeleteTitle", body.GetProperty("Path").GetString());
        Assert.Contains("entity", body.GetProperty("Message").GetString());
        Assert.False(body.TryGetProperty("exceptionStackTrace", out _));
        // The same answer when the Authorization header is no token.
        var basic = new HttpRequestMessage(HttpMethod.Post, "/Titles/DeleteTitle?id=-1") { Headers = { Authorization = new AuthenticationHeaderValue("Basic", "dXNlcjpwdw==") } };
        // SendAsync sends the request's own Basic header instead of any default Authorization
        // header, and the answer must still be the same 500 with the same message.
        var answered = await api.Client.SendAsync(basic);
        Assert.Equal(HttpStatusCode.InternalServerError, answered.StatusCode);
        Assert.Contains("entity", JsonDocument.Parse(await answered.Content.ReadAsStringAsync()).RootElement.GetProperty("Message").GetString());
    }
}
