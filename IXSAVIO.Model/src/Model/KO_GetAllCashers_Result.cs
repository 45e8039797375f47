/*
 * Keyless EF Core row per pid, held as text, with nullable double totals for income, outgoings,
 * the drawer, and visit or other cash and payments.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllCashers_Result
    {
        public string pid { get; set; }
        public double? Allincome { get; set; }
        public double? Allout { get; set; }
        public double? AllInDrawer { get; set; }
        public double? AllCashNewVisit { get; set; }
        public double? AllCashOldVisit { get; set; }
        public double? AllPaiedVisit { get; set; }
        public double? AllPaiedOther { get; set; }
        public double? AllCashOther { get; set; }
    }
}
