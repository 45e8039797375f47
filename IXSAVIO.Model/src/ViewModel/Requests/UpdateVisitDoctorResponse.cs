/*
 * Takes only a result string; the visit id handed to ResultWithVisitIdResponse is always null.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitDoctorResponse : ResultWithVisitIdResponse
    {
        public UpdateVisitDoctorResponse(string Result) : base(null, Result)
        {
        }
    }
}
