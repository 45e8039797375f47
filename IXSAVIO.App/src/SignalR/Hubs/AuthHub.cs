/*
 * Tracks each signed-in user's live SignalR connections in the shared SignalRContext.clientUserss
 * list and relays messages between a user's web app and desktop app. OnConnectedAsync registers a
 * connection under the user ID taken from the query token or the claims, tagged Desktop or WebApp.
 * OnDisconnectedAsync removes that connection and drops the user once no connections remain. Most
 * other methods look a user up in that list and forward a payload to their WebApp or Desktop
 * connection. The print and file methods need a Desktop connection and otherwise tell the caller
 * to log in from the desktop, while logs go to ILoggingBLL and notifications also to
 * SendTelegramMessage.
 */
using IXSAVIO.App.Helper;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SignalRModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Model.ViewModel.SignalRModel;
using IXSAVIO.Notifications.Telegram.V01;
using Microsoft.AspNetCore.SignalR;
using System.Text.Json;

namespace IXSAVIO.App.SignalR.Hubs
{
    public class AuthHub : Hub
    {



        /// <summary>
        /// Injected through the constructor and used only by logRouting.
        /// </summary>
        private readonly ILoggingBLL logService;

        /// <summary>
        /// Resolves the user ID and device type, then records the connection ID under that user. A
        /// user reconnecting on the same device type has the stored ID overwritten, so this method
        /// adds at most one entry per device type for each user.
        /// </summary>
        public override Task OnConnectedAsync()

        {

            // The access_token query value, when present, takes priority over the authenticated
            // claims.
            var token = Context.GetHttpContext().Request.Query["access_token"];
            var allclaims = Context.User.Claims.ToArray();
            bool isDesktop = false;
            string userid = "";
            if (!string.IsNullOrEmpty(token))
            {
                // Only the last space-separated part of the first query value is passed on, so
                // "Bearer abc.def" yields "abc.def" and a bare token passes unchanged.
                userid = JwtTokenGenerator.GetUserId(token.FirstOrDefault()?.Split(" ").Last());
                isDesktop = JwtTokenGenerator.GetIsDesktop(token.FirstOrDefault()?.Split(" ").Last());

            }
            else
            {
                // First throws if the UserId or IsDesktop claim is absent, and bool.Parse accepts
                // only true/false text, so a connection without these claims fails here.
                userid = allclaims.First(x => x.Type == "UserId").Value;
                isDesktop = bool.Parse(allclaims.First(x => x.Type == "IsDesktop").Value);

            }

            string ConnectionId = Context.ConnectionId;
            ClientUser clientUser = new ClientUser();
            // The list is shared by all hub instances, so registration happens under its lock to
            // keep concurrent connects from adding the same user twice.
            lock (SignalRContext.clientUserss)
            {
                if (SignalRContext.clientUserss.Any(c => c.UserId == userid))
                {
                    ConnectionDetails exitingconnection = null;
                    // If several entries share the user ID, the last one receives the connection.
                    var client = SignalRContext.clientUserss.Where(c => c.UserId == userid).LastOrDefault();
                    if (isDesktop)
                    {
                        exitingconnection = client.ConnectionsIds.Where(x => x.connectionDeviceType == ConnectionDeviceType.Desktop)?.FirstOrDefault();
                    }
                    else
                    {
                        exitingconnection = client.ConnectionsIds.Where(x => x.connectionDeviceType == ConnectionDeviceType.WebApp)?.FirstOrDefault();
                    }
                    // An existing entry for this device type is reused with the new connection ID,
                    // so later routing reaches only the newest connection of that type.
                    if (exitingconnection != null)
                    {
                        exitingconnection.ConnectionID = ConnectionId;
                    }
                    else
                    {
                        client.ConnectionsIds.Add(new ConnectionDetails(ConnectionId, (isDesktop ? ConnectionDeviceType.Desktop : ConnectionDeviceType.WebApp)));

                    }
                }
                else
                {
                    clientUser.UserId = userid;
                    clientUser.ConnectionsIds.Add(new ConnectionDetails(ConnectionId, (isDesktop ? ConnectionDeviceType.Desktop : ConnectionDeviceType.WebApp)));
                    SignalRContext.clientUserss.Add(clientUser);
                }
            }

            return base.OnConnectedAsync();
        }
        /// <summary>
        /// Finds the user owning a connection that matches connectionId and forwards the message to
        /// that user's first WebApp connection. Nothing is sent if that user has no web app
        /// connected.
        /// </summary>
        public async Task notifyapp(string type, string connectionId, string param1, string param2)
        {
            if (SignalRContext.clientUserss.Any(c => c.ConnectionsIds.Any(x => x.ConnectionID.Contains(connectionId))))
            {
                var client = SignalRContext.clientUserss.Where(x => x.ConnectionsIds.Any(c => c.ConnectionID.Contains(connectionId))).FirstOrDefault();
                var conn = client.ConnectionsIds.Where(x => x.connectionDeviceType == ConnectionDeviceType.WebApp).FirstOrDefault();
                if (conn != null)
                    await Clients.Client(conn.ConnectionID).SendAsync("recivefromconsole", type, param1, param2);
            }

        }
        /// <summary>
        /// Sends "logout" to every connection of the user, then removes the user from the shared
        /// list through SignalRContext.ClearByUserID.
        /// </summary>
        public async Task logout(string userid)
        {
            // Only the caller's own sessions are logged out.
            if (userid != Context.User?.FindFirst("UserId")?.Value) return;
            // An unknown user yields an empty list, so no client is addressed but ClearByUserID
            // still runs.
            List<ConnectionDetails> userIdConnections = SignalRContext.clientUserss.Where(x => x.UserId == userid).FirstOrDefault()?.ConnectionsIds ?? new List<ConnectionDetails>();
            List<string> connections = userIdConnections.Select(x => x.ConnectionID).ToList();
            await Clients.Clients(connections).SendAsync("logout");
            SignalRContext.ClearByUserID(userid);

        }
        /// <summary>
        /// Removes the closing connection from whichever user holds it and drops a user whose list
        /// becomes empty, so lookups elsewhere see only live connections.
        /// </summary>
        public override Task OnDisconnectedAsync(Exception? exception)
        {
            lock (SignalRContext.clientUserss)
            {
                // ToList copies the matches first because the ForEach body may remove users from
                // the same list being filtered.
                SignalRContext.clientUserss.Where(x => x.ConnectionsIds.Any(c => c.ConnectionID == Context.ConnectionId)).ToList().ForEach(client =>
                {
                    client?.ConnectionsIds.Remove(client.ConnectionsIds.Find(x => x.ConnectionID == Context.ConnectionId));
                    if (client.ConnectionsIds.Count == 0) SignalRContext.clientUserss.Remove(client);
                });
            }
            return base.OnDisconnectedAsync(exception);
        }
        /// <summary>
        /// Delivers a direct message to every WebApp connection of toUserId. Desktop connections
        /// are skipped, and an offline recipient gets nothing with no reply to the sender.
        /// </summary>
        public async Task SendMessage(string message, string toUserId, string fromUserId, string fromUserName)
        {
            if (SignalRContext.clientUserss.FirstOrDefault(x => x.UserId == toUserId) != null)
            {
                List<ConnectionDetails>? ConectionIDs = SignalRContext.clientUserss.FirstOrDefault(x => x.UserId == toUserId)?.ConnectionsIds?.Where(x => x.connectionDeviceType == ConnectionDeviceType.WebApp).ToList();
                if (ConectionIDs != null && ConectionIDs.Any())
                {
                    foreach (var con in ConectionIDs)
                    {
                        if (con != null)
                            await Clients.Client(con.ConnectionID).SendAsync("reciveMessage", fromUserId, fromUserName, message);
                    }
                }
            }
        }



        /// <summary>
        /// ILoggingBLL is supplied by dependency injection when SignalR creates the hub.
        /// </summary>
        public AuthHub(ILoggingBLL logService)
        {
            this.logService = logService;
        }

        /// <summary>
        /// Runs SaveOperationLog through Task.Run on a thread-pool thread and awaits it, so the hub
        /// call ends only after the save. The log payload is built by LogHandlerFunc from the page
        /// ID with the Bool data type, and the model is passed alongside it.
        /// </summary>
        public async Task logRouting(LogParameters model)
        {

            await Task.Run(() => logService.SaveOperationLog(model.CurrentUserId, Logger.Helper.LogHandler.LogHandlerFunc(model.PageId, Logger.Model.LogDataTypeEnum.Bool, model), model.ClientDateTime, model));


        }
        /// <summary>
        /// Pushes the text to the first WebApp connection of each user whose ID is one of the three
        /// listed values, then passes it to SendTelegramMessage. Listed users who are not connected
        /// are skipped.
        /// </summary>
        public async Task sendLogMessage(string model)
        {

            // The ToList snapshot lets the loop await sends while other connections change the
            // shared list.
            foreach (var clientUser in SignalRContext.clientUserss?.Where(x => new string[] { "0", "74", "1" }.Contains(x?.UserId)).ToList() ?? new List<ClientUser>())
            {
                ConnectionDetails? webAppConnection = clientUser.ConnectionsIds?.FirstOrDefault(x => x.connectionDeviceType == ConnectionDeviceType.WebApp);
                if (webAppConnection != null)
                {
                    await Clients.Client(webAppConnection.ConnectionID).SendAsync("reciveNotification", model);
                }
            }

            // The Telegram send comes after the SignalR sends, so it runs even when none of the
            // listed users is connected.
            await new SendTelegramMessage().send(model);
        }

        /// <summary>
        /// Broadcasts the new number to every connected client, the caller included.
        /// </summary>
        public async Task setNumberForAll(int model)
        {
            await Clients.All.SendAsync("reciveChangeLogNewNumber", model);
        }

        /// <summary>
        /// Broadcasts the new daily visit count to every connected client, the caller included.
        /// </summary>
        public async Task updateDailyVisitsCount(int model)
        {
            await Clients.All.SendAsync("reciveUpdateAllDailyVisitsCount", model);
        }

        /// <summary>
        /// Broadcasts only when followUpResult is positive and visitId is non-empty, so a call with
        /// 0 or an empty ID is dropped silently. Clients receive one object carrying visitId and
        /// followUpResult.
        /// </summary>
        public async Task setFollowUpResultForVisit(string visitId, int followUpResult)
        {
            if (followUpResult > 0 && !String.IsNullOrEmpty(visitId))
            {
                await Clients.All.SendAsync("reciveFollowUpResultForVisit", new { visitId = visitId, followUpResult = followUpResult });
            }
        }

        /// <summary>
        /// Forwards the visit ID as printbc to the desktop app of userID, or sends
        /// noDesktopAppConnected back to the caller when that user has no desktop connection.
        /// </summary>
        public async Task printBarcode(string visitId, string userID)
        {
            // Find takes the first matching user entry and then its first Desktop connection, so a
            // missing user and a missing desktop both leave desktopConnection null.
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("printbc", visitId);

            }
        }
        /// <summary>
        /// Uses the same desktop routing as printBarcode, but forwards the list of barcode rows as
        /// printbcByData.
        /// </summary>
        public async Task printBarcodeByData(List<KO_GetVisitBarcodes> data, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("printbcByData", data);

            }
        }
        /// <summary>
        /// Uses the same routing, sending the visit ID to the desktop under the event name
        /// printReceipt.
        /// </summary>
        public async Task printReceipt(string visitId, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("printReceipt", visitId);

            }
        }

        /// <summary>
        /// Sends the customer code as createandopen to the user's desktop. As in the other desktop
        /// methods, a missing desktop connection is reported only to the caller.
        /// </summary>
        public async Task createCustomerFile(string customerCode, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("createandopen", customerCode);
            }
        }

        /// <summary>
        /// Forwards the message text as openfile to the user's desktop connection.
        /// </summary>
        public async Task openfile(string message, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("openfile", message);
            }
        }
        /// <summary>
        /// Forwards the OpenCollectionFiles model unchanged as opencollectionfiles to the user's
        /// desktop connection.
        /// </summary>
        public async Task opencollectionfiles(OpenCollectionFiles model, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("opencollectionfiles", model);
            }
        }

        /// <summary>
        /// Sends the whole list of file codes in one openfiles event rather than one event per
        /// code.
        /// </summary>
        public async Task openfiles(List<string> fileCodes, string userID)
        {
            ConnectionDetails? desktopConnection = SignalRContext.clientUserss.Find(x => x?.UserId == userID)?.ConnectionsIds.Find(x => x.connectionDeviceType == ConnectionDeviceType.Desktop);

            if (desktopConnection == null)
            {
                await Clients.Caller.SendAsync("noDesktopAppConnected", "Please login from Desktop first");
            }
            else
            {
                await Clients.Client(desktopConnection.ConnectionID).SendAsync("openfiles", fileCodes);
            }
        }
    }


}
