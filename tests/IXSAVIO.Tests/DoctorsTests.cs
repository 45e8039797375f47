/*
 * Exercises the Doctors HTTP routes end to end: adding, searching by name, renaming, setting a
 * telephone, exporting a workbook, and reading last visits and per-day statistics. Post blocks on
 * the async client, fails on a non-success status and deserialises the JSON body. Unique adds a
 * random suffix to every name, so searches on the shared database match only this test's doctors.
 * Visits are written straight into the REQ table. Some results are checked in the database
 * afterwards, and operation logs are polled with Eventually until the expected count appears.
 */
using System.Net.Http.Json;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Doctors;
using IXSAVIO.Model.ViewModel.Requests;
using NPOI.XSSF.UserModel;

namespace IXSAVIO.Tests;

/// <summary>Doctors: added, found, renamed, given a telephone, exported, their last visits and statistics (issue #9).</summary>
[Collection("api")]
public class DoctorsTests(ApiFixture api)
{
    /// <summary>
    /// A fixed day for the seeded visits and fillers. The statistics labels asserted below are
    /// derived from it and the day after.
    /// </summary>
    static readonly DateTime Day = new(2032, 5, 10, 9, 0, 0);

    /// <summary>
    /// Eight hex characters from a fresh GUID follow the prefix, e.g. Unique("Dr ") gives "Dr "
    /// plus eight characters, so prefix[3..] later leaves only the random part.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    T Post<T>(string url, object body)
    {
        // .Result blocks on each call, so these tests run synchronously against the shared client.
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    int AddDoctor(string name)
    {
        var created = Post<CreateDoctorResponse>("/Doctors/AddNewDoctor", new CreateDoctorRequest { NewDoctorName = name });
        // A successful add echoes the name and returns the new DoctorID in the same response.
        Assert.Equal(("success", name), (created.Result, created.DoctorName));
        return created.DoctorID;
    }

    /// <summary>Seeds a visit (REQ row) sent by the doctor, as the visits screen would have written it.</summary>
    string Visit(int doctorId, DateTime date, double total)
    {
        // DOCID is "D" plus twelve hex characters, unique per call. All three date fields take the
        // same value, so the visit counts on that day.
        var req = new REQ { DOCID = "D" + Guid.NewGuid().ToString("N")[..12], DOCTORID = doctorId, DOCDATE = date, CREATED_AT = date, DELVDATE = date, THETOTAL = total, CUSTNAME = "زائر" };
        using var db = api.Db();
        db.REQs.Add(req);
        db.SaveChanges();
        return req.DOCID;
    }

    [Fact]
    public void DoctorsAreAddedFoundRenamedAndGivenATelephone()
    {
        var prefix = Unique("Dr ");
        // An eight-digit random number after "05" gives a ten-character phone that the log search
        // below can pick out.
        var phone = "05" + Random.Shared.Next(10_000_000, 99_999_999);
        var id = AddDoctor(prefix + " Salem");
        using (var db = api.Db())
        {
            var doctor = db.Doctors.Single(x => x.DoctorID == id);
            Assert.Equal((prefix + " Salem", api.UserId), (doctor.DoctorName, doctor.Created_by));
        }

        // The default start-with search matches the full prefix but not the random part alone.
        // SearchMode 1 and GetDoctorByName both find the doctor from text inside the name.
        Assert.Equal(id, Assert.Single(Post<List<KO_GetDoctorStartWith_Result>>("/Doctors/GetDoctorByNameStartWith", new DoctorNameRequest { DoctorName = prefix })).DoctorID);
        Assert.Empty(Post<List<KO_GetDoctorStartWith_Result>>("/Doctors/GetDoctorByNameStartWith", new DoctorNameRequest { DoctorName = prefix[3..] }));
        Assert.Equal(id, Assert.Single(Post<List<KO_GetDoctorStartWith_Result>>("/Doctors/GetDoctorByNameStartWith", new DoctorNameRequest { DoctorName = prefix[3..], SearchMode = 1 })).DoctorID);
        Assert.Equal(id, Assert.Single(Post<List<DoctorNameIDResponse>>("/Doctors/GetDoctorByName", new DoctorNameRequest { DoctorName = prefix[3..] })).DoctorID);

        var renamed = Post<UpdateDoctorResponse>("/Doctors/UpdateDoctorName", new UpdateDoctorRequest { DoctorId = id, NewDoctorName = prefix + " Karim" });
        // The rename response carries the old name as well as the new one.
        Assert.Equal(("success", prefix + " Salem", prefix + " Karim"), (renamed.Result, renamed.OldDoctorName, renamed.NewDoctorName));
        var phoned = Post<UpdateDoctorTelephoneResponse>("/Doctors/UpdateDoctorTelephoneTask", new UpdateDoctorTelephoneParameters { DoctorId = id, TelephoneNumber = phone });
        Assert.Equal(("success", phone), (phoned.Result, phoned.NewDoctorPhone));
        using (var db = api.Db())
        {
            var doctor = db.Doctors.Single(x => x.DoctorID == id);
            Assert.Equal((prefix + " Karim", phone), (doctor.DoctorName, doctor.Telephone));
        }
        var found = Assert.Single(Post<List<KO_GetDoctorStartWith_Result>>("/Doctors/GetDoctorByNameStartWith", new DoctorNameRequest { DoctorName = prefix }));
        Assert.Equal((prefix + " Karim", phone), (found.DoctorName, found.Telephone));
        // Adding, renaming and setting the telephone together leave three log rows found by the
        // unique prefix or phone. Eventually retries until the count reaches three.
        var logs = ApiFixture.Eventually(() => { using var db = api.Db(); return db.OperationLogs.Where(l => l.FullDesctiption.Contains(prefix) || l.FullDesctiption.Contains(phone)).ToList(); }, l => l.Count == 3);
        Assert.Equal(3, logs.Count);
    }

    [Fact]
    public void RenamingOrPhoningAnUnknownDoctorFailsAndChangesNothing()
    {
        int unknown;
        using (var db = api.Db())
            unknown = (db.Doctors.Max(x => (int?)x.DoctorID) ?? 0) + 1000;
        // Both routes still answer with a success status, so Post does not throw, but they report
        // "Failed" in the body and insert nothing.
        Assert.Equal("Failed", Post<UpdateDoctorResponse>("/Doctors/UpdateDoctorName", new UpdateDoctorRequest { DoctorId = unknown, NewDoctorName = "nobody" }).Result);
        Assert.Equal("Failed", Post<UpdateDoctorTelephoneResponse>("/Doctors/UpdateDoctorTelephoneTask", new UpdateDoctorTelephoneParameters { DoctorId = unknown, TelephoneNumber = "1" }).Result);
        using (var db = api.Db())
            Assert.False(db.Doctors.Any(x => x.DoctorID == unknown || x.DoctorName == "nobody"));
    }

    [Fact]
    public void ADoctorPastTheFirstHundredRowsIsFound()
    {
        using (var db = api.Db())
        {
            // A hundred fillers are saved before the searched doctor, so the lookup has to reach
            // past the first hundred rows to find it.
            db.Doctors.AddRange(Enumerable.Range(0, 100).Select(_ => new Doctor { DoctorName = Unique("Filler "), created_at = Day }));
            db.SaveChanges();
        }
        var name = Unique("Late ");
        var id = AddDoctor(name);

        Assert.Equal(id, Assert.Single(Post<List<DoctorNameIDResponse>>("/Doctors/GetDoctorByName", new DoctorNameRequest { DoctorName = name })).DoctorID);
    }

    [Fact]
    public void FoundDoctorsAreExportedAsAWorkbook()
    {
        var prefix = Unique("Excel ");
        var first = AddDoctor(prefix + " A");
        var second = AddDoctor(prefix + " B");

        var file = Post<FileDto>("/Doctors/GetDoctorByNameForExcel", new DoctorNameRequest { DoctorName = prefix });
        Assert.Equal(("Doctors.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"), (file.FileName, file.FileType));
        // The workbook is rebuilt from the returned bytes. Row 0 holds the headers, with the ID in
        // column 0 and DoctorName in column 1.
        var sheet = new XSSFWorkbook(new MemoryStream(file.FileContent)).GetSheet("Doctors");
        Assert.Equal("DoctorName", sheet.GetRow(0).GetCell(1).StringCellValue);
        // LastRowNum is zero-based, so Range(1, LastRowNum) covers every data row after the
        // header. Rows are sorted by ID before comparing, because the export order is not part of
        // the check.
        var rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => ((int)sheet.GetRow(i).GetCell(0).NumericCellValue, sheet.GetRow(i).GetCell(1).StringCellValue));
        Assert.Equal(new[] { (first, prefix + " A"), (second, prefix + " B") }, rows.OrderBy(x => x.Item1));
    }

    [Fact]
    public void ADoctorsLastVisitsAndStatisticsCountTheVisitsHeSent()
    {
        var name = Unique("Stats ");
        var id = AddDoctor(name);
        var other = AddDoctor(Unique("Other "));
        var morning = Visit(id, Day, 100);
        var noon = Visit(id, Day.AddHours(3), 50);
        var nextDay = Visit(id, Day.AddDays(1), 70);
        // The visit five days later lies outside the statistics range but still counts among the
        // last visits. The other doctor's visit counts in neither.
        Visit(id, Day.AddDays(5), 999);
        Visit(other, Day, 10);

        var last = Post<List<KO_GetLastVisitsForDoctor_Result>>("/Doctors/GetLastVisitsForDoctor", new DoctorIDRequest { DoctorId = id });
        // Four visits return, newest first. Skipping the newest leaves the next-day, noon and
        // morning visits in that order.
        Assert.Equal(4, last.Count);
        Assert.Equal(new[] { nextDay, noon, morning }, last.Skip(1).Select(x => x.DOCID));

        // The range covers the seeded day and the next, giving two labels. Data set 100 counts
        // visits per day (2, then 1) and data set 1 sums totals (100+50=150, then 70).
        var stats = Post<CompareStatisticsChartsResponse>("/Doctors/GetAllDoctorStatisticsData", new DateRangeWithDoctor { doctorId = id, DateFrom = Day.Date, DateTo = Day.Date.AddDays(1) });
        Assert.Equal(new[] { "2032-05-10", "2032-05-11" }, stats.Labels);
        var count = stats.DataSets.Single(x => x.DocTypeNumber == 100);
        Assert.Equal("عدد الزيارات", count.DocTypeName);
        Assert.Equal(new int?[] { 2, 1 }, count.Total);
        Assert.Equal(new int?[] { 150, 70 }, stats.DataSets.Single(x => x.DocTypeNumber == 1).Total);

        // VisitCount covers all four of this doctor's visits, since no date range applies here.
        Assert.Equal(4, Post<List<KO_GetDoctorStartWith_Result>>("/Doctors/GetDoctorByNameStartWith", new DoctorNameRequest { DoctorName = name }).Single().VisitCount);
    }
}
