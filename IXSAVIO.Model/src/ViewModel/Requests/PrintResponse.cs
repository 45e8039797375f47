/*
 * A ResultWithVisitIdResponse subtype passing its visit id and result strings unchanged to the
 * base.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class PrintResponse : ResultWithVisitIdResponse
    {
        public PrintResponse(string VisitId, string Result) : base(VisitId, Result)
        {
        }
    }
}
