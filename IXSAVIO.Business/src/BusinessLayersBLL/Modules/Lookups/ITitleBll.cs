using IXSAVIO.Model.Model;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    /// <summary>
    /// Title lookup.
    /// </summary>
    public interface ITitleBll : ILookUpsBLL<Title>
    {
    }
}
