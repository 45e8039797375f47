using IXSAVIO.Model.Model;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Vacutainer lookup.
    /// </summary>
    public interface IVacutianerBLL : ILookUpsBLL<TestVacutainer>
    {
    }
}
