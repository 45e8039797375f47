/*
 * Keyless EF Core row for one deleted visit: ids, customer, reason, VisitObject as text, user
 * names, and the date and DaySerial, both as strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetDeletedVisitsByUserId_Result
    {
        public int Id { get; set; }
        public string VisitId { get; set; }
        public string Customer { get; set; }
        public string DeleteReason { get; set; }
        public string VisitObject { get; set; }
        public string UserNameEnglish { get; set; }
        public string UserNameArabic { get; set; }
        public string DateVisitClientCreatedAt { get; set; }
        public string DaySerial { get; set; }
    }

}
