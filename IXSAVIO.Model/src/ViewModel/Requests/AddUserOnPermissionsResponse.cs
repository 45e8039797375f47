/*
 * A ResultResponse subtype that adds nothing and forwards its result string to the base.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class AddUserOnPermissionsResponse : ResultResponse
    {
        public AddUserOnPermissionsResponse(string result) : base(result) { }
    }
}
