/*
 * Declares no members, so an instance carries no data at all.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel
{
    public class AllDealsExcludedFromStaticsResponse
    {
    }
}
