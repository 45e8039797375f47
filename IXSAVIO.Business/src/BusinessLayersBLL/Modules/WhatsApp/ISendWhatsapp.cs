using IXSAVIO.Model.ViewModel.Requests;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.WhatsApp
{
    /// <summary>
    /// WhatsApp outbox: puts a message in the queue and keeps the lab's message templates.
    /// </summary>
    public interface ISendWhatsapp
    {
        Task<bool> SendWhatsappMessage(SendWhatsAppRequest model);
        Task<ResultResponse> UpdateWhatsAppTemplates(UpdateWhatsAppTemplatesRequest model);
    }
}
