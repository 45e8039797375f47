/*
 * A ResultResponse subtype that only passes its result string to the base constructor.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class AddPermissionsOnUserResponse : ResultResponse
    {
        public AddPermissionsOnUserResponse(string result) : base(result) { }
    }
}
