/*
 * A ResultResponse subtype that only forwards its result string to the base constructor.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateReasonResponse : ResultResponse
    {
        public UpdateReasonResponse(string result) : base(result) { }
    }
}
