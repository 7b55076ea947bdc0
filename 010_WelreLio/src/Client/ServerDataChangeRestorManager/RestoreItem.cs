/*
 * Plain data row for one restore entry: a name, details, a status, and the local and server
 * content sources shown for it.
 */
using WelreLio.Core.Sync;

namespace WelreLio.Client.ServerDataChangeRestorManager
{
    public sealed class RestoreItem
    {
        public string Name { get; set; }
        public string Details { get; set; }

        public GenericStatus Status { get; set; }
        public WelreLio.Client.ViewModels.ContentSource LocalOption { get; set; }
        public WelreLio.Client.ViewModels.ContentSource ServerOption { get; set; }
    }
}
