/*
 * Shapes for drop-down lists and for row reordering. Each list item pairs an ID and a name with an
 * active flag and a row order.
 */
using IXSAVIO.Logger.Model;
using System;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class IdNameDropDown
    {
        public required int Id { get; set; }
        public required string Name { get; set; }
        public required bool IsActive { get; set; }
        public int? val1 { get; set; }
        public int RowOrder { get; set; }
    }


    /// <summary>
    /// Unlike IdNameDropDown, Id is not required and RowOrder is nullable here.
    /// </summary>
    public class DealViewModel
    {
        public int Id { get; set; }
        public required string Name { get; set; }
        public required bool IsActive { get; set; }
        public string PriceListName { get; set; }
        public int PriceListId { get; set; }
        public int? RowOrder { get; set; }
        public Decimal? RatioOnTotal { get; set; }
    }
    /// <summary>
    /// Holds the row order that was dragged and the row order it was dropped on.
    /// </summary>
    public class ReOrderViewModel
    {
        public int rowOrderDrag { get; set; }
        public int rowOrderDrop { get; set; }
    }
}
