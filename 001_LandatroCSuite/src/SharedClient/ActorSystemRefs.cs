/*
 * Holds process-wide static references to the Akka actor system, its actors and platform services,
 * and builds them in two stages. Initialize runs once: it sets up the Serilog logger, creates the
 * actor system, sets the connection headers and starts the account API and app storage actors, and
 * a second call throws. InitializeAccountActors must follow Initialize, since it uses System, and
 * creates the account manager, notification and VoIP call manager actors once, guarded by
 * IsAccountActorsCreated. Neither method assigns the service fields.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Collections.Generic;
using Serilog;
using Serilog.Events;
using Serilog.Core;
using System.IO;
using Landatro.CSuite.SharedClient.Models;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography;

namespace Landatro.CSuite.SharedClient
{
    public static class ActorSystemRefs
    {
        // Ref variables to hold references to Actors.
        public static ActorSystem System;
        public static IActorRef AccountManager;
        public static IActorRef SystemNotifications;
        public static IActorRef ConsoleReader;
        public static IActorRef ConsoleWriter;
        public static IActorRef AccountAPIActor;
        public static IActorRef CloudStorageActor;
        public static IActorRef NotificationActor;
        public static IActorRef AppStorageActor;
        public static IActorRef VoipCallManagerActor;
        public static string ActiveAccount;
        public static INavigationService Navigation;
        public static IAudioService AudioService;
        public static INotificationService NotificationService;
        public static IFileLocalStorage LocalStorage;
        public static IApplicationPINTouchProtection PINTouchProtection;
        public static IFileInfo FileInfo;
        public static bool NetworkAvailable { get; set; }
        public static IPlatformService PlatformService { get; set; }
        public static IEncryptionService EncryptionService { get; set; }
        /// <summary>
        /// Shared header map. Initialize writes the version and Libversion entries through the
        /// indexer, which replaces any existing value instead of throwing as Add would.
        /// </summary>
        public static Dictionary<string, string> ConnectionHeaders = new Dictionary<string, string>();
        public static AppSettings appSettings;
        public static DatabaseIO DbIO = new DatabaseIO();
        public static bool IsAccountActorsCreated { get; set; }
        public static void Initialize()
        {
            // A non-null System means an actor system already exists, so a repeated call throws
            // instead of creating a second one.
            if (System != null)
                throw new Exception("ActorSystem already Initialized");

            // The minimum level starts at Information; passing the same switch to the Seq sink
            // lets the Seq server change the level at run time.
            LoggingLevelSwitch levelSwitch = new Serilog.Core.LoggingLevelSwitch(
                                                                     initialMinimumLevel: Serilog.Events.LogEventLevel.Information);
            // AppSettings is created before the logger so that a stored log endpoint can be used.
            appSettings = new AppSettings();
            // Falls back to the fixed Seq endpoint when there is no database file or its LogUrl is
            // empty.
            string seqUrl=string.Empty;
            // if DB is exists then get logurl from DB
            if (SharedUtils.IsDBFileExists && !string.IsNullOrEmpty(appSettings.LogUrl))
            {
                seqUrl = appSettings.LogUrl;
            }
            else
                seqUrl = "http://seqserver.example:5341";

            // If logger setup fails, the previous Log.Logger stays in place and actor system
            // creation still goes ahead.
            try
            {
                // Logs go to three sinks: Seq with a queue of up to 100 000 events, trace output,
                // and a daily rolling file in the Personal folder named from the Serilog-{Date}
                // pattern.
                var serilogLogger = new LoggerConfiguration()
                                                    .MinimumLevel.ControlledBy(levelSwitch)
                                                    .WriteTo.Seq(seqUrl, apiKey: "YOUR_SEQ_API_KEY", controlLevelSwitch: levelSwitch, queueSizeLimit: 100000)
                                                    .WriteTo.Trace()
                                                    .WriteTo.RollingFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                        "Serilog-{Date}.txt"))
                                                    .CreateLogger();

                Log.Logger = serilogLogger;

            }
            catch (Exception)
            {
            }
            // The configuration turns on receive and unhandled-message debug logging and routes
            // Akka's own logging into Serilog, so it relies on Log.Logger having been set above.
            System = ActorSystem.Create(
                                       "LandatroCSuiteClient",
                                       "akka { receive = on,debug.unhandled=on,log-config-on-start = on,loglevel=INFO, loggers=[\"Akka.Logger.Serilog.SerilogLogger, Akka.Logger.Serilog\"]}");
            ConnectionHeaders["version"] = SharedUtils.AppVersion;
            ConnectionHeaders["Libversion"] = "1.4";
            // Only the account API and app storage actors exist after Initialize; the
            // account-specific actors wait for InitializeAccountActors.
            AccountAPIActor = System.ActorOf(Props.Create(() => new AccountAPIActor()), ActorPaths.AccountAPIActor.Name);
            AppStorageActor = System.ActorOf(Props.Create(() => new AppStorageActor()), ActorPaths.AppStorageActor.Name);
        }

        /// <summary>
        /// Calls System.ActorOf, so Initialize must have run first. The flag turns later calls into
        /// no-ops, which avoids a second ActorOf under a name already in use.
        /// </summary>
        public static void InitializeAccountActors()
        {
            if (!IsAccountActorsCreated)
            {
                AccountManager = System.ActorOf(Props.Create(() => new AccountManagerActor()), ActorPaths.AccountManager.Name);

                NotificationActor = System.ActorOf(Props.Create(() => new NotificationActor()), ActorPaths.NotificationActor.Name);
                // Akka.NET's synchronized dispatcher runs this actor on the synchronization
                // context that is current when it is created, rather than on the thread pool.
                VoipCallManagerActor = System.ActorOf(Props.Create(() => new VoipCallManagerActor()).WithDispatcher("akka.actor.synchronized-dispatcher"), ActorPaths.VoipCallManagerActor.Name);
                IsAccountActorsCreated = true;
            }
        }
    }

    public class Contact
    {
    }
}
