/*
 * Reads payment categories through a context opened per call from the connection string the base
 * class holds for LabID.
 */
using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Payment category lookup.
    /// </summary>
    public class AccountantPaymentCategoryBLL : IXSAVIOBaseBLL, IAccountantPaymentCategoryBLL
    {
        public AccountantPaymentCategoryBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Returns every category without filtering.
        /// </summary>
        public async Task<List<PaymentCategory>> GetAllPaymentCategory()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The whole table loads in one query; an empty table gives an empty list.
            return await DB.PaymentCategories.ToListAsync();
        }
    }
}
