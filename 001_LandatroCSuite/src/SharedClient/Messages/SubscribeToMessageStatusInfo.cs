/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
	public class SubscribeToMessageStatusInfo
	{
		public IActorRef Subscriber { get; }

        public SubscribeToMessageStatusInfo(IActorRef subscriber)
		{
            Subscriber = subscriber;
		}
	}


}
