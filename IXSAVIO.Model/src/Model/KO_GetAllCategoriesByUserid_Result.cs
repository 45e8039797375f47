/*
 * Keyless EF Core row for one category tied to a user, with an optional parent id for nesting and
 * nullable flags for desktop, web, mobile, active and downloadable use. A null flag differs from
 * false, so callers must decide how to treat it.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllCategoriesByUserid_Result
    {
        public int CategoryID { get; set; }
        public string CategoryNameID { get; set; }
        public string CategoryName { get; set; }
        public int? CategoryParentID { get; set; }
        public string CategoryFileName { get; set; }
        public string CategoryIconFileName { get; set; }
        public string Notes { get; set; }
        public bool? isDesktop { get; set; }
        public bool? isWeb { get; set; }
        public bool? isMobile { get; set; }
        public bool? isActive { get; set; }
        public bool? isDownloadable { get; set; }
        public int? UserID { get; set; }
    }
}
