// Stand-in for the phone: the part Android plays for the app, and no more. It starts the Droid app on
// the Android stand-in (stubs/Android) as the launcher does, runs its main looper, and reads what the
// user does (taps, typing, back) as commands from standard input; "help" lists them.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace Landatro.CSuite.AndroidHost
{
    static class Program
    {
        const string Usage = "usage: Landatro.CSuite.AndroidHost <data folder> [--share-text TEXT | --share-file PATH [--type MIME]]";

        static int Main(string[] args)
        {
            string data = null, shareText = null, shareFile = null, shareType = "application/octet-stream";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--share-text" && i + 1 < args.Length) shareText = args[++i];
                else if (args[i] == "--share-file" && i + 1 < args.Length) shareFile = args[++i];
                else if (args[i] == "--type" && i + 1 < args.Length) shareType = args[++i];
                else if (data == null && !args[i].StartsWith("--")) data = args[i];
                else { Console.Error.WriteLine(Usage); return 2; }
            }
            if (data == null) { Console.Error.WriteLine(Usage); return 2; }

            // The app keeps its files in the Personal / MyDocuments folder, which .NET on Linux takes
            // from $HOME ($HOME/Documents): here it lies in the data folder, so a later start finds
            // the database, preferences and keys of the earlier one.
            data = Path.GetFullPath(data);
            Environment.SetEnvironmentVariable("HOME", data);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.CreateDirectory(Path.Combine(data, "Documents"));
            AndroidDevice.DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The phone's address book: one contact (a picker answers content://com.android.contacts/data/phones/0).
            AndroidDevice.Contacts.Add(new System.Collections.Generic.Dictionary<string, string> { ["display_name"] = "Dan Driver", ["data1"] = "+15550100", ["data2"] = "2" });

            // Another app's share (ACTION_SEND) opens the launcher activity with the text or the file.
            Intent launch = null;
            if (shareText != null)
                launch = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, shareText);
            else if (shareFile != null)
                launch = new Intent(Intent.ActionSend).SetType(shareType).PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse(new Uri(Path.GetFullPath(shareFile)).AbsoluteUri));

            var looper = new Looper();
            SynchronizationContext.SetSynchronizationContext(looper);
            AndroidDevice.UiContext = looper;
            var screen = new Screen(looper);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) looper.Input(line);
                looper.Input("quit");
            }) { IsBackground = true }.Start();

            Console.WriteLine("data folder: " + AndroidDevice.DataFolder);
            looper.Run(() => AndroidDevice.Start(Assembly.Load("Landatro.CSuite.Droid"), launch));
            while (true)
            {
                var command = looper.Next(screen.Report);
                if (Console.IsInputRedirected) Console.WriteLine("> " + command);
                if (!screen.Execute(command)) return 0;
            }
        }
    }

    // The app's main looper: a SynchronizationContext on the host's main thread. Work posted to it
    // (the actor system's UI dispatcher, awaits, RunOnUiThread) runs between the user's commands and
    // while the host waits for the next one.
    sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<object> work = new BlockingCollection<object>();
        readonly BlockingCollection<object> input = new BlockingCollection<object>();

        public override void Post(SendOrPostCallback d, object state) => work.Add((Action)(() => d(state)));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
            }
            if (error != null) throw new TargetInvocationException(error);
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Input(string line) => input.Add(line);

        // Runs one piece of work; an exception that escapes it would close the app on a phone: here it is shown.
        public void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("!! the app crashed (on a phone it would close): " + e); }
        }

        // Runs the posted work until the user's next command comes, calling idle whenever the work runs out.
        public string Next(Action idle)
        {
            while (true)
            {
                if (work.Count == 0) idle();
                BlockingCollection<object>.TakeFromAny(new[] { work, input }, out var item);
                if (item is string line) return line;
                Run((Action)item);
            }
        }

        // Runs the posted work until done() holds or the time is up.
        public bool RunUntil(Func<bool> done, TimeSpan timeout, Action idle)
        {
            var end = DateTime.UtcNow + timeout;
            while (!done())
            {
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return false;
                if (work.Count == 0) idle();
                if (work.TryTake(out var item, left < TimeSpan.FromMilliseconds(100) ? left : TimeSpan.FromMilliseconds(100))) Run((Action)item);
            }
            return true;
        }
    }
}
