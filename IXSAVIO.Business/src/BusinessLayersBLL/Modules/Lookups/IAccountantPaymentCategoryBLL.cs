/*
 * Declares one asynchronous call that returns all payment categories as a list.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public interface IAccountantPaymentCategoryBLL
    {
        Task<List<PaymentCategory>> GetAllPaymentCategory();
    }
}
