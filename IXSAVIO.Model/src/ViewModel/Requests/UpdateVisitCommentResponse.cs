/*
 * Takes only a result string; the visit id given to ResultWithVisitIdResponse is always null.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateVisitCommentResponse : ResultWithVisitIdResponse
    {
        public UpdateVisitCommentResponse(string Result) : base(null, Result)
        {
        }
    }
}
