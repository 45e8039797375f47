/*
 * Serves the ASF report, the payment reports and per-user statistics for a date range. It also
 * keeps the list of samples excluded from the ASF report. Excluding a sample adds a row to
 * SamplesExcludedFromASFReports, bringing it back deletes that sample's rows, and
 * GetRemoveAsfReport lists the excluded samples. Each call opens and disposes its own context.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace IXSAVIO.Business
{
    public class ReportingBLL : IXSAVIOBaseBLL
    {
        public ReportingBLL(string LabID) : base(LabID) { }
        
        public List<KO_GetASFReportDetails_Result> GetAsfReport(DateTime dateFrom, DateTime dateTo)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // ToList runs the query before the context is disposed.
                return context.KO_GetASFReportDetails(dateFrom, dateTo).ToList();
            }
        }
        
        public List<KO_UserDeelStatistics_Result> UserDeelStatistics(DateTime dateFrom, DateTime dateTo)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                var result = context.KO_UserDeelStatistics(dateFrom, dateTo).ToList();
                // Rows whose Deels is null are dropped in memory, after all rows have been loaded
                // from the query.
                return result.Where(x => x.Deels != null).ToList();
            }
        }

        public object RemoveIteminASF(int UserId , int Reqdetid, DateTime date)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // Each call adds a new row even when the sample is already excluded, so one
                // REQDETID can gather several exclusion rows.
                SamplesExcludedFromASFReport NewSamplesExcludedFromASFReport = new SamplesExcludedFromASFReport();
                NewSamplesExcludedFromASFReport.Created_BY = UserId;
                NewSamplesExcludedFromASFReport.Created_AT = date;
                NewSamplesExcludedFromASFReport.REQDETID = Reqdetid;
                context.SamplesExcludedFromASFReports.Add(NewSamplesExcludedFromASFReport);
                // The SaveChanges count is ignored, and 1 is returned whenever no exception is
                // thrown. Exceptions reach the caller.
                context.SaveChanges();
                return 1;
            }
        }

        //getDeletedASFReports
        public List<KO_getDeletedASFReports_Result> GetRemoveAsfReport(DateTime dateFrom, DateTime dateTo)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // Uses the same date range arguments as GetAsfReport, and the list is built while
                // the context is open.
                return context.KO_getDeletedASFReports(dateFrom, dateTo).ToList();
            }
        }
        
        /// <summary>
        /// Brings a sample back into the ASF report by deleting its exclusion rows, all of them if
        /// it was excluded several times; a sample never excluded is left as it is.
        /// </summary>
        public object AddIteminASF(int Reqdetid)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                List<SamplesExcludedFromASFReport> Tobedeleted = context.SamplesExcludedFromASFReports.Where(x => x.REQDETID == Reqdetid).ToList();
                context.SamplesExcludedFromASFReports.RemoveRange(Tobedeleted);
                // As in RemoveIteminASF, 1 comes back even when no row matched and nothing was
                // deleted.
                context.SaveChanges();
                return 1;
            }
        }

        public List<KO_PaymentsDetailReport_Result> PaymentsDetailReport(DateTime dateFrom, DateTime dateTo)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // ToList builds the payment rows before the context is disposed.
                return context.KO_PaymentsDetailReport(dateFrom, dateTo).ToList();
            }
        }

        public List<KO_PaymentsDetailStatisticsReport_Result> PaymentsDetailStatisticsReport(DateTime dateFrom, DateTime dateTo)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // The statistics rows are returned as the query gives them, with no filtering
                // here.
                return context.KO_PaymentsDetailStatisticsReport(dateFrom, dateTo).ToList();
            }
        }
    }
}
