using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.Business
{
    public class CardQueueBLL : IXSAVIOBaseBLL
    {
        public CardQueueBLL(string LabID) : base(LabID) { }

        public List<CardQueue> GetAllCardQueues()
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {
                // Only cards not yet printed are in the queue.
                return context.CardQueues.Where(x => x.IsPrinted == false).ToList();
            }
        } 

        public int DeleteCardQueue(int CardQueueID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))            {

                 // An unknown ID passes null to Remove.
                 context.CardQueues.Remove(context.CardQueues.Where(x=> x.ID == CardQueueID).FirstOrDefault());

                return context.SaveChanges();

                }
        }

        public int UpdatePrintAsPrinted(int CardQueueID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {

                // An unknown ID leaves data null, so setting IsPrinted throws.
                var data = context.CardQueues.Where(x => x.ID == CardQueueID).FirstOrDefault();
                data.IsPrinted = true;
                // The row is tracked from the query, so no explicit Update is needed; returns the
                // affected row count.
                return context.SaveChanges();

            }
        }
    }
}
