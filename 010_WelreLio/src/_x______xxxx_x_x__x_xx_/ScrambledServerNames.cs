// Gaps: the server and open-brain names of this namespace that 015's DistribHelpers.cs (LaunchUrl, GetHostName)
// and App.ServerManager use and that stand nowhere in the tree; written from those callers (their readable
// twin Desktop/DesktopUtil.cs: Brain.BrainLinkPrefix, Brain.OpenArgumentPrefix, brain.Settings.Sync.ServerId,
// Servers.ServerIds.None, server.Url), with only the members they call.
using System;

namespace WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___
{
    /// <summary>A sync server the client knows: its id and its address.</summary>
    public class ___xx__xxx____xxx__xx__
    {
        public Guid Id { get; set; }

        /// <summary>The server's address.</summary>
        public string _xxxx_xx__xxx_x_____x_xx { get; set; }
    }

    /// <summary>The server ids with a meaning of their own.</summary>
    public static class _xxxx_xx_x_xx_x__xxx_xxx
    {
        /// <summary>No server: the brain is not synced.</summary>
        public static readonly Guid _x_x_x____xx_xxx__xx_xx_ = Guid.Empty;
    }
}

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    // The open brain as DistribHelpers reads it. The class's own partial files (_x___xx_x__xx__x_xx_xx.cs, .2.cs and
    // _x__x__x___x_x_______._x__x_____x_x_xxx____xx.cs, which declares these three members too) can't build yet;
    // when the last one does, this part goes.
    public partial class _x___xx_x__xx__x_xx_xx
    {
        public static readonly string OpenFileScheme = "openfile://"; // OPENFILE_SCHEME of the readable twin, 010 Client/BrainContext.cs

        public static readonly string BrainCommandScheme = "braincmd://"; // BRAIN_CMD_SCHEME, ibid.

        /// <summary>The brain's settings.</summary>
        public ___x_x____xxx___x__xxxxx _xxxxx__x__x_x___xxx_x { get; set; } = new ___x_x____xxx___x__xxxxx();
    }

    /// <summary>An open brain's settings (GetHostName reads its sync server).</summary>
    public class ___x_x____xxx___x__xxxxx
    {
        public BrainSyncSettings _x_x____x__x__xx_x__xxx_ { get; } = new BrainSyncSettings();
    }

    /// <summary>How a brain syncs: the server it syncs with.</summary>
    public class BrainSyncSettings
    {
        public Guid __xxxx___xx_x_xx__x_x__x { get; set; }
    }
}
