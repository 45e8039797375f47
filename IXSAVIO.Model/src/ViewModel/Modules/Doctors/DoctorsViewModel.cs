/*
 * Request and response shapes for doctor operations: lookup by name or id, create, rename and
 * telephone update. The response classes have two states. The parameterless constructor gives
 * Result "Failed", and the data-taking constructor fills the fields and sets Result to lowercase
 * "success", so callers checking Result must compare those exact strings.
 */
namespace IXSAVIO.Model.ViewModel.Modules.Doctors
{
    public class DoctorNameIDResponse
    {
        public int DoctorID { get; set; }
        public string DoctorName { get; set; }
        public string Telephone { get; set; }
    }


    public class UpdateDoctorRequest
    {
        public int DoctorId { get; set; }
        public string NewDoctorName { get; set; }

    }
    public class CreateDoctorRequest
    {

        public string NewDoctorName { get; set; }

    }
    public class DoctorIDRequest
    {
        public int DoctorId { get; set; }
    }
    public class DoctorNameRequest
    {
        public string DoctorName { get; set; }
        /// <summary>
        /// SearchMode is a plain int, and no values for it are defined here.
        /// </summary>
        public int SearchMode { get; set; }
    }
    public class UpdateDoctorResponse
    {
        /// <summary>
        /// Default construction marks the response as a failure and leaves DoctorID at 0 and the
        /// names null.
        /// </summary>
        public UpdateDoctorResponse()
        {
            Result = "Failed";

        }
        /// <summary>
        /// Filling both names shows the caller the old and new value together. Result becomes
        /// "success" only through this path.
        /// </summary>
        public UpdateDoctorResponse(int doctorid, string oldDoctorName, string newdoctorName)
        {
            DoctorID = doctorid;
            OldDoctorName = oldDoctorName;
            NewDoctorName = newdoctorName;

            Result = "success";
        }
        public int DoctorID { get; set; }
        public string OldDoctorName { get; set; }
        public string NewDoctorName { get; set; }
        public string Result { get; set; }


    }

    public class CreateDoctorResponse
    {

        public CreateDoctorResponse()
        {
            Result = "Failed";

        }
        public CreateDoctorResponse(int doctorid, string doctorName)
        {
            DoctorID = doctorid;
            DoctorName = doctorName;

            Result = "success";
        }
        public int DoctorID { get; set; }
       
        public string DoctorName { get; set; }
        public string Result { get; set; }

    }


    public class UpdateDoctorTelephoneParameters
    {
        /// <summary>
        /// Both members are required, so an object initializer that omits either one does not
        /// compile.
        /// </summary>
        public required int DoctorId { get; set; }
        public required string TelephoneNumber { get; set; }

    }

    public class UpdateDoctorTelephoneResponse
    {

        public UpdateDoctorTelephoneResponse()
        {
            Result = "Failed";

        }
        /// <summary>
        /// NewDoctorPhone is stored exactly as passed; no format check is made here.
        /// </summary>
        public UpdateDoctorTelephoneResponse(int doctorid, string newDoctorPhone)
        {
            DoctorID = doctorid;
            NewDoctorPhone = newDoctorPhone;
            
            Result = "success";
        }
        public int DoctorID { get; set; }

        public string NewDoctorPhone { get; set; }
        public string Result { get; set; }

    }
}
