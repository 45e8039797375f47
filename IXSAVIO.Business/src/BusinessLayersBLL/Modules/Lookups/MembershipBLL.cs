/*
 * Lists and reorders memberships through the DB context and mapper handed to the constructor and
 * kept by the generic LookUpsBLL base, instead of opening a context per call.
 */
using IXSAVIO.Model.Model;
using AutoMapper;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Membership lookup.
    /// </summary>
    public class MembershipBLL : LookUpsBLL<Membership>, IMembershipBLL
    {
        public MembershipBLL(MELMEBEXContext db, IMapper mapper) : base(db, mapper)
        {

        }
        /// <summary>
        /// Returns every membership row without filtering.
        /// </summary>
        public async Task<List<Membership>> GetAllMemberships()
        {
            return await DB.memberships.ToListAsync();

        }

        /// <summary>
        /// Moves the row at rowOrderDrag to rowOrderDrop and shifts the rows between them by one.
        /// </summary>
        public async Task<int> ReOrder(ReOrderViewModel model)
        {
            // Same shift as DeelBLL.ReOrderDeel: drag 4, drop 1 sets row 4 to 1 and moves rows 1,
            // 2, 3 to 2, 3, 4; rows outside the range are not loaded.
            int from = Math.Min(model.rowOrderDrag, model.rowOrderDrop);
            int to = Math.Max(model.rowOrderDrag, model.rowOrderDrop);
            List<Membership> memberships = await DB.memberships.Where(x => x.RowOrder >= from && x.RowOrder <= to).ToListAsync();
            foreach (Membership membership in memberships)
            {
                if (membership.RowOrder == model.rowOrderDrag)
                    membership.RowOrder = model.rowOrderDrop;
                else
                    membership.RowOrder += model.rowOrderDrag < model.rowOrderDrop ? -1 : 1;
            }
            // The context is shared by the instance, so this save also writes any other changes
            // pending in it.
            return await DB.SaveChangesAsync();
        }
    }
}
