/*
 * Serves test sample types through the generic LookUpsBLL operations over the injected context and
 * mapper.
 */
using IXSAVIO.Model.Model;
using AutoMapper;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups
{
    public class TestSampleTypeBLL : LookUpsBLL<TestSampleType>, ITestSampleTypeBLL
    {
        public TestSampleTypeBLL(MELMEBEXContext db, IMapper mapper) : base(db, mapper)
        {

        }
    }
}
