/*
 * A date range plus a BranchIDs list; the list stays null unless the caller sets it.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class DateRangeWithBranchsList
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public List<int> BranchIDs { get; set; }
    }
}
