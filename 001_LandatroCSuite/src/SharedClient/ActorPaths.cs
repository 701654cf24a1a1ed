/*
 * Holds the fixed names under which actors are created, one static readonly ActorMetaData per
 * actor. ActorSystemRefs passes their Name values to ActorOf. Akka.NET rejects a second actor
 * created under the same name and parent, so each name here must stay unique.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Actors;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Landatro.CSuite.SharedClient
{
    public static class ActorPaths
    {
        public static readonly ActorMetaData UIManager = new ActorMetaData("uimanager");
        public static readonly ActorMetaData AccountManager = new ActorMetaData("accountmanager");

        public static readonly ActorMetaData SystemNotifications = new ActorMetaData("systemnotifications");
        public static readonly ActorMetaData ConsoleWriter = new ActorMetaData("consolewriter"); 
        public static readonly ActorMetaData ConsoleReader = new ActorMetaData("consolereader");
        public static readonly ActorMetaData AccountAPIActor = new ActorMetaData("accountapimanager");

        public static readonly ActorMetaData StorageActor = new ActorMetaData("storageactor");


        public static readonly ActorMetaData NotificationActor = new ActorMetaData("notificationactor");
        public static readonly ActorMetaData AppStorageActor = new ActorMetaData("appstorageactor");
        /// <summary>
        /// Name for the call manager actor, which ActorSystemRefs creates on the synchronized
        /// dispatcher.
        /// </summary>
        public static readonly ActorMetaData VoipCallManagerActor = new ActorMetaData("voipcallmanageractor");
    }


}
