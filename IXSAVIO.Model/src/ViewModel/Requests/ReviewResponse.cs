/*
 * Holds a single result string, set by its constructor and settable afterwards; it has no base
 * type.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class ReviewResponse
    {
        public ReviewResponse(string Result)
        {
            this.Result = Result;
        }
        public string Result { get; set; }
    }
}
