/*
 * Declares no members; a CustomerGender holds plain integers, zero by default.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public enum CustomerGender
    {
    }
}
