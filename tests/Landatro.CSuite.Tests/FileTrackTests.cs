using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// File tracking (issue 12): a track event sent by the receiver of a tracked message reaches its
    /// sender's store and file-track screen, against the back end stand-in.
    /// </summary>
    [Collection("Backend")]
    public class FileTrackTests
    {
        readonly Backend app;

        public FileTrackTests(Backend app) => this.app = app;

        [Fact]
        public void ATrackEventOfTheReceiverShowsOnTheSendersTrackScreen()
        {
            var sent = app.Send(app.Alice, app.Bob, "report.pdf", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
            app.Switch(app.Bob);
            ActorSystemRefs.AccountManager.Tell(new SendFileTrack(sent.TrackId, app.Bob, TransactionType.FileDownloaded));

            Eventually(() => RealmDatabase.GetFileTrackItems(sent.TrackId, app.Alice).Any());
            app.Switch(app.Alice);
            var track = app.Ui.Run(() => new FileTrackViewModel { FileTrackId = sent.TrackId });
            Eventually(() => app.Ui.Run(() => track.FileTrackList.Count) == 1);
            var row = app.Ui.Run(() => track.FileTrackList[0]);
            Assert.Equal((app.Bob, TransactionType.FileDownloaded), (row.SenderId, row.Type));
        }
    }
}
