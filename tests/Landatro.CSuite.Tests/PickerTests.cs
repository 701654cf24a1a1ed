using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The contact picker (FriendsActivity and its view model) as the jobs that open it use it.
    /// </summary>
    [Collection("Backend")]
    public class PickerTests
    {
        readonly Backend app;

        public PickerTests(Backend app) => this.app = app;

        [Fact]
        public void AContactPickedInOnePickerIsNotPickedInTheNext()
        {
            app.Switch(app.Alice);
            Friend Bob(SelectionMode mode)
            {
                var picker = app.Ui.Run(() => { var vm = new FriendsViewModel(ActorRefs.Nobody) { SelectionMode = mode }; vm.OnAppearing(); return vm; });
                Eventually(() => app.Ui.Run(() => picker.FriendsList.Any(f => f.UserId == app.Bob)));
                return app.Ui.Run(() => picker.FriendsList.First(f => f.UserId == app.Bob));
            }
            // Picked in the group's picker, as its tap does.
            Bob(SelectionMode.Group).IsSelected = true;

            Assert.False(Bob(SelectionMode.Broadcast).IsSelected);
        }
    }
}
