/*
 * Contact data kinds valued 1 to 4, so zero names none.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public enum CustomerAdditionalDataType
    {
        Mobile = 1,
        Whatsapp = 2,
        Telephone = 3,
        Address = 4
    }
}
