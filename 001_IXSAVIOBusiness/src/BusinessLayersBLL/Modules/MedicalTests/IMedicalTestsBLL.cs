using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    /// <summary>
    /// Test lookup by prefix or by name or shortcut name, and prices for a list of test codes.
    /// </summary>
    public interface IMedicalTestsBLL
    {
        Task<List<AK_GetTestByStartWith_Result>> GetTestByStartWith(GetTestByStartWithNameRequest model);
        List<AK_GetTestByName_Result> GetTestByNameOrShortCutName(string TestName);
        Task<List<AK_GetPriceForTestsByListOfTestCode_Result>> GetPriceForTestsByListOfTestCode(GetPriceForTestsByListOfTestCodeRequest model);
    }
}
