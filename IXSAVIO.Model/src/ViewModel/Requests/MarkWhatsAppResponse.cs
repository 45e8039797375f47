/*
 * Holds a visit id and result string set by its constructor; unlike the Mark and Print responses,
 * it keeps them itself rather than through ResultWithVisitIdResponse.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class MarkWhatsAppResponse
    {
        public MarkWhatsAppResponse(string VisitId, string Result)
        {
            this.VisitId = VisitId;
            this.Result = Result;
        }
        public string VisitId { get; set; }
        public string Result { get; set; }
    }
}
