// Stand-in for the back end of Landatro CSuite: the voice server (an IAX2 PBX in the real service).
// It speaks with the iaxclient stand-in (stubs/IAX) in lines of text over TCP: it registers the
// voice numbers of users.json with their voice passwords, and puts a call to a registered number
// through to that phone, passing the answer and the hang-up to the other end; each user has a
// conference room. No audio.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Landatro.CSuite.Server
{
    public class VoiceServer
    {
        readonly Store store;
        // The phone link each number is registered on, and the two links of each call.
        readonly ConcurrentDictionary<string, StreamWriter> numbers = new ConcurrentDictionary<string, StreamWriter>();
        readonly ConcurrentDictionary<string, (StreamWriter Caller, StreamWriter Callee)> calls = new ConcurrentDictionary<string, (StreamWriter, StreamWriter)>();

        public VoiceServer(Store store)
        {
            this.store = store;
        }

        public void Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client));
                }
            });
        }

        async Task Serve(TcpClient client)
        {
            var phone = new StreamWriter(client.GetStream()) { AutoFlush = true };
            var reader = new StreamReader(client.GetStream());
            string line;
            try
            {
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    var parts = line.Split(' ');
                    switch (parts[0])
                    {
                        // REG <id> <number> <password>
                        case "REG":
                            bool known;
                            lock (store)
                                known = store.Users.Any(u => u.VoiceNumber == parts[2] && u.VoicePassword == parts[3]);
                            if (known)
                                numbers[parts[2]] = phone;
                            Write(phone, $"REG {parts[1]} {(known ? "ok" : "no")}");
                            break;
                        case "UNREG":
                            Unregister(phone);
                            break;
                        // CALL <call id> <number>: rings the number's phone as RING <call id> <caller's number>.
                        // A user's number with "c" for "e" (as the app makes it) is that user's conference room,
                        // which takes every call at once.
                        case "CALL":
                            var from = numbers.FirstOrDefault(n => n.Value == phone).Key;
                            bool room;
                            lock (store)
                                room = store.Users.Any(u => u.VoiceNumber?.Replace('e', 'c') == parts[2]);
                            if (from != null && numbers.TryGetValue(parts[2], out var callee))
                            {
                                calls[parts[1]] = (phone, callee);
                                Write(callee, $"RING {parts[1]} {from}");
                            }
                            else if (from != null && room)
                                Write(phone, $"ANSWER {parts[1]}");
                            else
                                Write(phone, $"HANGUP {parts[1]} 1");
                            break;
                        // ANSWER <call id> and HANGUP <call id> <cause> go to the other end.
                        case "ANSWER":
                        case "HANGUP":
                            if (calls.TryGetValue(parts[1], out var call))
                                Write(call.Caller == phone ? call.Callee : call.Caller, line);
                            if (parts[0] == "HANGUP")
                                calls.TryRemove(parts[1], out _);
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            // A phone gone hangs up its calls and leaves its numbers.
            Unregister(phone);
            foreach (var call in calls.Where(c => c.Value.Caller == phone || c.Value.Callee == phone).ToList())
            {
                calls.TryRemove(call.Key, out _);
                Write(call.Value.Caller == phone ? call.Value.Callee : call.Value.Caller, $"HANGUP {call.Key} 16");
            }
        }

        void Unregister(StreamWriter phone)
        {
            foreach (var number in numbers.Where(n => n.Value == phone).Select(n => n.Key).ToList())
                numbers.TryRemove(number, out _);
        }

        static void Write(StreamWriter phone, string line)
        {
            try
            {
                lock (phone)
                    phone.WriteLine(line);
            }
            catch (Exception)
            {
            }
        }
    }
}
