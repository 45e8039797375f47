/*
 * Generic lookup contract in which T must be a class, while every method works with IdNameDropDown
 * id-and-name pairs. Create returns a pair; update and delete return an int.
 */
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public interface ILookUpsBLL<T> where T : class
    {
        Task<List<IdNameDropDown>> GetAll();
        Task<IdNameDropDown> Create(IdNameDropDown model);
        Task<int> Update(IdNameDropDown model);
        Task<int> Delete(int Id);
        Task<List<IdNameDropDown>> GetAllForDropDown();
    }
}
