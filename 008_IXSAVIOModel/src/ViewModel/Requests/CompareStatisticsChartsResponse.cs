using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class CompareStatisticsChartsResponse
    {
        public List<string> Labels { get; set; }
        public List<ChartDataSet> DataSets { get; set; }
    }
}
