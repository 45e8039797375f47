/*
 * Integration tests for the report routes: the deal report as JSON rows and as two kinds of
 * workbook, a visit's result for one test, and a sample workbook to download. DealWithVisits seeds
 * a customer, a test, a doctor created through the API, and four visits of a fresh deal, of which
 * only two fall inside the request's range. The export tests open the returned bytes with NPOI and
 * compare the first column with the expected visit ids. Post blocks on the async client and throws
 * on a non-success status.
 */
using System.Net.Http.Json;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Doctors;
using IXSAVIO.Model.ViewModel.Requests;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace IXSAVIO.Tests;

/// <summary>The deal report (rows and workbooks), a visit's test result and the sample workbook (issue #9).</summary>
[Collection("api")]
public class ReportsTests(ApiFixture api)
{
    /// <summary>
    /// Fixed day for every visit here; report ranges run from its midnight to the next midnight.
    /// </summary>
    static readonly DateTime Day = new(2032, 7, 20, 10, 0, 0);
    /// <summary>
    /// Random multiple of ten; each deal takes the next step of ten, so deal + 1 is free for a
    /// decoy visit.
    /// </summary>
    static int lastDeal = Random.Shared.Next(100_000, 1_000_000) * 10;

    T Post<T>(string url, object body)
    {
        // Blocks with .Result, so the synchronous tests can call the API directly.
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>Seeds a visit (REQ row, with its tests) of the deal, as the visits screen would have written it.</summary>
    string Visit(int deal, DateTime date, Action<REQ> set = null, params int[] testCodes)
    {
        // The id is "R" plus twelve hex characters; the visit is tied to a deal rather than a
        // branch, and set runs after the defaults so it can override them.
        var req = new REQ { DOCID = "R" + Guid.NewGuid().ToString("N")[..12], DEELID = deal, DOCDATE = date, CREATED_AT = date, DELVDATE = date, DaySerial = Random.Shared.Next(1, 999), CUSTNAME = "زائر" };
        set?.Invoke(req);
        using var db = api.Db();
        db.REQs.Add(req);
        foreach (var code in testCodes)
            db.REQDETs.Add(new REQDET { DOCID = req.DOCID, TESTCODE = code, DEELID = deal, DOCDATE = date, DEVDATE = date });
        db.SaveChanges();
        return req.DOCID;
    }

    /// <summary>A deal with two visits in the range (one with a customer, a doctor and tests) and visits left out.</summary>
    (DeelReportRequest Request, string First, string Second) DealWithVisits()
    {
        var deal = Interlocked.Add(ref lastDeal, 10);
        var customer = "C" + Guid.NewGuid().ToString("N")[..10];
        // TestCode is assigned by the database on SaveChanges and then read for the first visit's
        // test row.
        var test = new Test { TestName = "Ferritin", TestCap = "FER", isActive = true };
        using (var db = api.Db())
        {
            db.CUSTOMERS.Add(new CUSTOMER { CUSTCODE = customer, CUSTNAME = "منى" });
            db.Tests.Add(test);
            db.SaveChanges();
        }
        var doctor = Post<CreateDoctorResponse>("/Doctors/AddNewDoctor", new CreateDoctorRequest { NewDoctorName = "Dr Report " + deal }).DoctorID;
        var first = Visit(deal, Day, r => { r.CUSTCODE = customer; r.DOCTORID = doctor; r.THETOTAL = 120; r.DEELAMOUNT = 90; r.CUSTAMOUNT = 30; }, test.TestCode);
        // At Day + 1 day + 8 hours, which is 18:00 on the day after Day, after DateTo's midnight,
        // yet this visit is expected in the report, so the whole DateTo day counts. The visit two
        // days later and the one on deal + 1 stay out.
        var second = Visit(deal, Day.AddDays(1).AddHours(8));
        Visit(deal, Day.AddDays(2));
        Visit(deal + 1, Day);
        return (new DeelReportRequest { deelId = deal, DateFrom = Day.Date, DateTo = Day.Date.AddDays(1) }, first, second);
    }

    [Fact]
    public void TheDealReportListsTheDealsVisitsOfTheRange()
    {
        var (request, first, second) = DealWithVisits();

        var rows = Post<List<KHA_GetAllVisitsByDeelIDInRange_Result>>("/Reports/GetDeelReport", request);
        Assert.Equal(new[] { first, second }, rows.Select(x => x.DOCID));
        var row = rows[0];
        // The Tests column shows the test's cap, "FER", not its name.
        Assert.Equal(("منى", "Dr Report " + request.deelId, "FER", Day), (row.CUSTNAME, row.DoctorName, row.Tests, row.DOCDATE));
        Assert.Equal((120.0, 90.0, 30.0), (row.THETOTAL.Value, row.DEELAMOUNT.Value, row.CUSTAMOUNT.Value));
    }

    /// <summary>
    /// Reads rows 1 to LastRowNum and skips header row 0. LastRowNum is the zero-based index of the
    /// last row, so two data rows give indexes 1 and 2.
    /// </summary>
    static List<string> FirstColumn(ISheet sheet) => Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).GetCell(0).StringCellValue).ToList();

    [Fact]
    public async Task TheDealReportIsExportedAsAWorkbookBothWays()
    {
        var (request, first, second) = DealWithVisits();

        // Returns the workbook inside a FileDto with its name, content type and bytes.
        var file = Post<FileDto>("/Reports/ExportDeelReportTask", request);
        Assert.Equal(("DeelReport.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"), (file.FileName, file.FileType));
        var sheet = new XSSFWorkbook(new MemoryStream(file.FileContent)).GetSheet("Visits");
        Assert.Equal("DOCID", sheet.GetRow(0).GetCell(0).StringCellValue);
        Assert.Equal(new[] { first, second }, FirstColumn(sheet));

        // This route sends the workbook bytes as the response body itself, with the spreadsheet
        // media type.
        var response = await api.Client.PostAsJsonAsync("/Reports/ExportDeelReportToExcelSheet", request);
        response.EnsureSuccessStatusCode();
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType.MediaType);
        var workbook = new XSSFWorkbook(new MemoryStream(await response.Content.ReadAsByteArrayAsync()));
        Assert.Equal(new[] { first, second }, FirstColumn(workbook.GetSheet("Visits")));
    }

    [Fact]
    public void AVisitsResultIsReadForOneTest()
    {
        var visit = Visit(Interlocked.Add(ref lastDeal, 10), Day);
        var test = new Test { TestName = "Hemoglobin", TestCap = "HB", isActive = true };
        using (var db = api.Db())
        {
            db.Tests.Add(test);
            db.SaveChanges();
            db.PatientResults.Add(new PatientResult { DOCID = visit, TestCode = test.TestCode, R1 = "13.5", R2 = "g/dL", Comment1 = "normal" });
            // A result for another test code on the same visit, which the query must leave out.
            db.PatientResults.Add(new PatientResult { DOCID = visit, TestCode = test.TestCode + 100_000, R1 = "other" });
            db.SaveChanges();
        }

        var result = Assert.Single(Post<List<KO_GetPatientResultByDocidAndTestCode_Result>>("/Reports/GetReportResult", new ReportResultRequest { VisitId = visit, TestCode = test.TestCode }));
        Assert.Equal((visit, "Hemoglobin", "13.5", "g/dL", "normal"), (result.DOCID, result.TestName, result.R1, result.R2, result.Comment1));
        // A test code with no result gives an empty list.
        Assert.Empty(Post<List<KO_GetPatientResultByDocidAndTestCode_Result>>("/Reports/GetReportResult", new ReportResultRequest { VisitId = visit, TestCode = test.TestCode + 1 }));
    }

    [Fact]
    public async Task TheSampleWorkbookIsDownloaded()
    {
        var response = await api.Client.GetAsync("/Reports/DownloadFile/DownloadFile");
        response.EnsureSuccessStatusCode();
        Assert.Equal("Sample.xlsx", response.Content.Headers.ContentDisposition.FileName);
        var header = new XSSFWorkbook(new MemoryStream(await response.Content.ReadAsByteArrayAsync())).GetSheetAt(0).GetRow(0);
        // The header cells must equal the row class's property names in the order reflection
        // returns them.
        Assert.Equal(typeof(KHA_GetAllVisitsByDeelIDInRange_Result).GetProperties().Select(p => p.Name), header.Cells.Select(c => c.StringCellValue));
    }
}
