/*
 * One labelled date range for a comparison chart, given by DateFrom, DateTo and TextLabel.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class AK_CompareStatisticsCharts_ParamsDetails
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string TextLabel { get; set; }
    }
}
