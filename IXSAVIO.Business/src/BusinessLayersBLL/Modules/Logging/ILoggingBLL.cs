/*
 * Declares one asynchronous call that saves an operation log from a user id, a typed description,
 * a date and a model.
 */
using IXSAVIO.Logger.Model;
using System;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Logging
{
    public interface ILoggingBLL
    {
        Task SaveOperationLog<T, G>(int? userId, LogFullDescription<G> dataLog, DateTime entryDate, T model) where G : class;
    }
}
