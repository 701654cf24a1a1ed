using Akka.Actor;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using System.Collections.Generic;
using System.IO;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// ViewModel for Ring Tone List View,Loads the RingTone List.
    /// </summary>
    public class RingToneListViewModel : BaseViewModel
    {
        public RingToneListViewModel()
        {
            // The actor runs on the synchronized dispatcher and starts loading the ringtone list
            // at once.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new RingToneListViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(RingToneListViewActorCommands.LoadStateData);
        }
    }
}
