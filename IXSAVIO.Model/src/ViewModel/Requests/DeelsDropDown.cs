/*
 * One Deel entry for a drop-down list; every object initializer must set both members.
 */
namespace IXSAVIO.Model.ViewModel.Requests
{
    public class DeelsDropDown
    {
        public required int DeelId { get; set; }
        public required string DeelName { get; set; }
    }
}
