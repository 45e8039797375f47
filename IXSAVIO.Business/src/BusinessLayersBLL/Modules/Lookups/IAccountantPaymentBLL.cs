/*
 * Declares payment operations: loading payment details for a date range and branch, and deleting,
 * adding and updating payments. Add and update also take a user id and return an int.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public interface IAccountantPaymentBLL
    {
        List<KO_PaymentsDetail_Result> LoadPaymentsInRange(DateRangeWithBranch model);
        Task<int> DeletePayment(DeletePaymentRequest model);
        Task<int> AddNewPayment(AddNewPaymentRequest model, int userid);
        Task<int> UpdatePayment(UpdatePaymentRequest model, int userid);
    }
}
