using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class GetUserAppSettingsResponse
    {
        public GetUserAppSettingsResponse(string Result)
        {
            this.Result = Result;
        }
        public string Result { get; set; }
        /// <summary>
        /// Lets the response be returned where the settings text itself is expected.
        /// </summary>
        public static implicit operator string(GetUserAppSettingsResponse response) => response?.Result;
    }
}
