using IXSAVIO.Model.Model;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Test sample type lookup.
    /// </summary>
    public interface ITestSampleTypeBLL : ILookUpsBLL<TestSampleType>
    {
    }
}
