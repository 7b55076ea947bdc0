// Gap: what Edit.CopyPathToItemFolder (CopyPathToItemFolderCommand.cs) calls and nobody declares:
// - BrainStore, the brain whose thought folder it copies: the command hands it AppCommand.ActiveBrain, the core's runtime
//   brain WelreLio.Core.Brain (014 Core/Brains/BrainGaps.cs), which implements it; the other commands of this namespace
//   naming it (Attachment.LinkToUrl.cs, AttachmentLinkCommand.cs ..., none built) cast AppCommand.ActiveBrain to it too.
//   Declared in this namespace only: the files importing WelreLio.Core.Storage mean that folder's BrainStore class;
// - Brain.GetItemFolderPath: a thought's folder as the client lays its brains out (Client/ClientBrainFilePathResolverFactory.cs:
//   a folder per thought in the brain's folder, that under the user's account key and the brain's key from the meta
//   database), found the way the inbox folder is (MainWindowGaps.cs, UserBrainsClient); the access the context carries
//   does not enter the folder;
// - AppCommand.IsLocalBrain: a brain is chosen and it is kept on this machine (not on the server only, IListedBrain.Location);
//   AppCommand.HasThoughtSelection: IsThoughtSelected under the name this command reads; AppCommand.ResourceName: the text
//   key of the command's title and tooltip formats, its Key (the name it is marked with);
// - DesktopApp.SupportsLocalFiles: the front end reaches the brains' local folders; both desktop front ends keep their
//   brains in local folders, so it holds (value chosen here);
// - a thought's Visibility and ThoughtInfo.Scope: a thought's access as its ACType holds it, 0 public and 1 private, as the
//   brain client's access control type numbers them (010 ___xxxx____x___x___xx_x_/BrainClientGaps.cs).
namespace WelreLio.Core
{
    public partial class Brain : WelreLio.Desktop.Commands.BrainStore
    {
        /// <summary>The folder of the brain's item (thought) with the given id.</summary>
        public string GetItemFolderPath(System.Guid itemId)
        {
            var context = new WelreLio.Core.Model.AccessContext(UserId,
                WelreLio.App.Services.Resolve<WelreLio.Client.ClientLogic>().GetAccountKey(UserId), Id, string.Empty,
                WelreLio.Core.Model.AccessType.None);
            return WelreLio.App.Services.Resolve<WelreLio.Core.FileSystem.IBrainFilePathResolverFactory>().CreateWithAccessContext(context)
                .GetSourceFolderPath(itemId);
        }
    }
}

namespace WelreLio.Desktop.Commands
{
    public interface BrainStore
    {
        string GetItemFolderPath(System.Guid itemId);
    }

    public abstract partial class AppCommand
    {
        protected static bool IsLocalBrain => ActiveBrain != null
            && ((WelreLio.Commands.IListedBrain)ActiveBrain).Location != WelreLio.Commands.BrainLocation.ServerOnly;

        protected static bool HasThoughtSelection => IsThoughtSelected;

        protected string ResourceName => Key;
    }
}

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        public static bool SupportsLocalFiles => true;
    }
}

namespace WelreLio.Common.Entities
{
    public static class ThoughtInfo
    {
        public enum Scope
        {
            Public = 0,
            Private = 1
        }
    }
}

namespace WelreLio.Core.Model
{
    public partial class Thought
    {
        public WelreLio.Common.Entities.ThoughtInfo.Scope Visibility => (WelreLio.Common.Entities.ThoughtInfo.Scope)ACType;
    }
}
