/*
 * Declares WhatsApp operations: a single-visit overload that takes a visit id, a client time and
 * two flags and returns text, an asynchronous search, and a second overload that takes mark
 * parameters and returns a list of responses.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors
{
    public interface IWhatsappBLL
    {
        string WhatsApp(int WhatsAppBy, string VisitId, System.DateTime ClientDateTime, bool WhatsappCheck, bool evenifLaterCash);
        Task<List<AK_Whatsapp_result>> AK_WhatsappSearch(WhatsappParameters model);
        List<MarkWhatsAppResponse> WhatsApp(MarkWhatsAppParameters model);
    }
}
