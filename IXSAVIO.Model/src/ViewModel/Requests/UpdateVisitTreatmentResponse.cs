/*
 * Takes only a result string; ResultWithVisitIdResponse always receives null as the visit id here.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitTreatmentResponse : ResultWithVisitIdResponse
    {
        public UpdateVisitTreatmentResponse(string Result) : base(null, Result)
        {
        }
    }
}
