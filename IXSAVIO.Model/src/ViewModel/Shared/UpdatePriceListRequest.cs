/*
 * Update input naming a price list by integer id, with its new name and a non-nullable isActive
 * that is false unless set.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel.Shared
{
    public class UpdatePriceListRequest
    {
        public int PriceListID { get; set; }
        public string PriceListName { get; set; }
        public bool isActive { get; set; }
    }
}
