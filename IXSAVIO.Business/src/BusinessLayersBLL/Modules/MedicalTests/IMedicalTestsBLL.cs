/*
 * Declares the medical test operations: searching tests by prefix or by name and shortcut, and
 * pricing a list of test codes either plainly or by deal ids. It also covers creating, updating,
 * reading and deleting tests, paging them through a data table filter, listing groups with their
 * tests, exporting tests to a file, and saving and reading the patient result configuration for a
 * test.
 */
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.MedicalTests;
using IXSAVIO.Model.ViewModel.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    public interface IMedicalTestsBLL
    {
        Task<List<AK_GetTestByStartWith_Result>> GetTestByStartWith(GetTestByStartWithNameRequest model);
        List<AK_GetTestByName_Result> GetTestByNameOrShortCutName(string TestName);
        Task<List<AK_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCode(GetPriceForTestsByListOfTestCodeRequest model);
        Task<List<KO_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCodeByDeelIds(GetPriceForTestsByListOfTestCodeDealIdsRequest model);
        Task<int> CreateTest(CreateOrUpdateTestRequest request);
        Task<int> UpdateTest(CreateOrUpdateTestRequest request);
        /// <summary>
        /// GetAllTests and ExportTests both take a DataTableFilitration, so one filter shape serves
        /// both the paged list and the export.
        /// </summary>
        Task<PaginatedList<GetAllMedicalTestsResponse>> GetAllTests(DataTableFilitration request);
        Task<List<GroupWithTests>> GetAllGroupsWithTests();
        Task<Test> GetTestById(int id);
        Task<int> DeleteTest(int id);
        Task<FileDto> ExportTests(DataTableFilitration model);
        Task<bool> SaveTestConfigTask(PatientResultTestConfigurationRequest model);
        Task<PatientResultTestConfiguration> GetTestConfigTask(GetTestConfigRequest model);
    }
}
