/*
 * Keyless EF Core row for one complaint: text details of the maker and the patient, the complaint
 * body, and the user name in userfname. CreatedDate is a non-nullable DateTime, so a null date
 * fails the read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace IXSAVIO.Model.Model
{
    [Keyless]
    public partial class KO_GetAllCustomerComplaint_Result
    {
        public int ComplaintID { get; set; }
        public string MakerName { get; set; }
        public string MakerADD { get; set; }
        public string MakerTEL { get; set; }
        public string MakerMOB { get; set; }
        public string MakerCODE { get; set; }
        public string MakerMail { get; set; }
        public string PatinetMOB { get; set; }
        public string PatientName { get; set; }
        public string ComplainMail { get; set; }
        public string ComplaintBody { get; set; }
        public DateTime CreatedDate { get; set; }
        public string userfname { get; set; }
    }
}
