/*
 * Gives test departments the generic LookUpsBLL operations over the injected context and mapper.
 */
using IXSAVIO.Model.Model;
using AutoMapper;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public class TestDepartmentBLL : LookUpsBLL<TestDepartment>, ITestDepartmentBLL
    {
        public TestDepartmentBLL(MELMEBEXContext db, IMapper mapper) : base(db, mapper)
        {

        }
    }
}
