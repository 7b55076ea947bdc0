using System;

namespace WelreLio.Client
{
    /// <summary>
    /// Names welrelio, user and thought to open once syncing has finished.
    /// </summary>
    public class OpenBrainAfterSyncEventArgs : EventArgs
    {
        public Guid BrainId { get; }
        public Guid UserId { get; }
        public Guid ThoughtId { get; }

        public OpenBrainAfterSyncEventArgs( Guid brainId, Guid userId, Guid thoughtId )
        {
            this.BrainId = brainId;
            this.UserId = userId;
            this.ThoughtId = thoughtId;
        }
    }
}
