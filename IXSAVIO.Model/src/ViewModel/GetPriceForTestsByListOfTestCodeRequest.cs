/*
 * Carries test codes and price list ids; GetPriceForTestsByListOfTestCodePriceListIdsRequest
 * inherits both lists.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class GetPriceForTestsByListOfTestCodeRequest
    {
        public List<int> TestCodes { get; set; }
        public List<int> PriceListIds { get; set; }
    }
}
