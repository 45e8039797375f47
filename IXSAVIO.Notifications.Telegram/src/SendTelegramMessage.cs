namespace IXSAVIO.Notifications.Telegram.V01
{
    /// <summary>
    /// The API's notifications (AuthHub.sendLogMessage) to the admin chat of the "Telegram" settings.
    /// </summary>
    public class SendTelegramMessage
    {
        public Task send(string message)
        {
            return new TelegramServer(null).SendMessage(message, CancellationToken.None);
        }
    }
}
