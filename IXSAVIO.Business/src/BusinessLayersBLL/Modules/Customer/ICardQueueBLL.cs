/*
 * Contract that CardQueueBLL implements: list unprinted queue rows, delete one row by ID, and mark
 * one row as printed.
 */
using IXSAVIO.Model.Model;
using System.Collections.Generic;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Customer
{
    public interface ICardQueueBLL
    {
        List<CardQueue> GetAllCardQueues();
        int DeleteCardQueue(int CardQueueID);
        int UpdatePrintAsPrinted(int CardQueueID);
    }
}
