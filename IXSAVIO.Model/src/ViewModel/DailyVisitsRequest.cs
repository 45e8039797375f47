/*
 * Filter for a daily visits query, declared in IXSAVIO.Model.Model rather than a ViewModel
 * namespace. It carries a DateFrom to DateTo range, a DaySerial range, id lists and boolean
 * switches. The lists have no initializer, so each stays null unless set.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class DailyVisitsRequest
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public List<int> BranchIDs { get; set; }
        public List<int> TestCodes { get; set; }
        public List<int> FollowResults { get; set; }
        public bool MoreThan1000Point { get; set; }
        public bool ForReview { get; set; }
        public bool ForRevision { get; set; }
        public int DayserialFrom { get; set; }
        public int DayserialTo { get; set; }
        public bool CulturOnly { get; set; }
        public bool LabToLabOnly { get; set; }
        public bool WithoutTitle { get; set; }
    }
}
