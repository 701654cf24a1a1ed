/*
 * Deletes Realm-stored messages created at or before a shred cutoff, in batches, and keeps
 * ShredModeViewModel's progress counts and done flag current. Each DeleteShreddedMessages removes
 * up to 100 messages, then the actor sends itself a new request with the cutoff recomputed from
 * MessagesShredDays. This repeats until none match; that pass sends ShreddingCompleted to itself,
 * which sets the done flag and forwards a rescheduling request to AccountManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Realms;
using static Landatro.CSuite.SharedClient.Helpers.RealmDatabase;
using Message = Landatro.CSuite.SharedClient.Models.Message;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ShredModeViewActor : ReceiveActor
    {
        private readonly ShredModeViewModel _viewModel;
        /// <summary>
        /// Once StopShredding sets this, nothing in the actor clears it, so every later batch
        /// request takes the final else branch.
        /// </summary>
        private bool isStopShreddingCalled;
        /// <summary>
        /// Captured from ActorSystemRefs.ActiveAccount when the actor is built; a later change of
        /// active account does not reach this actor.
        /// </summary>
        string _accountId = ActorSystemRefs.ActiveAccount;

        public ShredModeViewActor(ShredModeViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }

        private void Ready()
        {
            Receive<DeleteShreddedMessages>((msg) => DeleteShreddedMessages(msg));
            Receive<ShredMessageProgress>(msg =>
            {
                _viewModel.ShredMessageCount = msg.TotalCount;
                _viewModel.DeletedMessageCount = msg.DeletedCount;
            });

            Receive<StopShredding>(msg => { isStopShreddingCalled = true; });
            Receive<ShreddingCompleted>(msg =>
            {
                _viewModel.IsShreddingDone = msg.IsShreddingComplited;
                ActorSystemRefs.AccountManager.Forward(new ScheduleForNextShredMessages(msg.ShredTimeInterval));
            });
        }

        void DeleteShreddedMessages(DeleteShreddedMessages message)
        {          
            if (!isStopShreddingCalled && !_viewModel.IsShreddingDone)
            {
                var realm = GetInstance(_accountId);
                // Every message at or before the cutoff is loaded into a list, and its Count is
                // the total shown as progress for this pass.
                var objects = realm.All<Message>().Where(f => f.CreatedAt <= message.ShreddateTime).ToList();
                if (objects != null && objects.Count > 0)
                {
                    List<string> recentUsers = new List<string>();
                    // At most 100 are removed per pass. For example, 250 matching messages take
                    // passes of 100, 100 and 50, then a pass finding none sends
                    // ShreddingCompleted. The displayed total falls 250, 150, 50, while the
                    // deleted count restarts at zero each pass.
                    var messages = objects.Take(100);
                    int count = 0;
                    foreach (var obj in messages)
                    {
                        try
                        {
                            var shredMsg = obj.Clone();
                            // The token lookup finds the stored row again. If it is already gone,
                            // the message is skipped without being counted, and later reads use
                            // shredMsg rather than the removed row.
                            var existedmsg = realm.All<Message>().SingleOrDefault(m => m.MessageToken == shredMsg.MessageToken);
                            if (existedmsg != null)
                            {
                                // Each message and its DeviceMessage rows go in their own write
                                // transaction, so an exception on one message leaves earlier ones
                                // deleted.
                                realm.Write(() =>
                                {
                                    realm.Remove(existedmsg);
                                    var deviceMessages = realm.All<DeviceMessage>().Where(m => m.MessageToken == shredMsg.MessageToken).ToList();
                                    if (deviceMessages != null && deviceMessages.Count > 0)
                                    {
                                        foreach (var item in deviceMessages)
                                        {
                                            realm.Remove(item);
                                        }
                                    }
                                    // A direct message from someone else records its sender; group
                                    // messages and messages this account sent record the recipient
                                    // instead.
                                    if (shredMsg.Sender != _accountId && string.IsNullOrEmpty(shredMsg.GroupId))
                                    {
                                        recentUsers.Add(shredMsg.Sender);
                                    }
                                    else
                                    {
                                        recentUsers.Add(shredMsg.Recipient);
                                    }

                                });
                                if (shredMsg.Type.HasFlag(MessageType.Audio) || shredMsg.Type.HasFlag(MessageType.File) || shredMsg.Type.HasFlag(MessageType.Image) || shredMsg.Type.HasFlag(MessageType.Video))
                                {
                                    DeleteFileItems(shredMsg, _accountId);
                                }
                                count = count + 1;
                                _viewModel.ShredMessageCount = objects.Count;
                                _viewModel.DeletedMessageCount = count;
                            }
                        }
                        catch (Exception ex)
                        {
                            Serilog.Log.Error("Exception at Deleting Message:", ex.Message);
                        }
                    }
                    UpdateRecents(recentUsers.Distinct().ToList(), _accountId);
                    Self.Tell(new DeleteShreddedMessages(Landatro.CSuite.SharedClient.Helpers.SharedUtils.GetDateTimeFromShredDays(_viewModel.accountSettings.MessagesShredDays)));
                }
                else
                {
                    int shredTimeInterval = _viewModel.accountSettings.MessagesShredDays;
                    Self.Tell(new ShreddingCompleted(shredTimeInterval, true));
                    _viewModel.IsShreddingDone = true;
                }
            }
            else
            {
                // Requests arriving after a stop or after completion clear IsShreddingDone instead
                // of deleting anything.
                _viewModel.IsShreddingDone = false;
            }
        }
    }
}
