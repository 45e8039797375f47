/*
 * Declares price list operations: listing all lists, listing them for a dropdown, paging a
 * filtered list, and creating, updating and deleting lists, where create and update also take a
 * user id. Two more calls take a selected list id and return routine result rows, one together
 * with a percentage.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.MedicalTests
{
    public interface IPriceListsBLL
    {
        Task<List<GetAllPriceListsResponse>> GetAllPriceLists();
        Task<List<GetAllPriceListsResponse>> GetAllPriceListsForDropDown();
        Task<PaginatedList<KO_GetListOfPriceLists_Result>> GetListOfPriceLists(GetAllPriceListRequset model);
        Task<bool> UpdatePriceList(UpdatePriceListRequest model, int userId);
        Task<bool> DeletePriceList(int priceListId);
        Task<bool> CreatePriceList(CreatePriceListRequest model, int userId);
        Task<List<KO_UpdatePriceListPrecentageFromMainPriceID_Result>> UpdatePriceListPrecentageFromMainPriceID(int SelectedPriceList, int Precentage);
        Task<List<KO_UpdatePriceListByMainPriceList_Result>> UpdatePriceListByMainPriceList(int selectedPriceList);
    }
}
