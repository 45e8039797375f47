/*
 * Handles a lab's medical tests: stored-query searches and price lookups, test create, update and
 * delete, a filtered and sorted listing, its Excel export, group listings and per-test result
 * configurations, each call on its own context. CreateTest and UpdateTest copy request fields
 * through SetTest, save the test, then write its price in the main price list, the list with the
 * lowest docid, through SetPriceInMainPriceList. GetAllTests and ExportTests share the query built
 * by GetTests, which adds dynamic LINQ filters and sorting only for fields that name a property of
 * the response type.
 */
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Excel.Services;
using IXSAVIO.Excel.Utils;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.MedicalTests;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Model.ViewModel.Shared;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    /// <summary>
    /// Test lookups served by stored queries on the lab database.
    /// </summary>
    public class MedicalTestsBLL : IXSAVIOBaseBLL, IMedicalTestsBLL
    {
        public MedicalTestsBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Matches on either the full or the shortcut name, as the method name says; the matching
        /// rule lives in the query.
        /// </summary>
        public List<AK_GetTestByName_Result> GetTestByNameOrShortCutName(string TestName)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return DB.AK_GetTestByName(TestName);
        }

        /// <summary>
        /// ListSelectedTestsId is passed through so the query can take tests that are already
        /// chosen into account.
        /// </summary>
        public async Task<List<AK_GetTestByStartWith_Result>> GetTestByStartWith(GetTestByStartWithNameRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.AK_GetTestByStartWith(model.TestPriceName, model.PriceListId, model.ListSelectedTestsId);
        }

        /// <summary>
        /// Looks up prices for several tests against several price lists in one call.
        /// </summary>
        public async Task<List<AK_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCode(GetPriceForTestsByListOfTestCodeRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.AK_GetPriceForTestsByListOfTestCode(model.TestCodes, model.PriceListIds);
        }

        /// <summary>
        /// Same lookup as the one above, but keyed by deal IDs instead of price list IDs, through a
        /// different stored query.
        /// </summary>
        public async Task<List<KO_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCodeByDeelIds(GetPriceForTestsByListOfTestCodeDealIdsRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.KO_GetPriceForTestsByListOfTestCode(model.TestCodes, model.DealIds);
        }

        /// <summary>
        /// The main price list is the first one (lowest id); the test's price there is PriceInMainPriceList.
        /// </summary>
        public async Task<int> CreateTest(CreateOrUpdateTestRequest request)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Only the creation stamp is set here; SetTest fills the rest, and the server clock
            // supplies created_at.
            Test test = new Test() { created_at = DateTime.Now, created_by = request.UserId };
            SetTest(test, request);
            DB.Tests.Add(test);
            // The test is saved first so its TestCode is set before the price row that refers to
            // it is written.
            await DB.SaveChangesAsync();
            await SetPriceInMainPriceList(DB, test.TestCode, request.PriceInMainPriceList);
            return test.TestCode;
        }

        public async Task<int> UpdateTest(CreateOrUpdateTestRequest request)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            Test test = await DB.Tests.FirstOrDefaultAsync(x => x.TestCode == request.Id);
            SetTest(test, request);
            test.modify_at = DateTime.Now;
            test.modify_by = request.UserId;
            // The result adds the rows written by both saves: for example 1 for the test and 1 for
            // the price gives 2, and the price part is 0 when no price list exists.
            return await DB.SaveChangesAsync() + await SetPriceInMainPriceList(DB, test.TestCode, request.PriceInMainPriceList);
        }

        private static void SetTest(Test test, CreateOrUpdateTestRequest request)
        {
            test.TestName = request.TestName;
            test.TestCap = request.TestShortcutName;
            // Each chained assignment writes the same value to the Id column and the short column;
            // GetTests reads the short ones (TestDep, TestSmp, TestVac).
            test.TestDepartmentId = test.TestDep = request.TestDepartmentId;
            test.TestSampleTypeId = test.TestSmp = request.TestSampleTypeId;
            test.TestVacutainerId = test.TestVac = request.TestVacutainerId;
            test.isActive = request.isActive;
        }

        private static async Task<int> SetPriceInMainPriceList(MELMEBEXContext DB, int testCode, decimal price)
        {
            // The cast to int? makes MinAsync return null on an empty PriceLists table instead of
            // throwing.
            int? mainPriceListId = await DB.PriceLists.MinAsync(x => (int?)x.docid);
            if (mainPriceListId == null)
            {
                return 0;
            }
            PricesDetails priceDetails = await DB.PricesDetails.FirstOrDefaultAsync(x => x.docid == mainPriceListId && x.TestId == testCode);
            if (priceDetails == null)
            {
                // With no price row for this test in the main list a new one is added; otherwise
                // the existing row is updated in place.
                priceDetails = new PricesDetails() { docid = mainPriceListId.Value, TestId = testCode };
                DB.PricesDetails.Add(priceDetails);
            }
            priceDetails.netvalue = price;
            // If the price equals the stored one, change tracking marks nothing on an existing row
            // and the save returns 0.
            return await DB.SaveChangesAsync();
        }

        private static readonly Dictionary<string, string> MatchModes = new()
        {
            ["startsWith"] = "{0}.StartsWith(@0)", ["contains"] = "{0}.Contains(@0)", ["notContains"] = "!{0}.Contains(@0)",
            ["endsWith"] = "{0}.EndsWith(@0)", ["equals"] = "{0} == @0", ["notEquals"] = "{0} != @0"
        };

        /// <summary>
        /// A name passes only if it matches a public instance property of
        /// GetAllMedicalTestsResponse, ignoring case; null is checked as an empty name and fails.
        /// </summary>
        private static bool IsColumn(string field) => typeof(GetAllMedicalTestsResponse).GetProperty(field ?? "", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance) != null;

        /// <summary>
        /// Each filter with a value narrows the tests on its column (compared as text) by its match mode; filters on
        /// other columns are skipped. The sort column comes first, then the code.
        /// </summary>
        private static IQueryable<GetAllMedicalTestsResponse> GetTests(MELMEBEXContext DB, DataTableFilitration request)
        {
            // When no price list exists the id is null, no price row matches, and every
            // PriceInMainPriceList falls back to 0.
            int? mainPriceListId = DB.PriceLists.Min(x => (int?)x.docid);
            var query = DB.Tests.OrderBy(x => x.TestCode).Select(x => new GetAllMedicalTestsResponse
            {
                Id = x.TestCode,
                TestName = x.TestName,
                TestShortcutName = x.TestCap,
                TestDepartmentId = x.TestDep,
                TestDepartmentName = x.TestDepartment.departName,
                TestSampleTypeId = x.TestSmp,
                TestSampleTypeName = x.TestSampleType.sampleName,
                TestVacutainerId = x.TestVac,
                TestVacutainerName = x.TestVacutainer.vacName,
                PriceInMainPriceList = DB.PricesDetails.Where(p => p.docid == mainPriceListId && p.TestId == x.TestCode).Select(p => p.netvalue).FirstOrDefault() ?? 0,
                isActive = x.isActive
            });
            // A null Filters list gives no filters; filters with an empty value or a field that
            // fails IsColumn are skipped.
            foreach (var filter in request.Filters?.Where(f => !string.IsNullOrEmpty(f.Value) && IsColumn(f.Field)) ?? [])
            {
                // Each filter adds a Where, so they combine with AND; the column is turned into
                // text first, so Id 15 matches startsWith 1.
                query = query.Where(string.Format(MatchModes[filter.MatchMode], $"Convert.ToString({filter.Field})"), filter.Value);
            }
            // A negative SortOrder sorts descending, zero or positive ascending, with Id breaking
            // ties; without a valid sort the TestCode order set above stays.
            return request.SortOrder != null && IsColumn(request.SortField) ? query.OrderBy($"{request.SortField} {(request.SortOrder < 0 ? "desc" : "asc")}, Id") : query;
        }

        public async Task<PaginatedList<GetAllMedicalTestsResponse>> GetAllTests(DataTableFilitration request)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // GetTests only builds the query; it runs inside CreateAsync while this context is
            // still open.
            return await PaginatedList<GetAllMedicalTestsResponse>.CreateAsync(GetTests(DB, request), request.PageNumber, request.Rows);
        }

        /// <summary>
        /// A group is a test (GroupTest) whose member tests are listed in their order in the group.
        /// </summary>
        public async Task<List<GroupWithTests>> GetAllGroupsWithTests()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Deleted group rows are left out, and rows are sorted by TestOrderInGroup before
            // grouping, so each group's tests keep that order.
            var rows = await DB.TestGroups.Where(x => !x.isDeleted).OrderBy(x => x.TestOrderInGroup)
                .Select(x => new { x.GroupTestId, GroupName = x.GroupTest.TestName, x.TestId, x.Test.TestName, x.Test.isActive, x.TestOrderInGroup })
                .ToListAsync();
            // Grouping happens in memory after the load; groups appear in the order of their first
            // member, keyed by group id and name.
            return rows.GroupBy(x => new { x.GroupTestId, x.GroupName })
                .Select(g => new GroupWithTests
                {
                    GroupId = g.Key.GroupTestId,
                    GroupName = g.Key.GroupName,
                    Tests = g.Select(x => new IdNameDropDown { Id = x.TestId, Name = x.TestName, IsActive = x.isActive, RowOrder = x.TestOrderInGroup }).ToList()
                })
                .ToList();
        }

        public async Task<Test> GetTestById(int id)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Null when no test has this code.
            return await DB.Tests.FirstOrDefaultAsync(x => x.TestCode == id);
        }

        /// <summary>
        /// Removes the test with its prices in every price list.
        /// </summary>
        public async Task<int> DeleteTest(int id)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // FirstAsync throws when no test has this code, before anything is removed; both
            // removals are written by one SaveChangesAsync.
            DB.Tests.Remove(await DB.Tests.FirstAsync(x => x.TestCode == id));
            DB.PricesDetails.RemoveRange(DB.PricesDetails.Where(x => x.TestId == id));
            return await DB.SaveChangesAsync();
        }

        /// <summary>
        /// The tests GetAllTests would list, all pages, as an xlsx workbook.
        /// </summary>
        public async Task<FileDto> ExportTests(DataTableFilitration model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // No paging here: every row that passes the filters is loaded, in the requested sort.
            var rows = await GetTests(DB, model).ToListAsync();
            // Four columns on one right-to-left sheet: Id, name, shortcut name and the main-list
            // price written as a double.
            var bytes = new ExcelService().ExportFile(new List<ExportInfo<GetAllMedicalTestsResponse>>
            {
                new ExportInfo<GetAllMedicalTestsResponse>
                {
                    ExcelVersion = ExcelVersions.xlsx,
                    SheetName = "Tests",
                    HeaderRowIndex = 0,
                    IsRightToLeft = true,
                    DataList = rows,
                    Columns = new List<ExcelColumn>
                    {
                        new ExcelColumn { ObjectPropertyName = nameof(GetAllMedicalTestsResponse.Id), ColumnTitle = "Id", ColumnIndex = 0, ColumnType = ExcelColumnTypes.Int },
                        new ExcelColumn { ObjectPropertyName = nameof(GetAllMedicalTestsResponse.TestName), ColumnTitle = "TestName", ColumnIndex = 1, ColumnType = ExcelColumnTypes.String },
                        new ExcelColumn { ObjectPropertyName = nameof(GetAllMedicalTestsResponse.TestShortcutName), ColumnTitle = "TestShortcutName", ColumnIndex = 2, ColumnType = ExcelColumnTypes.String },
                        new ExcelColumn { ObjectPropertyName = nameof(GetAllMedicalTestsResponse.PriceInMainPriceList), ColumnTitle = "PriceInMainPriceList", ColumnIndex = 3, ColumnType = ExcelColumnTypes.Double },
                    }
                }
            });
            return new FileDto("Tests.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", bytes);
        }

        /// <summary>
        /// One configuration per test code: the existing one is overwritten, else a new one is added.
        /// </summary>
        public async Task<bool> SaveTestConfigTask(PatientResultTestConfigurationRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // With no stored configuration a new entity is used, whose ID is 0.
            var config = await DB.PatientResultTestConfigurations.FirstOrDefaultAsync(x => x.TestCode == model.TestCode) ?? new PatientResultTestConfiguration();
            // The model takes the stored ID so SetValues, which copies properties by name from the
            // model onto the entity, does not change the key.
            model.PatientResultTestConfigurationID = config.PatientResultTestConfigurationID;
            DB.Entry(config).CurrentValues.SetValues(model);
            // ID 0 means the entity is new and must be added; an existing one is already tracked
            // and saves as an update.
            if (config.PatientResultTestConfigurationID == 0)
            {
                DB.PatientResultTestConfigurations.Add(config);
            }
            // False when nothing was written, which includes saving values identical to the stored
            // ones.
            return await DB.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// Null when the test has no configuration.
        /// </summary>
        public async Task<PatientResultTestConfiguration> GetTestConfigTask(GetTestConfigRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.PatientResultTestConfigurations.FirstOrDefaultAsync(x => x.TestCode == model.TestCode);
        }
    }
}
