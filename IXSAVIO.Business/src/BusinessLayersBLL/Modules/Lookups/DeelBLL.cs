/*
 * Manages deal rows: drop-down and full listings, create, update, delete, and drag-and-drop
 * reordering by RowOrder. Each method opens and disposes its own context, so no entity stays
 * tracked between calls. GetAllForDropDown reuses GetAll, and ReOrderDeel rewrites RowOrder only
 * for the block between the two positions.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Dealer lookup for drop-downs.
    /// </summary>
    public class DeelBLL : IXSAVIOBaseBLL, IDeelBLL
    {
        public DeelBLL(string LabID) : base(LabID)
        {

        }
        /// <summary>
        /// Projects each dealer to its ID and name, reading only those columns.
        /// </summary>
        public async Task<List<DeelsDropDown>> GetAllDeelsForDropDown()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // No ordering is applied, so rows come in whatever order the database returns.
            return await DB.Deels.Select(x=> new DeelsDropDown
            {
                DeelId=x.docid,
                DeelName=x.docname,
            }).ToListAsync();
        }

        /// <summary>
        /// Every deal in row order, with the name of its price list.
        /// </summary>
        public async Task<List<DealViewModel>> GetAll()
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // PriceListName is a correlated subquery run in the same SQL; a deal whose PriceID
            // matches no list gets null.
            return await DB.Deels.OrderBy(x => x.RowOrder).Select(x => new DealViewModel
            {
                Id = x.docid,
                Name = x.docname,
                IsActive = x.isActive,
                PriceListId = x.PriceID,
                PriceListName = DB.PriceLists.Where(p => p.docid == x.PriceID).Select(p => p.docname).FirstOrDefault(),
                RowOrder = x.RowOrder,
                RatioOnTotal = x.RatioOnTotal,
            }).ToListAsync();
        }

        /// <summary>
        /// Same projection as GetAll.
        /// </summary>
        public async Task<List<DealViewModel>> GetAllForDropDown()
        {
            return await GetAll();
        }

        /// <summary>
        /// Returns the input model unchanged, as the other lookups do.
        /// </summary>
        public async Task<DealViewModel> Create(DealViewModel model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // model.Id is not copied, so the new row's key does not come from the caller;
            // created_at is the server clock.
            DB.Deels.Add(new Deel
            {
                docname = model.Name,
                isActive = model.IsActive,
                PriceID = model.PriceListId,
                RowOrder = model.RowOrder,
                RatioOnTotal = model.RatioOnTotal,
                created_by = userId,
                created_at = DateTime.Now,
            });
            await DB.SaveChangesAsync();
            return model;
        }

        public async Task<int> Update(DealViewModel model, int userId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // FindAsync looks up by primary key, checking entities this context already tracks
            // before querying.
            Deel deel = await DB.Deels.FindAsync(model.Id);
            deel.docname = model.Name;
            deel.isActive = model.IsActive;
            deel.PriceID = model.PriceListId;
            deel.RowOrder = model.RowOrder;
            deel.RatioOnTotal = model.RatioOnTotal;
            deel.modify_by = userId;
            // modify_at uses the server clock while modify_by comes from the caller.
            deel.modify_at = DateTime.Now;
            return await DB.SaveChangesAsync();
        }

        public async Task<int> Delete(int Id)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            Deel deel = await DB.Deels.FindAsync(Id);
            DB.Deels.Remove(deel);
            return await DB.SaveChangesAsync();
        }

        /// <summary>
        /// Moves the deal at rowOrderDrag to rowOrderDrop and shifts the deals between them by one.
        /// </summary>
        public async Task<int> ReOrderDeel(ReOrderViewModel model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // Example: drag 2, drop 5 loads rows 2 to 5; row 2 becomes 5 and rows 3, 4, 5 become
            // 2, 3, 4. Drag 5, drop 2 sets row 5 to 2 and moves 2, 3, 4 to 3, 4, 5. Equal
            // positions leave the one row unchanged.
            int from = Math.Min(model.rowOrderDrag, model.rowOrderDrop);
            int to = Math.Max(model.rowOrderDrag, model.rowOrderDrop);
            List<Deel> deels = await DB.Deels.Where(x => x.RowOrder >= from && x.RowOrder <= to).ToListAsync();
            foreach (Deel deel in deels)
            {
                // The result stays without duplicates only when RowOrder values are unique; two
                // rows at rowOrderDrag would both move to rowOrderDrop.
                if (deel.RowOrder == model.rowOrderDrag)
                    deel.RowOrder = model.rowOrderDrop;
                else
                    deel.RowOrder += model.rowOrderDrag < model.rowOrderDrop ? -1 : 1;
            }
            // All moved rows are saved together in one call, which returns how many changed.
            return await DB.SaveChangesAsync();
        }
    }
}
