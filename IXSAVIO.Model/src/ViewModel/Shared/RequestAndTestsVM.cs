/*
 * Bundles one request row with its test rows and its visit history rows, so they can be returned
 * as a single response.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel.Shared
{
    public class RequestAndTestsVM
    {
        public KO_SHReqDETM_Result req { get; set; }
        public ICollection<KO_SHReqDETMT_Result> tests { get; set; }
        public ICollection<KO_GetVisitHistory_Result> history { get; set; }
    }
}
