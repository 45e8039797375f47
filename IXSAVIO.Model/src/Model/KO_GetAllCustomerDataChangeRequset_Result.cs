/*
 * Keyless EF Core row for one customer data change request. Maker... columns describe who made the
 * request and New... columns hold the requested name, address, phones, mail and birth date.
 * RequestID is required, while both birth dates and CreatedDate are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllCustomerDataChangeRequset_Result
    {
        public int RequestID { get; set; }
        public string MakerName { get; set; }
        public string MakerADD { get; set; }
        public string MakerTEL { get; set; }
        public string MakerMOB { get; set; }
        public string MakerCODE { get; set; }
        public string MakerMail { get; set; }
        public DateTime? MakerBirth { get; set; }
        public string NewName { get; set; }
        public string NewADD { get; set; }
        public string NewTEL { get; set; }
        public string NewMOB { get; set; }
        public string NewMail { get; set; }
        public DateTime? NewBirthDate { get; set; }
        public string Comment { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string userfname { get; set; }
    }
}
