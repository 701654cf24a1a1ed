/*
 * Defines an actor with no message handlers, so every message sent to it goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Serilog;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class SystemNotificationsActor : ReceiveActor
    {
        public SystemNotificationsActor()
        { 
        }
    }
}
