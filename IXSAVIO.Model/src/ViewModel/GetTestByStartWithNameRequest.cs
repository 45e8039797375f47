/*
 * Search input made of TestPriceName text, one PriceListId, and the ids of tests already selected.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class GetTestByStartWithNameRequest
    {
        public string TestPriceName { get; set; }
        public int PriceListId { get; set; }
        public List<int> ListSelectedTestsId { get; set; }
    }
}
