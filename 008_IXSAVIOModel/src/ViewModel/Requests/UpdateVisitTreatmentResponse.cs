using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitTreatmentResponse
    {
        public UpdateVisitTreatmentResponse(string Result)
        {
            this.Result = Result;
        }
        public string Result { get; set; }
    }
}
