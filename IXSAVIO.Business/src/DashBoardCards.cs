/*
 * Plain data holders: a branch ID with a list of cards, each card carrying an OrderBy value and a
 * Total.
 */
using System.Collections.Generic;

namespace IXSAVIO.Business
{
    public class DashBoardCards
    {
        public int BranchID { get; set; }
        public List<DashboardCard> Card { get; set; }
    }

    public class DashboardCard
    {
        public int OrderBy { get; set; }
        public int Total { get; set; }
    }
}
