using System.IO;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Handles ViewModel operations for the Profile Page
    /// </summary>
    public class ProfilePageViewmodel : BaseViewModel
    {
        public ProfilePageViewmodel()
        {
            // Runs on the synchronized dispatcher and starts loading profile page state right
            // away.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new ProfilePageViewmActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(ProfilePageViewmActorCommands.LoadStateData);
        }
    }
}
