/*
 * Serves TestVacutainer rows through the generic LookUpsBLL operations over the injected context
 * and mapper.
 */
using IXSAVIO.Model.Model;
using AutoMapper;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public class VacutianerBLL : LookUpsBLL<TestVacutainer>, IVacutianerBLL
    {
        public VacutianerBLL(MELMEBEXContext db, IMapper mapper) : base(db, mapper)
        {

        }
    }
}
