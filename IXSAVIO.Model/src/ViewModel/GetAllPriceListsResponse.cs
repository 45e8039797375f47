/*
 * One price list entry in a response, with its id and display name.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class GetAllPriceListsResponse
    {
        public int PriceListID { get; set; }
        public string PriceListName { get; set; }
    }
}
