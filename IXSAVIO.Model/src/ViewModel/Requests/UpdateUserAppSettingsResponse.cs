/*
 * A ResultResponse subtype whose constructor passes its result string unchanged to the base
 * constructor.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class UpdateUserAppSettingsResponse : ResultResponse
    {
        public UpdateUserAppSettingsResponse(string result) : base(result) { }
    }
}
