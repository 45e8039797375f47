/*
 * Manages price lists for one lab, each call on its own context: active-list lookups, a paged list
 * from a stored procedure, renaming and activation, deletion together with the list's prices, and
 * stored procedures that create a list or bulk-update prices from the main list.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Shared;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    /// <summary>
    /// Price list lookups.
    /// </summary>
    public class PriceListsBLL : IXSAVIOBaseBLL, IPriceListsBLL
    {
        public PriceListsBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Returns only active lists, as ID and name pairs.
        /// </summary>
        public async Task<List<GetAllPriceListsResponse>> GetAllPriceLists()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Rows whose isActive is not true are left out; no ordering is applied.
            return await DB.prices.Where(x => x.isActive == true)
                .Select(x => new GetAllPriceListsResponse
                {
                    PriceListID = x.docid,
                    PriceListName = x.docname
                })
                .ToListAsync();
        }

        public async Task<List<GetAllPriceListsResponse>> GetAllPriceListsForDropDown()
        {
            return await GetAllPriceLists();
        }

        /// <summary>
        /// The procedure filters by isActive (null: all lists); the page is cut from its rows.
        /// </summary>
        public async Task<PaginatedList<KO_GetListOfPriceLists_Result>> GetListOfPriceLists(GetAllPriceListRequset model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var rows = await DB.KO_GetListOfPriceListsAsync(model.isActive);
            // Paging runs in memory after the procedure returns every row: PageNumber 3 with Rows
            // 10 skips 20 and takes 10, and the total count is all rows. A PageNumber below 1
            // gives a negative skip, which Skip treats as 0.
            return new PaginatedList<KO_GetListOfPriceLists_Result>(rows.Skip((model.PageNumber - 1) * model.Rows).Take(model.Rows).ToList(), rows.Count, model.PageNumber, model.Rows);
        }

        public async Task<bool> UpdatePriceList(UpdatePriceListRequest model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var priceList = await DB.PriceLists.FirstOrDefaultAsync(x => x.docid == model.PriceListID);
            // An unknown ID returns false without saving.
            if (priceList == null)
            {
                return false;
            }
            priceList.docname = model.PriceListName;
            priceList.isActive = model.isActive;
            // Also false when the new name and flag equal the stored ones, since nothing is
            // written.
            return await DB.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// Removes the list with its prices.
        /// </summary>
        public async Task<bool> DeletePriceList(int priceListId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            var priceList = await DB.PriceLists.FirstOrDefaultAsync(x => x.docid == priceListId);
            if (priceList == null)
            {
                return false;
            }
            DB.PriceLists.Remove(priceList);
            // The prices are removed with the list and written in the same save; RemoveRange loads
            // them first.
            DB.PricesDetails.RemoveRange(DB.PricesDetails.Where(x => x.docid == priceListId));
            return await DB.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// The procedure makes the list from the main price list's prices, raised (AddSubt 1) or lowered by Value percent.
        /// </summary>
        public Task<bool> CreatePriceList(CreatePriceListRequest model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The procedure runs synchronously before the context is disposed; the result is true
            // when it returns any row, wrapped in an already completed task.
            return Task.FromResult(DB.KO_CreatePriceList(model.PriceListName, model.AddSubt, model.Value).Any());
        }

        public async Task<List<KO_UpdatePriceListPrecentageFromMainPriceID_Result>> UpdatePriceListPrecentageFromMainPriceID(int SelectedPriceList, int Precentage)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Passes the chosen list and percentage to the procedure; the changes are made there.
            return await DB.KO_UpdatePriceListPrecentageFromMainPriceIDAsync(SelectedPriceList, Precentage);
        }

        public async Task<List<KO_UpdatePriceListByMainPriceList_Result>> UpdatePriceListByMainPriceList(int selectedPriceList)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Passes only the chosen list; the procedure does the update.
            return await DB.KO_UpdatePriceListByMainPriceListAsync(selectedPriceList);
        }
    }
}
