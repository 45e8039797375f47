/*
 * Keeps customers' home visit requests in CustomerHomeVistRequests. Each method opens its own
 * context on the lab's connection string from the base class and disposes it on return. A null
 * VisitId marks a waiting request; conversion sets it after VisitBLL, built for the same lab, has
 * created the visit. Add and update copy the editor fields through one helper, so both write the
 * same columns.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    /// <summary>
    /// A request waits until it is converted into a visit (through VisitBLL); the list and the check see only waiting
    /// requests.
    /// </summary>
    public class HomeVisitBLL : IXSAVIOBaseBLL, IHomeVisitBLL
    {
        /// <summary>
        /// Because this constructor takes a string, the registration in Program passes the
        /// request's lab id into it.
        /// </summary>
        public HomeVisitBLL(string LabID) : base(LabID) { }

        public async Task<bool> AddNewHomeVisit(HomeVisitEditorRequest model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // CreatedDate takes the client's date, not the server clock. The creator and the date
            // are set only here and never on update.
            var request = new CustomerHomeVistRequest { CreatedBy = userId, CreatedDate = model.ClientDate };
            SetRequestValues(request, model);
            DB.CustomerHomeVistRequests.Add(request);
            // Returns true only when SaveChanges wrote at least one row.
            return await DB.SaveChangesAsync() > 0;
        }
        public async Task<bool> UpdateHomeVisit(HomeVisitEditorRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var request = DB.CustomerHomeVistRequests.FirstOrDefault(x => x.CustomerHomeVistRequestID == model.RequestId);
            // An unknown id gives false. Converted requests are not excluded, so they can still be
            // edited.
            if (request == null) return false;
            SetRequestValues(request, model);
            // Returns true even when no value changed and SaveChanges wrote nothing.
            await DB.SaveChangesAsync();
            return true;
        }
        /// <summary>
        /// Copies only the editable fields, so CreatedBy, CreatedDate and VisitId stay untouched.
        /// </summary>
        private void SetRequestValues(CustomerHomeVistRequest request, HomeVisitEditorRequest model)
        {
            request.CustomerCode = model.CustomerCode;
            request.RequestComment = model.RequestComment;
            request.MedecinObjec = model.MedecinObjec;
            request.Tests = model.Tests;
            request.DoctorID = model.DoctorID;
            request.DeelId = model.DeelId;
            request.Total = model.Total;
            request.AfterDealDiscount = model.AfterDealDiscount;
            request.HomeVisitFees = model.HomeVisitFees;
            request.NeedToPaied = model.NeedToPaied;
            request.Discount = model.Discount;
            request.VisitAgreedDate = model.VisitAgreedDate;
        }
        public async Task<List<KO_GetAllHomeVisitRequest_Result>> GetAllHomeVisitRequest()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await DB.KO_GetAllHomeVisitRequest();
        }
        public async Task<bool> ConvertHomeVisitRequestToVisit(ConvertHomeVisitToVisitRequest model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The VisitId == null filter makes a second conversion of the same request return
            // false instead of creating a duplicate visit.
            var request = DB.CustomerHomeVistRequests.FirstOrDefault(x => x.CustomerHomeVistRequestID == model.HomeVisitRequestId && x.VisitId == null);
            if (request == null) return false;
            // The doctor, customer and tests come from the stored request, and the rest comes from
            // the model. PriceListId is the PriceID of the chosen deal, or the default value when
            // no deal matches. A Tests value of "12,15,,20" becomes codes 12, 15 and 20; null
            // gives an empty list; a non-numeric entry makes int.Parse throw.
            var visit = await new VisitBLL(BaseLabID).CreateVisitAsync(new CreateVisitParameters
            {
                CurrentUserId = userId,
                ClientDateTime = model.ClientDate,
                DoctorId = request.DoctorID,
                RegisterFromBranchId = model.RegisterFromBranchId,
                RegisterFromDrawerId = model.RegisterFromDrawerId,
                CustomerCode = request.CustomerCode,
                VisitComment = model.VisitComment,
                DeelId = model.VisitDeelId,
                PriceListId = DB.Deels.Where(d => d.docid == model.VisitDeelId).Select(d => d.PriceID).FirstOrDefault(),
                Total = model.Total,
                AfterDealDiscount = model.AfterDealDiscount,
                NeedToPaied = model.NeedToPaied,
                DiscValue = model.DiscountValue,
                Others = model.OtherHomeVisitFees,
                Paid = model.Paied,
                Later = model.Later,
                Sugar = false,
                Thyroid = false,
                Proth = false,
                IsUrgent = false,
                Tests = (request.Tests ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(t => new VisitTests { TestCode = int.Parse(t) }).ToList(),
                CreateVisitDateTime = model.ClientDate
            }, userId);
            // If the visit is not created, the request stays waiting and can be converted again.
            if (visit.Result != ResultResponseEnum.Success) return false;
            // Linking the visit marks the request as converted, so both a new conversion and the
            // customer check skip it from now on.
            request.VisitId = visit.VisitId;
            await DB.SaveChangesAsync();
            return true;
        }
        public async Task<bool> CheckIfCustomerHasHomeVisitRequest(CheckIfCustomerHasHomeVisitRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Only waiting requests count, so a customer whose requests all have visits gets
            // false.
            return await DB.CustomerHomeVistRequests.AnyAsync(x => x.CustomerCode == model.CustomerCode && x.VisitId == null);
        }
        public async Task<bool> DeletetHomeVisitRequest(int homeVisitRequestId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var request = DB.CustomerHomeVistRequests.FirstOrDefault(x => x.CustomerHomeVistRequestID == homeVisitRequestId);
            // Deletes the request whether or not it was converted; any linked visit is not
            // touched.
            if (request == null) return false;
            DB.CustomerHomeVistRequests.Remove(request);
            return await DB.SaveChangesAsync() > 0;
        }
    }
}
