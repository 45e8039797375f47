/*
 * Bundles three dashboard result lists with a date range. The dates are strings here, not
 * DateTime, so their format depends on whoever fills them.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class DashboardAndStaticsticsVM
    {
        public List<KO_Dashboard_Result> data { get; set; }
        public List<KO_Dashboard_Payemnts_Result> payments { get; set; }
        public List<KO_Dashboard_Number_Statistics_Result> dataNumbers { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
    }
}
