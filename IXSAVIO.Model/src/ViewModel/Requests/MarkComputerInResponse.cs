/*
 * A ResultWithVisitIdResponse subtype passing its visit id and result strings unchanged to the
 * base constructor.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class MarkComputerInResponse : ResultWithVisitIdResponse
    {
        public MarkComputerInResponse(string VisitId, string Result) : base(VisitId, Result)
        {
        }
    }
}
