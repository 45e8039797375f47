/*
 * Keyless EF Core row of one visit's amounts. The amounts are nullable doubles, while
 * CalcTotalBalance, CheckAfterDiscount and CheckTheVALUE are required ints, and SystemIndicator
 * and Cashers are text. Unlike the other rows, this class is not partial, so it cannot be extended
 * in another file.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public class KO_GetBalanceForPeriodResult
    {
        public string VisitId { get; set; }
        public string CustomerName { get; set; }
        public int DaySerial { get; set; }
        public double? Total { get; set; }
        public double? DiscountValue { get; set; }
        public double? FirstValueAfterDiscount { get; set; }
        public double? SecondValueAfterDiscount { get; set; }
        public double? Others { get; set; }
        public double? Paied { get; set; }
        public double? Later { get; set; }
        public int CalcTotalBalance { get; set; }
        public int CheckAfterDiscount { get; set; }
        public int CheckTheVALUE { get; set; }
        public double? ShouldInPaiedAndLater { get; set; }
        public string SystemIndicator { get; set; }
        public string Cashers { get; set; }
    }
}
