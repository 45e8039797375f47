using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitCommentResponse
    {
        public UpdateVisitCommentResponse(string Result)
        {
            this.Result = Result;
        }
        public string Result { get; set; }
    }
}
