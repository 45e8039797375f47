/*
 * Carries dashboard report data for a date range: result lists for doctors, Deels, customers,
 * tests and users, numbers per branch, and excluded deals. DateFrom and DateTo are strings, so
 * their format is whatever the producer wrote.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel
{
    public class StaticsticsVM
    {
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public List<KO_Top100Doctor_Result> Doctors { get; set; }
        public List<KO_Top100Deel_Result> Deels { get; set; }
        public ICollection<KO_Top100Customer_Result> Customers { get; set; }
        public ICollection<KO_Top100Test_Result> Tests { get; set; }
        public ICollection<KO_Top20User_Result> Users { get; set; }
        public List<DashboardNumbers> DashboardNumbers { get; set; }
        public List<AllDealsExcludedFromStaticsResponse> DealsExcludedFromStatics { get; set; }
    }

    public class DashboardNumbers
    {
        /// <summary>
        /// Creates Details as an empty list, so entries can be added to a branch straight away.
        /// </summary>
        public DashboardNumbers()
        {
            Details = new List<DashboardNumbersDetails>();
        }
        public int? BranchId { get; set; }
        public string BranchName { get; set; }
        public int? Order { get; set; }
        public List<DashboardNumbersDetails> Details { get; set; }

    }

    /// <summary>
    /// Every member is nullable, so Total, Type and Order can be absent rather than 0.
    /// </summary>
    public class DashboardNumbersDetails
    {
        public int? Total { get; set; }
        public string Text { get; set; }
        public string Icon { get; set; }
        public string BackgroundClass { get; set; }
        public int? Type { get; set; }
        public int? Order { get; set; }
    }
}
