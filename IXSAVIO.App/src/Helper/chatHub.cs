/*
 * Broadcasts chat messages, log entries and open-file requests to every connected client through
 * SignalR. Each method forwards its arguments under a fixed client event name and keeps no state.
 */
using Microsoft.AspNetCore.SignalR;
using System;
using System.Threading.Tasks;

namespace IXSAVIO.App.Helper
{
    public class chatHub : Hub
    {
        public async Task SendMessage(string user, string message)
        {
            await Clients.All.SendAsync("ReceiveMessage", user, message);
        }

        public async Task Send(string name, string message)
        {
            await Clients.All.SendAsync("addNewMessageToPage", name, message);
        }

        public async Task AddingLog(string labelColor, DateTime date, string message, int actionType, string docid, string custcode, int userid, string testcode, string fulldrsc, string objectDetails, string labid)
        {
            // The date goes out as a 24-hour HH:mm:ss string, so 2:05:09 PM becomes "14:05:09" and
            // the day is dropped.
            await Clients.All.SendAsync("addNewLogToMainLog", labelColor, date.ToString("HH:mm:ss"), message, actionType);
        }

        public async Task OpenFileWindowsWithPC(string PcName, int userid, string QuickCode, string labid)
        {
            await Clients.All.SendAsync("OpenFileWithPC", PcName, userid, QuickCode, labid);
        }
    }
}
