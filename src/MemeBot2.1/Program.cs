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
            TelegramBotClient client = new TelegramBotClient("BOT_TOKEN");
            client.StartReceiving(Update, Error);
            Console.WriteLine("Hello World!");
            Console.ReadLine();
        }


        private static Task Error(ITelegramBotClient arg1, Exception arg2, CancellationToken arg3)
        {
            return Task.CompletedTask;
        }

        private async static Task Update(ITelegramBotClient arg1, Update arg2, CancellationToken arg3)
        {
            Telegram.Bot.Types.Message message = arg2.Message;

            if(message?.Text != null)
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(@"https://memes.example/main/0.jpg", "0.jpg");

                    await using(Stream stream = System.IO.File.OpenRead(Directory.GetCurrentDirectory() + @"\" + "0.jpg"))
                    {
                        await arg1.SendPhotoAsync(message.Chat.Id, new Telegram.Bot.Types.InputFiles.InputOnlineFile(stream));
                    }
                    
                }

                Console.WriteLine(message.Text + " " + message.Chat.Username);
                await arg1.SendTextMessageAsync(message.Chat.Id, "Пошел ты нахер, козел");
            }
            
        }
    }
}
