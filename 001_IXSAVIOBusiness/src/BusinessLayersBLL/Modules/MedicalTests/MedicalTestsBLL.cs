using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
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
    }
}
