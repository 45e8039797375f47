/*
 * Exercises the medical test, price list and Excel routes over HTTP, and also calls the Excel
 * import and export service directly in-process. Post and Get block on the async client and fail
 * on any non-success status. MainPriceList, Lookups and CreateTest build the rows a fact needs,
 * and facts call MainPriceList before CreateTest so that a main list is there to hold the new
 * test's price. Names carry a random suffix so that listings can be filtered down to one fact's
 * rows. The Excel facts either round-trip data through ExportFile and ImportFile, or build
 * workbooks with NPOI through Book and Cell, then read them back into TestRow.
 */
using System.Net.Http.Json;
using System.Text.Json;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Excel.Services;
using IXSAVIO.Excel.Utils;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.MedicalTests;
using IXSAVIO.Model.ViewModel.Shared;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Tests;

/// <summary>Medical tests, their prices and configuration, price lists and the Excel export (issue #7).</summary>
[Collection("api")]
public class MedicalTestsTests(ApiFixture api)
{
    /// <summary>
    /// Unlike the lookups class, no space is inserted, so callers put one in the prefix when they
    /// want it. For example, "Glucose " gives "Glucose 3f9c0a1b", while "GLU" gives "GLU3f9c0a1b".
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Blocks on .Result instead of awaiting, which lets these facts be plain void methods.
    /// EnsureSuccessStatusCode throws on any non-2xx answer before the body is read.
    /// </summary>
    T Post<T>(string url, object body)
    {
        var response = api.Client.PostAsJsonAsync(url, body).Result;
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>
    /// Uses the same blocking pattern as Post, for GET routes.
    /// </summary>
    T Get<T>(string url)
    {
        var response = api.Client.GetAsync(url).Result;
        response.EnsureSuccessStatusCode();
        return response.Content.ReadFromJsonAsync<T>().Result;
    }

    /// <summary>The main price list (lowest docid), made through the route when there is none yet.</summary>
    int MainPriceList()
    {
        // A list is made through the route only when the table is empty, using AddSubt 1 and Value
        // 0. A second context then reads the lowest docid, so a list that another fact made
        // earlier is reused.
        using (var db = api.Db())
            if (!db.PriceLists.Any())
                Assert.True(Post<bool>("/PriceLists/CreatePriceList", new CreatePriceListRequest { PriceListName = Unique("main "), AddSubt = 1, Value = 0 }));
        using (var db = api.Db())
            return db.PriceLists.Min(x => x.docid);
    }

    /// <summary>A department, a sample type and a vacutainer for tests to point at (their routes belong to the lookups issue).</summary>
    (int Department, int SampleType, int Vacutainer) Lookups()
    {
        // Every call saves a fresh department, sample type and vacutainer with the same fixed
        // names. The returned ids are the keys that SaveChanges fills in.
        using var db = api.Db();
        var department = new TestDepartment { departName = "Chemistry", isActive = true };
        var sampleType = new TestSampleType { sampleName = "Serum", isActive = true };
        var vacutainer = new TestVacutainer { vacName = "Red top", isActive = true };
        db.Add(department);
        db.Add(sampleType);
        db.Add(vacutainer);
        db.SaveChanges();
        return (department.departCode, sampleType.sampleID, vacutainer.vacID);
    }

    /// <summary>
    /// Each new test gets its own new lookup rows. The route answers the new test's code, which the
    /// facts then compare with TestCode.
    /// </summary>
    int CreateTest(string name, string shortcut, decimal price)
    {
        var (department, sampleType, vacutainer) = Lookups();
        return Post<int>("/MedicalTests/CreateTest", new CreateOrUpdateTestRequest
        {
            TestName = name, TestShortcutName = shortcut, TestDepartmentId = department, TestSampleTypeId = sampleType,
            TestVacutainerId = vacutainer, PriceInMainPriceList = price, isActive = true
        });
    }

    /// <summary>
    /// Asks for page 1 of up to 10 rows, filtered with TestName startsWith. A unique prefix such as
    /// "Glucose 3f9c0a1b" therefore matches only this fact's rows, including the one ending in "
    /// fasting".
    /// </summary>
    static DataTableFilitration Search(string value) => new()
    {
        PageNumber = 1, Rows = 10, Filters = new List<FilterMetadata> { new() { Field = "TestName", Value = value, MatchMode = "startsWith" } }
    };

    [Fact]
    public void TestsAreCreatedListedGroupedUpdatedAndDeleted()
    {
        var main = MainPriceList();
        var name = Unique("Glucose ");
        var id = CreateTest(name, Unique("GLU"), 25m);
        // The second name starts with the first, so the name search below finds both tests.
        var memberId = CreateTest(name + " fasting", Unique("GLF"), 30m);
        using (var db = api.Db())
        {
            var test = db.Tests.Single(x => x.TestCode == id);
            Assert.Equal(name, test.TestName);
            Assert.True(test.isActive);
            // The price given at creation is stored as netvalue in PricesDetails under the main
            // list's docid.
            Assert.Equal(25m, db.PricesDetails.Single(x => x.docid == main && x.TestId == id).netvalue);
            // The group link is written straight to the database, with id as the group and
            // memberId as its member at position 1.
            db.TestGroups.Add(new TestGroup { GroupTestId = id, TestId = memberId, TestOrderInGroup = 1 });
            db.SaveChanges();
        }

        // The page is read as raw JSON with camelCase names. totalCount counts both tests, and
        // items[0] must be the group test with its price and lookup names.
        var page = Post<JsonElement>("/MedicalTests/GetAllTests", Search(name));
        Assert.Equal(2, page.GetProperty("totalCount").GetInt32());
        var listed = page.GetProperty("items")[0];
        Assert.Equal(id, listed.GetProperty("id").GetInt32());
        Assert.Equal(25m, listed.GetProperty("priceInMainPriceList").GetDecimal());
        Assert.Equal(("Chemistry", "Serum", "Red top"), (listed.GetProperty("testDepartmentName").GetString(),
            listed.GetProperty("testSampleTypeName").GetString(), listed.GetProperty("testVacutainerName").GetString()));
        // A second filter on the department name plus a descending TestName sort (SortOrder -1)
        // puts "name fasting" before "name". The ids therefore come back as memberId, then id.
        var sorted = Search(name);
        sorted.Filters.Add(new() { Field = "TestDepartmentName", Value = "Chem", MatchMode = "startsWith" });
        (sorted.SortField, sorted.SortOrder) = ("TestName", -1);
        Assert.Equal(new[] { memberId, id }, Post<JsonElement>("/MedicalTests/GetAllTests", sorted).GetProperty("items").EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));

        // The group is found by its test's id, and it must list the member test as its only entry.
        var group = Get<List<GroupWithTests>>("/MedicalTests/GetAllGroupsWithTests").Single(x => x.GroupId == id);
        Assert.Equal(name, group.GroupName);
        Assert.Equal(memberId, Assert.Single(group.Tests).Id);

        // The update sets the price to 27.5 and isActive to false, and attaches fresh lookup ids
        // before posting. The stored TestDepartmentId must then be the new department.
        var update = new CreateOrUpdateTestRequest { Id = id, TestName = name + " renamed", TestShortcutName = "GLU2", PriceInMainPriceList = 27.5m, isActive = false };
        var (department, sampleType, vacutainer) = Lookups();
        (update.TestDepartmentId, update.TestSampleTypeId, update.TestVacutainerId) = (department, sampleType, vacutainer);
        Assert.True(Post<int>("/MedicalTests/UpdateTest", update) > 0);
        using (var db = api.Db())
        {
            var test = db.Tests.Single(x => x.TestCode == id);
            Assert.Equal(name + " renamed", test.TestName);
            Assert.False(test.isActive);
            Assert.Equal(department, test.TestDepartmentId);
            Assert.Equal(27.5m, db.PricesDetails.Single(x => x.docid == main && x.TestId == id).netvalue);
        }

        // Deleting the member removes its test row and all its PricesDetails rows, after which the
        // name search counts only the group test.
        Assert.True(Post<int>($"/MedicalTests/DeleteTest?id={memberId}", null) > 0);
        using (var db = api.Db())
        {
            Assert.False(db.Tests.Any(x => x.TestCode == memberId));
            Assert.False(db.PricesDetails.Any(x => x.TestId == memberId));
        }
        // The delete is logged with the test as it was before.
        Assert.True(ApiFixture.Eventually(() => { using var db = api.Db(); return db.OperationLogs.Any(l => l.ObjectDetails.Contains($"\"TestCode\":{memberId},")); }, found => found));
        Assert.Equal(1, Post<JsonElement>("/MedicalTests/GetAllTests", Search(name)).GetProperty("totalCount").GetInt32());
    }

    [Fact]
    public void DeletingAnUnknownTestChangesNothingAndGivesZero()
    {
        // Max over nullable ints gives null on an empty table. So unknown is 1000 past the highest
        // code, or simply 1000 when there are no tests.
        int unknown;
        using (var db = api.Db())
            unknown = (db.Tests.Max(x => (int?)x.TestCode) ?? 0) + 1000;
        // For a test code with no row, the delete route is expected to answer 0 rather than fail.
        Assert.Equal(0, Post<int>($"/MedicalTests/DeleteTest?id={unknown}", null));
    }

    [Fact]
    public void TestsAreSearchedByTheStartOfTheirNameAndPricedByListAndByDeal()
    {
        var main = MainPriceList();
        // The prefix is "Zq" followed by 8 hex digits, and it starts both new names and both
        // shortcuts.
        var prefix = Unique("Zq");
        var first = CreateTest(prefix + " ferritin", prefix + "FER", 40m);
        var second = CreateTest(prefix + " iron", prefix + "IRO", 15m);

        // Searching by the prefix within the main list must find exactly the two new tests, each
        // priced as it was created.
        var found = Post<List<AK_GetTestByStartWith_Result>>("/MedicalTests/GetTestByStartWithName",
            new GetTestByStartWithNameRequest { TestPriceName = prefix, PriceListId = main });
        Assert.Equal(new[] { first, second }, found.Select(x => x.TestCode).OrderBy(x => x));
        Assert.Equal(40m, found.Single(x => x.TestCode == first).Price);

        // The test already listed in ListSelectedTestsId is left out, so only second remains.
        var notChosenYet = Post<List<AK_GetTestByStartWith_Result>>("/MedicalTests/GetTestByStartWithName",
            new GetTestByStartWithNameRequest { TestPriceName = prefix, PriceListId = main, ListSelectedTestsId = new List<int> { first } });
        Assert.Equal(second, Assert.Single(notChosenYet).TestCode);

        // Asking for both codes in the main list gives one row per test, priced 40 and 15, each
        // tagged with that list's id.
        var prices = Post<List<AK_GetPriceForTestsByListOfTestCode_Result>>("/MedicalTests/GetPriceForTestsByListOfTestCode",
            new GetPriceForTestsByListOfTestCodeRequest { TestCodes = new List<int> { first, second }, PriceListIds = new List<int> { main } });
        Assert.Equal(new[] { 40m, 15m }, prices.OrderBy(x => x.TestCode).Select(x => x.Price.Value));
        Assert.All(prices, x => Assert.Equal(main, x.PriceListID));

        // A deal saved straight to the database with PriceID set to the main list makes pricing by
        // deal id yield the main list's 15 for second.
        var deal = new Deel { docname = Unique("Deal "), PriceID = main };
        using (var db = api.Db())
        {
            db.Deels.Add(deal);
            db.SaveChanges();
        }
        var byDeal = Post<List<KO_GetPriceForTestsByListOfTestCode_Result>>("/MedicalTests/GetPriceForTestsByListOfTestCodeByDeelIds",
            new GetPriceForTestsByListOfTestCodeDealIdsRequest { TestCodes = new List<int> { second }, DealIds = new List<int> { deal.docid } });
        Assert.Equal((deal.docid, second, 15m), byDeal.Select(x => (x.DeelID, x.TestCode, x.Price.Value)).Single());
    }

    [Fact]
    public void ATestsResultConfigurationIsSavedReadAndOverwritten()
    {
        MainPriceList();
        var id = CreateTest(Unique("Lipid "), Unique("LIP"), 10m);
        // Two saves go to the same TestCode. Reading back must show the second save's ReportName
        // and the R2Title that only it set, and the database must hold a single row for that code.
        Assert.True(Post<bool>("/MedicalTests/SaveTestConfigTask", new PatientResultTestConfigurationRequest { TestCode = id, ReportName = "Lipids", R1Title = "Cholesterol", ResultLength = 2 }));
        Assert.True(Post<bool>("/MedicalTests/SaveTestConfigTask", new PatientResultTestConfigurationRequest { TestCode = id, ReportName = "Lipid profile", R1Title = "Cholesterol", R2Title = "HDL", ResultLength = 2 }));

        var config = Post<PatientResultTestConfiguration>("/MedicalTests/GetTestConfigTask", new GetTestConfigRequest { TestCode = id });
        Assert.Equal("Lipid profile", config.ReportName);
        Assert.Equal("HDL", config.R2Title);
        using var db = api.Db();
        Assert.Equal("Lipid profile", db.PatientResultTestConfigurations.Single(x => x.TestCode == id).ReportName);
    }

    /// <summary>
    /// Row shape for the Excel service. Its properties are matched by ObjectPropertyName in the
    /// column lists, including DateTime, bool and TimeSpan columns that the routes never return.
    /// </summary>
    public class TestRow : IExcelTemplate
    {
        public int SheetIndex { get; set; }
        public int RowIndex { get; set; }
        public string SheetName { get; set; }
        public int Id { get; set; }
        public string TestName { get; set; }
        public string TestShortcutName { get; set; }
        public double PriceInMainPriceList { get; set; }
        public DateTime Added { get; set; }
        public bool isActive { get; set; }
        public TimeSpan At { get; set; }
    }

    /// <summary>
    /// Four columns typed int, string, string and double. ColumnIndex is left unset here, and the
    /// mismatch fact sets it to each column's position before exporting.
    /// </summary>
    static List<ExcelColumn> Columns() => new()
    {
        new ExcelColumn { ObjectPropertyName = "Id", ColumnTitle = "Id", ColumnType = ExcelColumnTypes.Int },
        new ExcelColumn { ObjectPropertyName = "TestName", ColumnTitle = "TestName", ColumnType = ExcelColumnTypes.String },
        new ExcelColumn { ObjectPropertyName = "TestShortcutName", ColumnTitle = "TestShortcutName", ColumnType = ExcelColumnTypes.String },
        new ExcelColumn { ObjectPropertyName = "PriceInMainPriceList", ColumnTitle = "PriceInMainPriceList", ColumnType = ExcelColumnTypes.Double },
    };

    /// <summary>
    /// Reads sheet index 0, named "tests", with the header in row 0 and data from row 1. Sheets and
    /// Structures are tied together by that sheet name.
    /// </summary>
    static ImportInfo Import() => new()
    {
        ExcelVersion = ExcelVersions.xlsx, HeaderRowIndex = 0, FirstRowIndex = 1,
        Sheets = new() { [0] = "tests" }, Structures = new() { ["tests"] = Columns() }
    };

    [Fact]
    public void ExportedTestsComeBackAsAWorkbookThatImportFileReads()
    {
        MainPriceList();
        var name = Unique("Export ");
        var id = CreateTest(name, Unique("EXP"), 12.5m);

        // The export route takes the same filter as GetAllTests, so the file holds only the one
        // new test. Its bytes are then read back through ImportFile.
        var file = Post<FileDto>("/MedicalTests/ExportTests", Search(name));
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", file.FileType);
        Assert.EndsWith(".xlsx", file.FileName);

        var excel = new ExcelService();
        excel.ImportFile(new MemoryStream(file.FileContent), Import(), out List<TestRow> rows);
        // The errors text is the assertion message, so it is shown only when an error was
        // recorded.
        Assert.False(excel.HasErrors, excel.GetErrors()?.ToString());
        var row = Assert.Single(rows);
        // The price comes back as the double 12.5, because TestRow types that column as double.
        Assert.Equal((id, name, 12.5), (row.Id, row.TestName, row.PriceInMainPriceList));
    }

    [Fact]
    public void ImportFileReportsAValueThatDoesNotFitItsColumn()
    {
        // The shortcut holds text, and the import below types column 2 (TestShortcutName) as Int,
        // so reading it must record an error.
        var rows = new List<GetAllMedicalTestsResponse> { new() { Id = 1, TestName = "ok", TestShortcutName = "not a number", PriceInMainPriceList = 1 } };
        var columns = Columns();
        // Sets ColumnIndex to each column's position, 0 to 3, for the export.
        columns.ForEach(c => c.ColumnIndex = columns.IndexOf(c));
        var bytes = new ExcelService().ExportFile(new List<ExportInfo<GetAllMedicalTestsResponse>>
        {
            new() { ExcelVersion = ExcelVersions.xlsx, SheetName = "tests", HeaderRowIndex = 0, Columns = columns, DataList = rows }
        });
        // Import calls Columns afresh, so changing the third column's type here leaves the
        // export's column list untouched.
        var import = Import();
        import.Structures["tests"][2].ColumnType = ExcelColumnTypes.Int;

        var excel = new ExcelService();
        excel.ImportFile(new MemoryStream(bytes), import, out List<TestRow> read);
        Assert.True(excel.HasErrors);
        Assert.NotNull(excel.GetErrors());
    }

    [Fact]
    public void ADateAndABoolExportedAsXlsxOrXlsReadBack()
    {
        // The same export-then-import round trip runs for both formats. The second row's isActive
        // is left at its default, false.
        foreach (var version in new[] { ExcelVersions.xlsx, ExcelVersions.xls })
        {
            var columns = new List<ExcelColumn>
            {
                new() { ObjectPropertyName = "Added", ColumnTitle = "Added", ColumnIndex = 0, ColumnType = ExcelColumnTypes.Date },
                new() { ObjectPropertyName = "isActive", ColumnTitle = "isActive", ColumnIndex = 1, ColumnType = ExcelColumnTypes.Bool },
            };
            var day = new DateTime(2024, 3, 14);
            var bytes = new ExcelService().ExportFile(new List<ExportInfo<TestRow>>
            {
                new() { ExcelVersion = version, SheetName = "tests", HeaderRowIndex = 0, Columns = columns, DataList = new() { new() { Added = day, isActive = true }, new() { Added = day } } }
            });

            var excel = new ExcelService();
            excel.ImportFile(new MemoryStream(bytes), new ImportInfo { ExcelVersion = version, HeaderRowIndex = 0, FirstRowIndex = 1, Sheets = new() { [0] = "tests" }, Structures = new() { ["tests"] = columns } }, out List<TestRow> read);
            Assert.False(excel.HasErrors, excel.GetErrors()?.ToString());
            // Both rows must come back in the written order, with the date and bool they were
            // written with.
            Assert.Equal(new[] { (day, true), (day, false) }, read.Select(r => (r.Added, r.isActive)));
        }
    }

    /// <summary>An xlsx sheet "tests" with the given header row, then one row per fill.</summary>
    static MemoryStream Book(string[] titles, params Action<NPOI.SS.UserModel.IRow>[] rows)
    {
        // Header titles go to cells 0..n-1 of row 0, and fill i writes row i+1. Write is told to
        // leave the stream open, which the rewind to 0 and the later read both need.
        var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
        var sheet = workbook.CreateSheet("tests");
        var header = sheet.CreateRow(0);
        for (var i = 0; i < titles.Length; i++) header.CreateCell(i).SetCellValue(titles[i]);
        for (var i = 0; i < rows.Length; i++) rows[i](sheet.CreateRow(i + 1));
        var stream = new MemoryStream();
        workbook.Write(stream, true);
        stream.Position = 0;
        return stream;
    }

    /// <summary>
    /// Stores a number with its own new style and number format, so Excel shows a date, time or
    /// percent through that format. For example, 0.45 with "0%" shows as 45%.
    /// </summary>
    static NPOI.SS.UserModel.ICell Cell(NPOI.SS.UserModel.IRow row, int column, double value, string format)
    {
        var cell = row.CreateCell(column);
        cell.SetCellValue(value);
        cell.CellStyle = row.Sheet.Workbook.CreateCellStyle();
        cell.CellStyle.DataFormat = row.Sheet.Workbook.CreateDataFormat().GetFormat(format);
        return cell;
    }

    [Fact]
    public void ASecondImportOnTheSameServiceAndColumnsReadsOnlyItsOwnFile()
    {
        // Keeps only Id and TestName. All three imports below reuse one ExcelService and one
        // ImportInfo.
        var columns = Columns().Take(2).ToList();
        var import = new ImportInfo { ExcelVersion = ExcelVersions.xlsx, HeaderRowIndex = 0, FirstRowIndex = 1, Sheets = new() { [0] = "tests" }, Structures = new() { ["tests"] = columns } };
        var excel = new ExcelService();
        // First file: "x" cannot be read as the int Id, so errors are reported.
        excel.ImportFile(Book(new[] { "Id", "TestName" }, r => { r.CreateCell(0).SetCellValue("x"); r.CreateCell(1).SetCellValue("a"); }), import, out List<TestRow> first);
        Assert.True(excel.HasErrors);

        // Second file: the columns are in swapped order and are found by header title. The first
        // import's errors are not carried over, so Id 3 and TestName "b" come back clean.
        excel.ImportFile(Book(new[] { "TestName", "Id" }, r => { r.CreateCell(0).SetCellValue("b"); r.CreateCell(1).SetCellValue(3); }), import, out List<TestRow> second);
        Assert.False(excel.HasErrors, excel.GetErrors()?.ToString());
        Assert.Equal((3, "b"), (second.Single().Id, second.Single().TestName));

        // Third file: it has no Id header, which is reported as an error and yields no rows.
        excel.ImportFile(Book(new[] { "TestName", "Other" }, r => { r.CreateCell(0).SetCellValue("c"); r.CreateCell(1).SetCellValue(4); }), import, out List<TestRow> third);
        Assert.True(excel.HasErrors);
        Assert.Empty(third);
    }

    [Fact]
    public void DateTimeAndPercentCellsAreReadAsTheyShow()
    {
        // The Percentage column fills PriceInMainPriceList under the title "Discount".
        var columns = new List<ExcelColumn>
        {
            new() { ObjectPropertyName = "Added", ColumnTitle = "Added", ColumnType = ExcelColumnTypes.Date },
            new() { ObjectPropertyName = "At", ColumnTitle = "At", ColumnType = ExcelColumnTypes.Time },
            new() { ObjectPropertyName = "PriceInMainPriceList", ColumnTitle = "Discount", ColumnType = ExcelColumnTypes.Percentage },
        };
        // Row 1 holds a date in a date-only format, the text "abc" in the time column, and 0.45
        // formatted as a percent. Row 2 holds a date-time, then a time of day stored as its
        // fraction of a day (TotalDays) in a 12-hour format, and has no percent cell.
        var file = Book(new[] { "Added", "At", "Discount" },
            r => { Cell(r, 0, new DateTime(2024, 3, 4).ToOADate(), "m/d/yy"); r.CreateCell(1).SetCellValue("abc"); Cell(r, 2, 0.45, "0%"); },
            r => { Cell(r, 0, new DateTime(2024, 3, 4, 21, 7, 0).ToOADate(), "m/d/yy h:mm"); Cell(r, 1, new TimeSpan(21, 7, 20).TotalDays, "h:mm:ss AM/PM"); });

        var excel = new ExcelService();
        excel.ImportFile(file, new ImportInfo { ExcelVersion = ExcelVersions.xlsx, HeaderRowIndex = 0, FirstRowIndex = 1, Sheets = new() { [0] = "tests" }, Structures = new() { ["tests"] = columns } }, out List<TestRow> read);
        // Expected: the date-only cell reads as midnight, the unreadable time as TimeSpan.Zero,
        // the percent as 45 (0.45 × 100), and the row with no percent cell as 0.
        Assert.Equal(new[] { (new DateTime(2024, 3, 4), TimeSpan.Zero, 45.0), (new DateTime(2024, 3, 4, 21, 7, 0), new TimeSpan(21, 7, 20), 0.0) }, read.Select(r => (r.Added, r.At, r.PriceInMainPriceList)));
        // The error text must name the bad value "abc".
        Assert.Contains("abc", excel.GetErrors()?.ToString());
        Assert.DoesNotContain("سطر رقم 3", excel.GetErrors().ToString());
    }

    [Fact]
    public void ManyRowsOfAWrapTextColumnAndARequiredColumnWithNotesExportToXls()
    {
        // The name column wraps its text, and the Id column is required and carries a note. The
        // 4001 rows are exported as .xls.
        var columns = new List<ExcelColumn>
        {
            new() { ObjectPropertyName = "TestName", ColumnTitle = "TestName", ColumnIndex = 0, ColumnType = ExcelColumnTypes.String, WrapText = true },
            new() { ObjectPropertyName = "Id", ColumnTitle = "Id", ColumnIndex = 1, ColumnType = ExcelColumnTypes.Int, IsRequired = true, Notes = "the test's code" },
        };
        var rows = Enumerable.Range(1, 4001).Select(i => new TestRow { Id = i, TestName = "test " + i }).ToList();
        var bytes = new ExcelService().ExportFile(new List<ExportInfo<TestRow>> { new() { ExcelVersion = ExcelVersions.xls, SheetName = "tests", HeaderRowIndex = 0, Columns = columns, DataList = rows } });

        // The bytes are opened as an HSSF workbook. The note must be the Id header cell's comment,
        // and row 4001 (the last one, after the header at 0) must still hold its text with wrap
        // set.
        var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(new MemoryStream(bytes)).GetSheetAt(0);
        Assert.Equal("the test's code", sheet.GetRow(0).GetCell(1).CellComment.String.String);
        Assert.Equal(("test 4001", true), (sheet.GetRow(4001).GetCell(0).StringCellValue, sheet.GetRow(4001).GetCell(0).CellStyle.WrapText));
    }

    [Fact]
    public void PriceListsAreCreatedListedRepricedByPercentageResetAndDeleted()
    {
        var main = MainPriceList();
        var testId = CreateTest(Unique("Ca "), Unique("CA"), 80m);
        // Reads a test's netvalue in the main list, to check every repriced row against it.
        decimal? MainPrice(MELMEBEXContext db, int test) => db.PricesDetails.Single(x => x.docid == main && x.TestId == test).netvalue;

        var name = Unique("Insurance ");
        // Worked from the test's main price of 80: AddSubt 1 with Value 10 gives 88 (80 × 1.10),
        // and AddSubt 2 with Value 25 gives 60 (80 × 0.75), as checked below.
        Assert.True(Post<bool>("/PriceLists/CreatePriceList", new CreatePriceListRequest { PriceListName = name, AddSubt = 1, Value = 10 }));
        var lower = Unique("Staff ");
        Assert.True(Post<bool>("/PriceLists/CreatePriceList", new CreatePriceListRequest { PriceListName = lower, AddSubt = 2, Value = 25 }));
        int id;
        using (var db = api.Db())
        {
            id = db.PriceLists.Single(x => x.docname == name).docid;
            Assert.True(db.PriceLists.Single(x => x.docid == id).isActive);
            var lowerId = db.PriceLists.Single(x => x.docname == lower).docid;
            Assert.Equal(88m, db.PricesDetails.Single(x => x.docid == id && x.TestId == testId).netvalue);
            Assert.Equal(60m, db.PricesDetails.Single(x => x.docid == lowerId && x.TestId == testId).netvalue);
            // A new list gets a price row for each row of the main list, so both lists hold the
            // same count.
            Assert.Equal(db.PricesDetails.Count(x => x.docid == main), db.PricesDetails.Count(x => x.docid == id));
        }

        Assert.Contains(Get<List<GetAllPriceListsResponse>>("/PriceLists/GetAllPriceLists"), x => x.PriceListID == id && x.PriceListName == name);
        var list = Post<JsonElement>("/PriceLists/GetListOfPriceLists", new GetAllPriceListRequset { PageNumber = 1, Rows = 1000 });
        Assert.Contains(list.GetProperty("items").EnumerateArray(), x => x.GetProperty("docid").GetInt32() == id && x.GetProperty("testsCount").GetInt32() > 0);

        // Deactivating the list must hide it from GetAllPriceLists and from GetListOfPriceLists
        // filtered on isActive.
        Assert.True(Post<bool>("/PriceLists/UpdatePriceList", new UpdatePriceListRequest { PriceListID = id, PriceListName = name + " B", isActive = false }));
        using (var db = api.Db())
            Assert.False(db.PriceLists.Single(x => x.docid == id).isActive);
        Assert.DoesNotContain(Get<List<GetAllPriceListsResponse>>("/PriceLists/GetAllPriceLists"), x => x.PriceListID == id);
        Assert.DoesNotContain(Post<JsonElement>("/PriceLists/GetListOfPriceLists", new GetAllPriceListRequset { isActive = true, PageNumber = 1, Rows = 1000 })
            .GetProperty("items").EnumerateArray(), x => x.GetProperty("docid").GetInt32() == id);

        // Repricing by 20 percent works from the main list, e.g. 80 × 1.2 = 96.
        var repriced = Get<List<KO_UpdatePriceListPrecentageFromMainPriceID_Result>>($"/PriceLists/UpdatePriceListPrecentageFromMainPriceID?SelectedPriceList={id}&Precentage=20");
        Assert.Equal(96m, repriced.Single(x => x.TestCode == testId).netvalue);
        using (var db = api.Db())
        {
            Assert.Equal(96m, db.PricesDetails.Single(x => x.docid == id && x.TestId == testId).netvalue);
            // Every row of the list must equal its main price times 1.2, rounded to 2 places, or
            // be null where the main price is null.
            Assert.All(db.PricesDetails.Where(x => x.docid == id).ToList(), p => Assert.Equal(MainPrice(db, p.TestId) is decimal m ? Math.Round(m * 1.2m, 2) : null, p.netvalue));
        }

        // Resetting copies the main list's prices back, so the test is at 80 again.
        var reset = Get<List<KO_UpdatePriceListByMainPriceList_Result>>($"/PriceLists/UpdatePriceListByMainPriceList?selectedPriceList={id}");
        Assert.Equal(80m, reset.Single(x => x.TestCode == testId).netvalue);
        using (var db = api.Db())
            Assert.Equal(80m, db.PricesDetails.Single(x => x.docid == id && x.TestId == testId).netvalue);

        // A second delete of the same id answers false, since the list is gone.
        Assert.True(Post<bool>($"/PriceLists/DeletePriceList?priceListId={id}", null));
        using (var db = api.Db())
        {
            Assert.False(db.PriceLists.Any(x => x.docid == id));
            Assert.False(db.PricesDetails.Any(x => x.docid == id));
        }
        Assert.False(Post<bool>($"/PriceLists/DeletePriceList?priceListId={id}", null));
    }
}
