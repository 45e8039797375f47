/*
 * Declares sampling operations: loading sampling rows between two dates for a pid value, running
 * an operation request, and a true-or-false check on a document id.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface ISamplingBLL
    {
        List<AK_SamplingData_Result> GetAllSamplingData(DateTime dateFrom, DateTime dateTo,int pid);
        SamplingOperationResponse Operations(SamplingOperationParameters model);
        bool CheckSecond(string docid);
    }
}
