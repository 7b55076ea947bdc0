// Gap: the types of the brain client's base ___x__x_x____xxxx__x_xxx that take the base itself, so they wait with it
// (BrainClientGaps.cs holds the others): its navigation history and the registry it registers with. Their behaviour is
// that of the readable versions (Client/WelreLioClient.cs's NavigationHistory, Client/BrainDataManager.cs's
// RegisterBrainContext/UnregisterBrainContext), the import item's TryPrepare and the brain's view, which take the client.
using System;
using System.Collections.Generic;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // Members of the base that the client and the base's .4.cs use and no partial declares.
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        // The note attachment shown last (_currentNoteAttachment of the readable client).
        protected WelreLio.Core.Model.Attachment __x__x_____x__x_xx_x_xx;

        // DisplayName: the open brain's name, as the client logs and shows it.
        protected string _xx__x_x__xxxxxxx_xxx_x_ => _x___xx__xx__x_xx__xx?._xxx_____x__xx_x_xxxxx_x;

        // CheckPath: whether the file (or every file in the folder) at the path can be opened for reading and/or writing
        // while no other program holds it (the client reads a file it copies, writes one it deletes, and both for one it
        // moves or renames); a path that is not there holds nothing.
        protected WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__xxxx__xxx__x_x__x_x __xx__xx_x_x__xxxxx____x(
            string path, bool read, bool write)
        {
            var files = System.IO.Directory.Exists(path)
                ? System.IO.Directory.EnumerateFiles(path, "*", System.IO.SearchOption.AllDirectories)
                : System.IO.File.Exists(path) ? new[] { path } : Array.Empty<string>();
            var access = read && write ? System.IO.FileAccess.ReadWrite
                : write ? System.IO.FileAccess.Write : System.IO.FileAccess.Read;
            var share = write ? System.IO.FileShare.None : System.IO.FileShare.ReadWrite;
            foreach (var file in files)
            {
                try
                {
                    using (new System.IO.FileStream(file, System.IO.FileMode.Open, access, share))
                    {
                    }
                }
                catch (System.IO.IOException)
                {
                    return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__xxxx__xxx__x_x__x_x.Locked;
                }
                catch (UnauthorizedAccessException)
                {
                    return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__xxxx__xxx__x_x__x_x.Locked;
                }
            }

            return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__xxxx__xxx__x_x__x_x.Unlocked;
        }
    }

    // NavigationHistory of the readable client: the thoughts the client went to, in order.
    public class _x_xx___xx___xxxx_xx_xxx
    {
        private readonly ___x__x_x____xxxx__x_xxx owner;
        private readonly List<Guid> thoughtIds = new List<Guid>();

        public _x_xx___xx___xxxx_xx_xxx(___x__x_x____xxxx__x_xxx owner)
        {
            this.owner = owner;
        }

        // Add: a thought gone to; going to the same thought again adds nothing.
        public void _x_xxxxx____x_xxx_x___x_(Guid thoughtId)
        {
            if (thoughtIds.Count > 0 && thoughtIds[thoughtIds.Count - 1] == thoughtId)
            {
                return;
            }

            thoughtIds.Add(thoughtId);
        }
    }

    // The registry of open brain contexts (RegisterBrainContext/UnregisterBrainContext of the readable BrainDataManager,
    // which keys them by their context id, here the base's InstanceId).
    public class ____xx_____x_x___xxx
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, ___x__x_x____xxxx__x_xxx> contexts =
            new System.Collections.Concurrent.ConcurrentDictionary<Guid, ___x__x_x____xxxx__x_xxx>();

        // RegisterBrainContext
        public void _x_x__x__x___x_xx_xx_x_(___x__x_x____xxxx__x_xxx context)
        {
            contexts.TryAdd(context.InstanceId, context);
        }

        // UnregisterBrainContext; the readable one also makes a sync point for the last context of a brain when asked
        // (the second argument), which this family's contexts do not offer.
        public void _xxx__x_xx_xx_x___xxx_x_(___x__x_x____xxxx__x_xxx context, bool shouldCreateSyncPoint)
        {
            if (context == null)
            {
                return;
            }

            contexts.TryRemove(context.InstanceId, out _);
        }
    }

    public static class ImportItemPreparation
    {
        // TryPrepare of the readable client: an item is ready to be taken in for the given client while its file or folder
        // is still there (an address always is); its target is a thought that is there already, so nothing is made for it.
        public static bool _x__x__x_xxx_x_xxxxx_xx_(this __x__x_xx__x___x_x__xx__.ImportItem item, ___x__x_x____xxxx__x_xxx client,
            ____x_x_xx__x_________x_ context)
        {
            switch (item.___xxxx____xxx_x_xx)
            {
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x____x_____xx__x__xxx.File:
                    return System.IO.File.Exists(item._xx_xxxx_____xx_x_xxxx__);
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x____x_____xx__x__xxx.Folder:
                    return System.IO.Directory.Exists(item._xx_xxxx_____xx_x_xxxx__);
                default:
                    return true;
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x
{
    using System;
    using System.Collections.Generic;

    // IBrainView of the readable client (its View, which the readable base takes in the place where this base takes
    // this interface): the brain's view, which the platform implements; only the members the client and its base call.
    public interface _x__xx___x_x_xxx_x____x
    {
        // OnBrainOpened
        void __xx__x_x___xxx__xxx_xxx(___x__x_x____xxxx__x_xxx client, bool isNewBrain);

        // RefreshAttachments
        void _x___x______x_x____x___(bool force);

        // RefreshNote
        void _x_x____x__xxxxxxx_xxxx_(bool force);

        // CloseNote: the note file the view showed.
        void __x___x__x____xxxx__xx_x(string notePath);

        // The thoughts selected in the view, in the order they were selected.
        IReadOnlyList<Guid> _xxxxx_x_x____xxx___ { get; }

        // Graph
        IBrainGraphView _xxxxx____x_xx__xx__x_x { get; }

        // The page the view shows for the brain's home and help pages.
        IBrainPageView ___xx__x___xxx_x__x__x_ { get; }
    }

    // The view's graph of thoughts.
    public interface IBrainGraphView
    {
        // Reload: the given thoughts drawn again (all of them with force).
        void _x_____x_xx__xxx___x_x_x(bool force, HashSet<Guid> thoughtIds);
    }

    // The view's page of a brain's home or help attachment.
    public interface IBrainPageView
    {
        // Shows the file at the path.
        void _x_x_xx_x__xx__x__xx_xx_(string path);
    }
}
