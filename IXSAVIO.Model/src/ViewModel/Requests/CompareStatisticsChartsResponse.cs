/*
 * Chart payload of label strings and ChartDataSet series; both lists start empty, not null, so
 * callers can Add directly.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class CompareStatisticsChartsResponse
    {
        public List<string> Labels { get; set; } = new List<string>();
        public List<ChartDataSet> DataSets { get; set; } = new List<ChartDataSet>();
    }
}
