/*
 * Input for a new price list: its name and two plain integers, AddSubt and Value, unchecked here.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel.Shared
{
    public class CreatePriceListRequest
    {
        public string PriceListName { get; set; }
        public int AddSubt { get; set; }
        public int Value { get; set; }
    }
}
