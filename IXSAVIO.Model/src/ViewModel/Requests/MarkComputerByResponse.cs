/*
 * A ResultWithVisitIdResponse subtype whose constructor hands the visit id and result strings
 * unchanged to the base.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class MarkComputerByResponse : ResultWithVisitIdResponse
    {
        public MarkComputerByResponse(string VisitId, string Result) : base(VisitId, Result)
        {
        }
    }
}
