/*
 * Keeps the queue of cards waiting to be printed. One call lists the entries not yet printed, and
 * the others delete an entry or flag it printed by its ID, each in its own short-lived context.
 * Flagging an entry printed drops it from the list that GetAllCardQueues returns.
 */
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
                // Only rows with IsPrinted equal to false are returned. The list is built before
                // the context is disposed.
                return context.CardQueues.Where(x => x.IsPrinted == false).ToList();
            }
        } 

        public int DeleteCardQueue(int CardQueueID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))            {

                 // An unknown ID removes nothing.
                 var data = context.CardQueues.Where(x=> x.ID == CardQueueID).FirstOrDefault();
                 if (data == null)
                     return 0;
                 context.CardQueues.Remove(data);

                // Returns the count of deleted rows, which is 1 for a found entry.
                return context.SaveChanges();

                }
        }

        public int UpdatePrintAsPrinted(int CardQueueID)
        {
            using (MELMEBEXContext context = new MELMEBEXContext(conString))
            {

                // An unknown ID leaves data null: nothing is saved.
                var data = context.CardQueues.Where(x => x.ID == CardQueueID).FirstOrDefault();
                if (data == null)
                    return 0;
                // The entity is tracked from the query above, so setting the flag is enough for
                // SaveChanges to write it. No Update call is needed.
                data.IsPrinted = true;
                return context.SaveChanges();

            }
        }
    }
}
