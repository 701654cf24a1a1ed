using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Akka.Actor;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.Server;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Microsoft.Extensions.Hosting;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using Message = Landatro.CSuite.SharedClient.Messages.Message;

// The app's statics (ActorSystemRefs, the stores under HOME) are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Landatro.CSuite.Tests
{
    [CollectionDefinition("Backend")]
    public class BackendCollection : ICollectionFixture<Backend> { }

    /// <summary>
    /// The back end stand-in (stubs/Server, in this process; Azurite when stubs/Server has it
    /// installed) on free 127.0.0.1 ports, and the app started as LandatroApplication starts it,
    /// with its stores under a temporary home and its main thread played by <see cref="Ui"/>.
    /// Alice and Bob (Acme) are signed in and seeded through the app's own screens; Bob signs in
    /// last, so he is active until a test switches.
    /// </summary>
    public class Backend : IDisposable
    {
        public readonly int RestPort = FreePort(), ChatPort = FreePort(), BlobPort = FreePort(), VoicePort = FreePort();
        public string RestUrl => $"http://127.0.0.1:{RestPort}";
        public readonly Store Store;
        public readonly Looper Ui = new Looper();
        /// <summary>Every call the app made to its navigation service: page key and arguments.</summary>
        public readonly Calls Navigation;
        public readonly string Alice, Bob;
        readonly Process azurite;

        public Backend()
        {
            var home = Path.Combine(Path.GetTempPath(), "landatro-backend-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            SharedUtils.DBPwd = "test-database-key";
            // As in a fresh process (other test classes may have set it).
            ActorSystemRefs.ActiveAccount = null;

            var server = Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "..", "stubs", "Server");
            var azuriteBlob = Path.Combine(server, "node_modules", ".bin", "azurite-blob");
            if (File.Exists(azuriteBlob))
            {
                Directory.CreateDirectory(Path.Combine(home, "azurite"));
                azurite = Process.Start(new ProcessStartInfo(azuriteBlob, $"--blobHost 127.0.0.1 --blobPort {BlobPort} --location {home}/azurite --skipApiVersionCheck --loose --silent") { UseShellExecute = false });
            }
            Store = Store.Load(Path.Combine(server, "users.json"));
            Store.ChatUrl = $"http://127.0.0.1:{ChatPort}";
            Store.VoiceHost = $"127.0.0.1:{VoicePort}";
            new VoiceServer(Store).Start(VoicePort);
            var chat = new ChatServer(Store, BlobPort);
            chat.StartAsync(ChatPort).Wait();
            Rest.Build(Store, chat, RestPort).Start();

            ActorSystemRefs.Navigation = Calls.Of<INavigationService>(out Navigation);
            Ui.Run(() =>
            {
                ActorSystemRefs.NotificationService = Calls.Of<INotificationService>(out _);
                ActorSystemRefs.AudioService = Calls.Of<IAudioService>(out _);
                ActorSystemRefs.ConnectionHeaders["platform"] = "Android";
                ActorSystemRefs.ConnectionHeaders["devicename"] = "Test phone";
                ActorSystemRefs.NetworkAvailable = true;
                SharedUtils.IsAudioPermissionEnabled = true;
                ActorSystemRefs.Initialize();
            });
            Alice = SignIn("alice@acme.example", "alice-pass");
            Bob = SignIn("bob@acme.example", "bob-pass");
        }

        /// <summary>
        /// Signs in on the sign-in screen and seeds the account as the share screen does; returns
        /// the account id once the account is connected (the server's account information saved).
        /// </summary>
        public string SignIn(string email, string password, string tenantId = "1")
        {
            var seen = Navigation.Log.Count;
            Ui.Run(() => new SignInViewModel { Email = email, Password = password, TenantId = tenantId, TenantName = "Acme", RegistrationUrl = RestUrl }
                .SignInCommand.Execute(null));
            Eventually(() => NavigatedTo("TakePhotoPage", seen));
            var account = ActorSystemRefs.ActiveAccount;
            Ui.Run(() =>
            {
                ActorSystemRefs.EncryptionService = new EncryptionService(null);
                new SharesGenerationViewModel(null, null).ShowDashboardPageCommand.Execute(null);
            });
            Eventually(() => !string.IsNullOrEmpty(new AccountSettings(account).VoiceIP));
            return account;
        }

        /// <summary>
        /// Sends a message as the conversation screen does (through the account manager, from the
        /// active account), after making the sender active.
        /// </summary>
        public Message Send(string from, string to, string text, MessageType type, int evaporate = 0)
        {
            var message = new Message(Guid.NewGuid().ToString(), from, to, text, type, DateTimeOffset.UtcNow, Guid.NewGuid().ToString(), evaporate, false, null, null, MessageStatus.Unsent);
            Switch(from);
            ActorSystemRefs.AccountManager.Tell(new SendMessage(message));
            return message;
        }

        /// <summary>Whether the app navigated to the page after the first <paramref name="after"/> recorded calls.</summary>
        public bool NavigatedTo(string page, int after = 0) => Navigation.Log.Skip(after).Any(c => c.Method == "NavigateTo" && Equals(c.Args[0], page));

        /// <summary>The arguments of the app's last navigation to the page after the first <paramref name="after"/> recorded calls.</summary>
        public object[] Args(string page, int after) => Navigation.Log.Skip(after).Last(c => c.Method == "NavigateTo" && Equals(c.Args[0], page)).Args;

        /// <summary>Makes the account active, as the dashboard's account switch does.</summary>
        public void Switch(string account)
        {
            ActorSystemRefs.ActiveAccount = account;
            ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance);
            // Once more straight to the account manager, so it switches before what the test
            // tells it next.
            ActorSystemRefs.AccountManager.Tell(SwitchAccount.Instance);
            // It answers for the account once it has switched (it reads the account when it does).
            ActorSystemRefs.AccountManager.Ask<List<string>>(new FetchDevices(account), TimeSpan.FromSeconds(10)).Wait();
        }

        /// <summary>The actor at the path, or null when none runs there.</summary>
        public static IActorRef Actor(string path)
        {
            try { return ActorSystemRefs.System.ActorSelection(path).ResolveOne(TimeSpan.FromSeconds(3)).Result; }
            catch (AggregateException) { return null; }
        }

        public static void Eventually(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "Timed out waiting for the app.");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            ActorSystemRefs.System.Terminate().Wait(TimeSpan.FromSeconds(10));
            azurite?.Kill();
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string SourceFile([CallerFilePath] string path = null) => path;
    }

    /// <summary>The app's main thread: work posted to it runs in turn on one thread.</summary>
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public Looper()
        {
            new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var work in queue.GetConsumingEnumerable())
                    work();
            }) { IsBackground = true }.Start();
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        public T Run<T>(Func<T> work)
        {
            var done = new TaskCompletionSource<T>();
            queue.Add(() => { try { done.SetResult(work()); } catch (Exception e) { done.SetException(e); } });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Run(Action work) => Run(() => { work(); return 0; });
    }

    /// <summary>Records the calls made to a service of the app and answers each with its default.</summary>
    public class Calls : DispatchProxy
    {
        public readonly ConcurrentQueue<(string Method, object[] Args)> Log = new ConcurrentQueue<(string, object[])>();

        public static T Of<T>(out Calls calls)
        {
            var service = Create<T, Calls>();
            calls = (Calls)(object)service;
            return service;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Log.Enqueue((method.Name, args));
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
