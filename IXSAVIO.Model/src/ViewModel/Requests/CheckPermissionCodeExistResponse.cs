using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;

namespace IXSAVIO.Model.ViewModel.Requests
{
    public class CheckPermissionCodeExistResponse : ResultResponse
    {
        /// <summary>
        /// The check itself succeeded; Data tells whether the permission code already exists.
        /// </summary>
        public CheckPermissionCodeExistResponse(bool? data) : base(ResultResponseEnum.Success)
        {
            Data = data;
        }
        public bool? Data { get; set; }
    }
}
