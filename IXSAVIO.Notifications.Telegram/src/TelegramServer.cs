using IXSAVIO.Util;
using System.Text.Json;
using Telegram.Bot;
using Telegram.Bot.Types;
using Telegram.Bot.Types.ReplyMarkups;

namespace IXSAVIO.Notifications.Telegram
{
    /// <summary>
    /// The bot's host. It talks to the Bot API of the "Telegram" settings (Token, BaseUrl, LabId,
    /// AdminChatId), receives the messages sent to the bot and answers each through MessageHandler.HandleMessage.
    /// A chat is known by its TelegramChatObject, the Telegram chat as JSON (the key kept in TConfig.TConfigObj).
    /// </summary>
    public class TelegramServer
    {
        static TelegramBotClient bot;
        public static TelegramBotClient Bot => bot ??= new TelegramBotClient(new TelegramBotClientOptions(
            IXSAVIOHelperUtilities.Configuration["Telegram:Token"], IXSAVIOHelperUtilities.Configuration["Telegram:BaseUrl"]));

        private readonly string TelegramChatObject;

        public TelegramServer(string telegramChatObject)
        {
            TelegramChatObject = telegramChatObject;
        }

        public string GetUserName()
        {
            Chat chat = JsonSerializer.Deserialize<Chat>(TelegramChatObject, JsonBotAPI.Options);
            return chat.Username ?? chat.FirstName;
        }

        /// <summary>
        /// Sends the text to the admin chat.
        /// </summary>
        public Task SendMessage(string text, CancellationToken cancellationToken)
        {
            return Bot.SendMessage(long.Parse(IXSAVIOHelperUtilities.Configuration["Telegram:AdminChatId"]), text, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Receives the bot's messages until the token is cancelled. Replies: "Text"/"Text2" are sent as texts, "LButtons"
        /// as the "LButtonsT" text with a reply keyboard of the dictionaries' values (one row per dictionary).
        /// </summary>
        public static void Start(CancellationToken cancellationToken)
        {
            MessageHandler handler = new MessageHandler(IXSAVIOHelperUtilities.Configuration["Telegram:LabId"]);
            Bot.StartReceiving(async (client, update, ct) =>
            {
                if (update.Message?.Text == null)
                    return;
                long chatId = update.Message.Chat.Id;
                var replies = await handler.HandleMessage(update.Message.Text, update.Message.From?.Id.ToString(), JsonSerializer.Serialize(update.Message.Chat, JsonBotAPI.Options), ct);
                foreach (var reply in replies)
                {
                    if (reply.Key == "Text" || reply.Key == "Text2")
                        await client.SendMessage(chatId, (string)reply.Value, cancellationToken: ct);
                    else if (reply.Key == "LButtons")
                        await client.SendMessage(chatId, (string)replies.FirstOrDefault(x => x.Key == "LButtonsT").Value, cancellationToken: ct,
                            replyMarkup: new ReplyKeyboardMarkup(((List<Dictionary<string, string>>)reply.Value).Select(d => d.Values.Select(v => new KeyboardButton(v)))));
                }
            }, (client, ex, ct) =>
            {
                Console.WriteLine("Telegram > " + ex.Message);
                return Task.Delay(1000, ct);
            }, cancellationToken: cancellationToken);
        }
    }
}
