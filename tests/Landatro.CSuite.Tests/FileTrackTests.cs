using System.Linq;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// File tracking: a track event sent by the receiver of a tracked message reaches its
    /// sender's store and file-track screen, against the back end stand-in.
    /// </summary>
    [Collection("Backend")]
    public class FileTrackTests
    {
        readonly Backend app;

        public FileTrackTests(Backend app) => this.app = app;

        [Fact]
        public void TheReceiverOpeningAndClosingATrackedFileShowsOnTheSendersTrackScreen()
        {
            var sent = app.Send(app.Alice, app.Bob, "report.pdf", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
            app.Switch(app.Bob);
            // As the full view does on opening and closing it (Droid Util.GetFileTrackInfo: online, track id, type).
            var fullView = app.Ui.Run(() => new FileFullViewModel());
            app.Ui.Run(() => fullView.SendFileTrackInfoCommand.Execute(new[] { bool.TrueString, sent.TrackId, "Open" }));
            Eventually(() => RealmDatabase.GetFileTrackItems(sent.TrackId, app.Alice).Any());
            app.Ui.Run(() => fullView.SendFileTrackInfoCommand.Execute(new[] { bool.TrueString, sent.TrackId, "Close" }));

            Eventually(() => RealmDatabase.GetFileTrackItems(sent.TrackId, app.Alice).Count() == 2);
            app.Switch(app.Alice);
            var track = app.Ui.Run(() => new FileTrackViewModel { FileTrackId = sent.TrackId });
            Eventually(() => app.Ui.Run(() => track.FileTrackList.Count) == 2);
            var rows = app.Ui.Run(() => track.FileTrackList.Select(row => (row.ReceiverName, row.Type)).OrderBy(row => row.Type).ToList());
            Assert.Equal(new[] { ("Bob Baker", TransactionType.Open), ("Bob Baker", TransactionType.Close) }, rows);
        }
    }
}
