/*
 * A ResultResponse subtype whose constructor hands its result string straight to the base.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class AddPermissionsResponse : ResultResponse
    {
        public AddPermissionsResponse(string result) : base(result) { }
    }
}
