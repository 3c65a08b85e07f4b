/*
 * Runs a Telegram bot that answers each text message by downloading an image to 0.jpg, sending it
 * as a photo, logging the text and sender username, then sending a fixed reply. Main builds the
 * client from the BOT_TOKEN and BOT_API_URL environment variables and starts polling, which hands
 * updates to Update and errors to Error.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Telegram.Bot;
using Telegram.Bot.Types;

namespace MemeBotReborn
{
    class Program
    {
        static void Main(string[] args)
        {
            TelegramBotClient client = new TelegramBotClient(new TelegramBotClientOptions(Environment.GetEnvironmentVariable("BOT_TOKEN"), Environment.GetEnvironmentVariable("BOT_API_URL")));
            client.StartReceiving(Update, Error);
            Console.WriteLine("Hello World!");
            // Keeps the process alive, since receiving runs in the background until a console line
            // is read.
            Console.ReadLine();
        }


        private static Task Error(ITelegramBotClient client, Exception exception, CancellationToken cancellationToken)
        {
            // Completes without logging or rethrowing, so polling errors produce no output.
            return Task.CompletedTask;
        }

        private async static Task Update(ITelegramBotClient client, Update update, CancellationToken cancellationToken)
        {
            Telegram.Bot.Types.Message message = update.Message;

            // Updates without a message, and messages without text such as photos, get no reply.
            if(message?.Text != null)
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(Environment.GetEnvironmentVariable("MEME_URL") ?? @"https://memes.example/main/0.jpg", "0.jpg");

                    // Reopens the file just saved under the working directory, so the send uses
                    // the freshly downloaded image.
                    await using(Stream stream = System.IO.File.OpenRead(Directory.GetCurrentDirectory() + @"/" + "0.jpg"))
                    {
                        await client.SendPhoto(message.Chat.Id, new InputFileStream(stream));
                    }
                    
                }

                Console.WriteLine(message.Text + " " + message.Chat.Username);
                await client.SendMessage(message.Chat.Id, "Пошел ты нахер, козел");
            }
            
        }
    }
}
