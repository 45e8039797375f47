using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class ReportsBLL : IXSAVIOBaseBLL
    {
        public ReportsBLL(string LabID) : base(LabID) { }

        public async Task<List<KHA_GetAllVisitsByDeelIDInRange_Result>> GetDeelReport(DeelReportRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.KHA_GetAllVisitsByDeelIDInRange(model.deelId, model.DateFrom, model.DateTo);
        }
    }
}
