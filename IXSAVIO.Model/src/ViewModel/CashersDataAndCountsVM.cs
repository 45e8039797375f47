/*
 * Pairs a collection of drawer result rows with one casher counts result, so both travel in a
 * single response.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel
{
    public class CashersDataAndCountsVM
    {
        public ICollection<KO_GetDrawer_Result> data { get; set; }
        public KO_GetCashers_Result getCounts { get; set; }
    }
}
