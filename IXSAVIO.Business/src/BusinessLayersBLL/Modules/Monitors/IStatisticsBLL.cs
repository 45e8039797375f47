/*
 * Declares the dashboard statistics calls: totals and charts for a date range, some of them
 * filtered by branch or by test code, payment details, dashboard numbers per branch, two
 * asynchronous comparison chart loads from lists of parameter rows, and the dashboard counters.
 * LoadTestChart returns object, so callers must know the shape the implementation builds.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IStatisticsBLL
    {
        StaticsticsVM GetAllData(DateTime DateFrom, DateTime DateTo);
        object LoadTestChart(DateTime dateFrom, DateTime dateTo,int testCode);
        List<KO_ChartGetVisitCount_Result> LoadVisitChart(DateTime dateFrom, DateTime dateTo, int branchID);
        List<KO_PaymentsDetail_Result> GetPaymentsDetails(DateTime dateFrom, DateTime dateTo, int branchID);
        /// <summary>
        /// Formats one dashboard card value, chosen by index, as a string.
        /// </summary>
        string PrintValue(DashBoardCards cards, int index);
        List<DashboardNumbers> GetAllDataByBranch(GetStatisticsByBranchRequest model);
        Task<CompareStatisticsChartsResponse> GetAllCompareStatisticsdData(List<AK_CompareStatisticsCharts_ParamsDetails> data);
        Task<CompareStatisticsChartsResponse> GetAllCompareStatisticsByBranchCharts(List<AK_CompareStatisticsByBranchCharts_ParamsDetails> data);
        KO_DashboardCounters_Result getStatisticsCounters();
    }
}
