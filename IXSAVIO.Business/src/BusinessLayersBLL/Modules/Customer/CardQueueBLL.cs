/*
 * Lists, deletes and marks card queue rows through a shared Entity Framework context. The list
 * returns only rows whose IsPrinted is false. Each write looks up one row by ID, returns 0 when no
 * row has that ID, and otherwise returns the SaveChanges count.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Customer
{
    public class CardQueueBLL : ICardQueueBLL
    {
        private readonly MELMEBEXContext DB;
        public CardQueueBLL(MELMEBEXContext db)
        {
            DB = db;
        }
        public List<CardQueue> GetAllCardQueues()
        {
            return DB.CardQueues.Where(x => x.IsPrinted == false).ToList();
        }
        public int DeleteCardQueue(int CardQueueID)
        {
            var delete = DB.CardQueues.FirstOrDefault(x => x.ID == CardQueueID);
            if (delete == null)
                return 0;
            DB.CardQueues.Remove(delete);
            return DB.SaveChanges();
        }
        public int UpdatePrintAsPrinted(int CardQueueID)
        {
            var print = DB.CardQueues.FirstOrDefault(x => x.ID == CardQueueID);
            if (print == null)
                return 0;
            // Once this is saved, the row no longer appears in GetAllCardQueues.
            print.IsPrinted = true;
            return DB.SaveChanges();
        }
    }
}
