/*
 * Creates an SmsOtpViewActor for this view model on the synchronized dispatcher and tells it at
 * once to load state data; the class itself exposes no properties or commands.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using ESS.ServerClient.Core.Requests;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SmsOtpViewModel : BaseViewModel
    {
        public SmsOtpViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new SmsOtpViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(SmsOtpViewActorCommands.LoadStateData);

        }
    }
}
