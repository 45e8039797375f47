/*
 * Holds the request ID for the error view, which shows the ID only when it is non-empty.
 */
using Microsoft.AspNetCore.Authorization;
using System;

namespace IXSAVIO.App.Models
{
    [Authorize]
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !String.IsNullOrEmpty(RequestId);
    }
}
