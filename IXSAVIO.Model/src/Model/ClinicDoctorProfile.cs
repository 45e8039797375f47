/*
 * Maps a doctor's profile: contact details, three int limits and a subscription end date, under a
 * database-generated key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;

namespace IXSAVIO.Model.Model
{


    public class ClinicDoctorProfile
    {
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ClinicDoctorProfileID { get; set; }
        public int DoctorID { get; set; }
        public string? DoctorUserName { get; set; }
        public string? PersonalMobile { get; set; }
        public string? EmailToNotification { get; set; }
        public string? TelegramChatObject { get; set; }
        /// <summary>
        /// The Max counts and SubscriptionEndAt are non-nullable, so an unset profile carries
        /// limits of 0 and DateTime.MinValue.
        /// </summary>
        public int MaxClinicCount { get; set; }
        public int MaxUserCount { get; set; }
        public int MaxPatientCount { get; set; }
        public DateTime SubscriptionEndAt { get; set; }
    }


}
