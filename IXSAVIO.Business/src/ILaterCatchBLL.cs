/*
 * Declares one call that lists customers with a later value for a date range and a branch.
 */
using IXSAVIO.Model.Model;
using System;
using System.Collections.Generic;

namespace IXSAVIO.Business
{
    public interface ILaterCatchBLL
    {
        List<KO_AllCustomersHaveLaterValue_Result> GetRange(DateTime DateFrom, DateTime DateTo, int BranchID);
    }
}
