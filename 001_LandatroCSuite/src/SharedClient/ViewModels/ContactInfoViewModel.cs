/*
 * Backs the contact-info screen. The constructor starts a contact-info view actor on the
 * synchronized dispatcher and tells it to load its state data. The mute flag and Friend are
 * bindable properties. The lookup methods query RealmDatabase for the active account: the friend
 * and device-id lookups turn any exception into null, while GetDevices lets exceptions reach the
 * caller.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ContactInfoViewModel : BaseViewModel
    {
        private bool isMute;
        private Friend friend;

        public ContactInfoViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new ContactInfoViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(ContactInfoViewActorCommands.LoadStateData);
        }
        public bool IsMuteEnabled
        {
            get { return isMute; }
            set { Set(ref isMute, value); }
        }

        public Friend Friend
        {
            get { return friend; }
            set { Set(ref friend, value); }
        }

        private RelayCommand<string> clearChatCommand;

        public RelayCommand<string> ClearChatCommand
        {
            get
            {
                return clearChatCommand
                    ?? (clearChatCommand = new RelayCommand<string>(
                    (userId) =>
                    {
                        ExecuteClearChatCommand(userId);
                    }));
            }
        }

        private void ExecuteClearChatCommand(string userId)
        {
          
            using (BusyContext())
            {
               
               
            }
        }



       

        /// <summary>
        ///     Gets the friend details
        /// </summary>
        /// <param name="friendId"></param>
        /// <returns></returns>
        public Friend GetFriendDetails(string friendId)
        {
            // This local hides the field, so the lookup does not change the bound Friend property.
            Friend friend;
            try
            {
                friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
            }
            catch (Exception)
            {
                // Failures come back as null rather than as an exception, so callers must check
                // for null.
                friend = null;
            }

            return friend;
        }



        /// <summary>
        ///     Gets the all user devices
        /// </summary>
        /// <param name="friendId"></param>
        /// <returns></returns>
        public List<string> GetAllUserDevices(string friendId)
        {
            // Starts empty, so a friend with no devices yields an empty list while a failure
            // yields null.
            List<string> device = new List<string>();
            try
            {
                List<Device> devices = RealmDatabase.FetchDevices(friendId, ActorSystemRefs.ActiveAccount).ToList();
                // Ids are kept in fetch order, and duplicates are not removed.
                device = devices.Select(f => f.DeviceId).ToList();
            }
            catch (Exception)
            {
                device = null;
            }

            return device;
        }

        public void MuteNotificationEnableUpdateToDb(string friendId)
        {
        }


        /// <summary>
        ///     Get devices
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Device> GetDevices(string userId)
        {
            // No try block here: database exceptions reach the caller, unlike the two lookups
            // above.
            List<Device> devices = RealmDatabase.GetDevices(userId, ActorSystemRefs.ActiveAccount);
            return devices;
        }

    }
}
