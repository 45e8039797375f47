/*
 * Carries a single TestCode, which is 0 if left unset.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel.Modules.MedicalTests
{
    public class GetTestConfigRequest
    {
        public int TestCode { get; set; }
    }
}
