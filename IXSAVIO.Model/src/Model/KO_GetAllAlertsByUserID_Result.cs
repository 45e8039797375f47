/*
 * Keyless EF Core row for one alert sent between users. AlertID is the only required column; the
 * from and to ids, the seen flag and both timestamps are nullable, so AlertSeenAt may hold null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllAlertsByUserID_Result
    {
        public int AlertID { get; set; }
        public string AlertTypeID { get; set; }
        public string AlertTitle { get; set; }
        public string AlertMessage { get; set; }
        public int? AlertFromUserID { get; set; }
        public int? AlertToUserID { get; set; }
        public bool? AlertSeen { get; set; }
        public DateTime? AlertSeenAt { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string From { get; set; }
    }
}
