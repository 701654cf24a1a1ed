/*
 * Declares a receive actor whose constructor registers no handlers, so it handles no messages.
 */
using Akka.Actor;
using Akka.IO;

using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class CallsActor : ReceiveActor
    {
        public CallsActor()
        {

        }
          
    }
}
