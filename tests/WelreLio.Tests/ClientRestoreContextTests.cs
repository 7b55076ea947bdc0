using WelreLio.Client.ServerDataChangeRestorManager;
using Xunit;

namespace WelreLio.Tests
{
    // The restore context of a server data change restore (Client/ServerDataChangeRestorManager/RestoreContext.cs): a
    // change and its applier are current only while the action given with the change runs.
    public class ClientRestoreContextTests
    {
        [Fact]
        public void RunWithChange_MakesTheChangeCurrentOnlyDuringTheAction()
        {
            var manager = new RestoreManager(new BrainStore());
            var context = new RestoreContext(manager, new SyncSession(), new ChangeProcessor());
            var change = new ServerChange();
            ServerChange seen = null;
            ChangeApplier applier = null;

            context.RunWithChange(change, () => { seen = context.CurrentChange; applier = context.CurrentApplier; });

            Assert.Same(change, seen);
            Assert.NotNull(applier);
            Assert.Null(context.CurrentChange);
            Assert.Null(context.CurrentApplier);
        }
    }
}
