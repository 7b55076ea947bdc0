/*
 * Models a sync endpoint as an id plus send and receive flags that start enabled and can only be
 * turned off. SyncPoint adds a Server or Client kind, which is set through its factories because
 * its constructor is private. It also makes the protected disable methods public so calls can be
 * chained.
 */
using System;
using WelreLio.CommonCore.Model;

namespace WelreLio.CommonCore.Sync {
    public sealed class SyncPoint : SyncPointBase {
        public SyncPointKind Kind { get; }
        public static SyncPoint ForServer(Guid id) {
            return new SyncPoint(id, SyncPointKind.Server);
        }
        public static SyncPoint ForClient(Guid id) { return new SyncPoint(id, SyncPointKind.Client); }
        SyncPoint(Guid id, SyncPointKind kind) : base(id) {
            Kind = kind;
        }
        /// <summary>
        /// Hides the protected base method with a public one that returns SyncPoint, so calls can
        /// chain, as in ForClient(id).DisableSend().
        /// </summary>
        public SyncPoint DisableReceive() { base.DisableReceive(); return this; }
        public SyncPoint DisableSend() { base.DisableSend(); return this; }
    }
    public class SyncPointBase {
        public Guid Id { get; private set; }
        public bool IsSendEnabled { get; private set; }
        public bool IsReceiveEnabled { get; private set; }
        public SyncPointBase(Guid id) {
            Id = id;
            IsSendEnabled = true;
            IsReceiveEnabled = true;
        }
        protected SyncPointBase DisableReceive() { IsReceiveEnabled = false; return this; }
        protected SyncPointBase DisableSend() { IsSendEnabled = false; return this; }
    }
}
