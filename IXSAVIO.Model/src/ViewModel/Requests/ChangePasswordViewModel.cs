/*
 * Carries an old and a new password, along with the caller's user ID and client time inherited
 * from FixedDataInRequest.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public class ChangePasswordViewModel: FixedDataInRequest
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
