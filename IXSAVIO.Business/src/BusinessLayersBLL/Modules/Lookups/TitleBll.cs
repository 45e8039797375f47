/*
 * Serves titles through the generic LookUpsBLL operations over the injected context and mapper.
 */
using IXSAVIO.Model.Model;
using AutoMapper;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public class TitleBll : LookUpsBLL<Title>, ITitleBll
    {
        public TitleBll(MELMEBEXContext db, IMapper mapper) : base(db, mapper)
        {

        }
    }
}
