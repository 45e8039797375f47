using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class IXSAVIOMessegingSenderBLL : IXSAVIOBaseBLL
    {

        public IXSAVIOMessegingSenderBLL(string LabID) : base(LabID)
        {
        }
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

                var Messages = DB.MessageQueues.FirstOrDefault(x => x.id == MessageId);

                Messages.IsSended=true;

                return DB.SaveChanges() > 0;
            }
        }

    }
}
