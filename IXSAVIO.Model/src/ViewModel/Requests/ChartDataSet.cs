/*
 * One chart series: a document type's name and number plus a list of nullable integer totals.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class ChartDataSet
    {
        public string DocTypeName { get; set; }
        public int DocTypeNumber { get; set; }
        public List<int?> Total { get; set; }
    }
}
