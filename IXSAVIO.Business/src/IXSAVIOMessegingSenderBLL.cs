/*
 * Queues WhatsApp messages in the MessageQueue table and keeps the template text in Settings.
 * Messages are added with ChannelID 1 and IsSended false. GetAllPendingWhatsappMessages reads back
 * rows with exactly those values, and MarkMessageAsSended flips IsSended, so a sender polls, sends
 * and marks in that order. Nothing in this class delivers a message itself.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.WhatsApp;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business
{
    public class IXSAVIOMessegingSenderBLL : IXSAVIOBaseBLL, ISendWhatsapp
    {

        public IXSAVIOMessegingSenderBLL(string LabID) : base(LabID)
        {
        }
        /// <summary>
        /// Enqueues one message stamped with local time and returns true when the row was saved.
        /// </summary>
        public bool SendWhatsappMessage(string MessageTo, string MessageBody,int Type,string ImageURl)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                var ObjToAdd = new MessageQueue()
                {
                    ChannelID = 1,
                    IsSended = false,
                    MessageBody = MessageBody,
                    MessageTo = MessageTo,
                    Type = Type,
                    ImageURL=ImageURl,
                    CreatedAt= DateTime.Now
                 };


                DB.MessageQueues.Add(ObjToAdd);
                return DB.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Runs the synchronous enqueue and wraps its result in an already completed task to
        /// satisfy ISendWhatsapp.
        /// </summary>
        public Task<bool> SendWhatsappMessage(SendWhatsAppRequest model) => Task.FromResult(SendWhatsappMessage(model.MessageTo, model.MessageBody, model.Type, model.ImageURl));

        /// <summary>
        /// Upserts the single WhatsAppTemplates setting by creating the row when absent and then
        /// overwriting SettingValue. Returns "faild" when the new text equals the stored text,
        /// because no row changes.
        /// </summary>
        public async Task<ResultResponse> UpdateWhatsAppTemplates(UpdateWhatsAppTemplatesRequest model)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                var Setting = DB.Settings.FirstOrDefault(x => x.SettingKey == "WhatsAppTemplates");
                if (Setting == null) DB.Settings.Add(Setting = new Setting() { SettingKey = "WhatsAppTemplates" });
                Setting.SettingValue = model.WhatsAppTemplates;
                return (await DB.SaveChangesAsync()) > 0 ? new ResultResponse("success") : new ResultResponse("faild");
            }
        }

        public string GetWhatsAppTemplates()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {
                // Returns null when no WhatsAppTemplates row exists.
                return DB.Settings.FirstOrDefault(x => x.SettingKey == "WhatsAppTemplates")?.SettingValue;
            }
        }

        public List<MessageQueue> GetAllPendingWhatsappMessages()
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                return DB.MessageQueues.Where(x => x.ChannelID == 1 && x.IsSended == false).ToList();
            }
        }

        public bool MarkMessageAsSended(int MessageId)
        {
            using (MELMEBEXContext DB = new MELMEBEXContext(conString))
            {

                // Returns false for an unknown ID, and also for a message already marked, since
                // that leaves nothing to save.
                var message = DB.MessageQueues.FirstOrDefault(x => x.id == MessageId);
                if (message == null)
                    return false;

                message.IsSended=true;

                return DB.SaveChanges() > 0;
            }
        }

    }
}
