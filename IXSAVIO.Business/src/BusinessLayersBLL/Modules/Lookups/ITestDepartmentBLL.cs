using IXSAVIO.Model.Model;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Test department lookup.
    /// </summary>
    public interface ITestDepartmentBLL : ILookUpsBLL<TestDepartment>
    {
    }
}
