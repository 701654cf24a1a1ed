// Stand-in for the back end of Landatro CSuite: one console program on 127.0.0.1 that serves the
// REST routes, the chat server and the voice server from users.json, and hands out SAS URIs for
// Azurite's blob store.
using System;
using System.IO;
using Microsoft.Extensions.Hosting;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace Landatro.CSuite.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var restPort = int.Parse(Option(args, "--rest-port", "LANDATRO_REST_PORT", "5080"));
            var chatPort = int.Parse(Option(args, "--chat-port", "LANDATRO_CHAT_PORT", "5081"));
            var blobPort = int.Parse(Option(args, "--blob-port", "LANDATRO_BLOB_PORT", "10000"));
            var voicePort = int.Parse(Option(args, "--voice-port", "LANDATRO_VOICE_PORT", "4569"));
            var data = Option(args, "--data", "LANDATRO_DATA", Path.Combine(AppContext.BaseDirectory, "users.json"));
            var state = Option(args, "--state", "LANDATRO_STATE", null);

            var store = Store.Load(data);
            store.ChatUrl = $"http://127.0.0.1:{chatPort}";
            store.VoiceHost = $"127.0.0.1:{voicePort}";
            new VoiceServer(store).Start(voicePort);
            var chat = new ChatServer(store, blobPort, state);
            chat.StartAsync(chatPort).Wait();
            var app = Rest.Build(store, chat, restPort);
            app.Start();
            Console.WriteLine($"Landatro server stand-in: REST http://127.0.0.1:{restPort}, chat {store.ChatUrl}, voice {store.VoiceHost}, blobs http://127.0.0.1:{blobPort}, users from {data}, state {state ?? "in memory"}");
            app.WaitForShutdown();
        }

        /// <summary>
        /// The value after the option on the command line, else the environment variable, else the
        /// default.
        /// </summary>
        static string Option(string[] args, string name, string variable, string fallback)
        {
            var i = Array.IndexOf(args, name);
            var value = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// A SAS URI for the tenant's container in Azurite (development account). The container is
        /// created in the background, so the answer does not wait for Azurite.
        /// </summary>
        public static string ContainerSas(int blobPort, int tenantId)
        {
            var account = new CloudStorageAccount(CloudStorageAccount.DevelopmentStorageAccount.Credentials,
                new Uri($"http://127.0.0.1:{blobPort}/devstoreaccount1"), null, null, null);
            var container = account.CreateCloudBlobClient().GetContainerReference("tenant" + tenantId);
            container.CreateIfNotExistsAsync().ContinueWith(t => Console.WriteLine($"Container {container.Name}: {t.Exception?.GetBaseException().Message ?? "ready"}"));
            var sas = container.GetSharedAccessSignature(new SharedAccessBlobPolicy
            {
                Permissions = SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.List
                    | SharedAccessBlobPermissions.Delete | SharedAccessBlobPermissions.Create | SharedAccessBlobPermissions.Add,
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddYears(1)
            });
            return container.Uri + sas;
        }
    }
}
