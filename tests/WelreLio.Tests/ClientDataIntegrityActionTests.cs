using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Client.DataIntegrity;
using Xunit;

namespace WelreLio.Tests
{
    // A repair offered with a data-integrity issue runs at most once; a second click only raises an alert through the
    // client's notification manager.
    public class ClientDataIntegrityActionTests
    {
        sealed class Notifier : IUserNotifier
        {
            public readonly List<string> Shown = new List<string>();
            public void ShowMessage(string title, string message) => Shown.Add(title);
            public void ShowWarning(string title, string message) => Shown.Add(title);
        }

        sealed class CountingAction : DataIntegrityTaskAction
        {
            public int Runs;
            public CountingAction(NotificationManager manager) : base(manager) { }
            public override string Title => "Repair";
            protected override void PerformActionInternal() => Runs++;
        }

        [Fact]
        public void ActionPerformedTwice_RunsOnceAndThenAlerts()
        {
            var notifier = new Notifier();
            var action = new CountingAction(new NotificationManager(notifier));

            action.PerformAction();
            Assert.Equal(1, action.Runs);
            Assert.Empty(notifier.Shown);

            action.PerformAction();
            Assert.Equal(1, action.Runs);
            Assert.Single(notifier.Shown);
        }
    }
}
