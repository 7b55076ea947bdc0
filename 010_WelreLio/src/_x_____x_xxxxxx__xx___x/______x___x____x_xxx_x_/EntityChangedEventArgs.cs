/*
 * Carries the data of one entity change as an EventArgs payload; every value is set once in the
 * constructor and exposed through get-only properties, so handlers can read it but not alter it.
 */
using System;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_
{
    public class EntityChangedEventArgs : EventArgs
    {
        public Guid EntityId { get; }
        public Guid BrainId { get; }
        public WelreLio.Client.ClientSyncJobStatus Entity { get; }
        public int Revision { get; }
        public WelreLio.Client.NotificationProgressIndicator Change { get; }
        public int Position { get; }
        public WelreLio.Client.SyncJobType Kind { get; }

        /// <summary>
        /// Copies each argument straight into its property with no checks, so null entity or change
        /// values are passed through as given.
        /// </summary>
        public EntityChangedEventArgs(Guid entityId, Guid brainId, WelreLio.Client.ClientSyncJobStatus entity, int revision, WelreLio.Client.NotificationProgressIndicator change, int position, WelreLio.Client.SyncJobType kind)
        {
            EntityId = entityId;
            BrainId = brainId;
            Entity = entity;
            Revision = revision;
            Change = change;
            Position = position;
            Kind = kind;
        }
    }
}
