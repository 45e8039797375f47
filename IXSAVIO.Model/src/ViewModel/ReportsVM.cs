/*
 * Groups one operation with its detail rows, either as result rows or as an S_Operations subclass
 * that adds a detail collection.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel;
using System.Collections.Generic;

namespace IXSAVIO.Model.ViewModel
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly.
    /// </summary>
    class AllOperationDataVM
    {
        public KO_S_OperationByID_Result Operation { get; set; }
        public ICollection<KO_S_OperationDetailsByOperationID_Result> OperationDetails { get; set; }
    }

    public class S_OperationsVM : S_Operations
    {
        public ICollection<S_OperationsDetails> OperationDetails { get; set; }
    }
}
