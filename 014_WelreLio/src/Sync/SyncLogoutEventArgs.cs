using System;

namespace WelreLio.Sync
{
    /// <summary>
    /// Argumenti za event SYNC logout-a
    /// </summary>
    public class SyncLogoutEventArgs : EventArgs
    {
        /// <summary>
        /// Poruka koja je u pozadinskom toku (ne na UI)
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Ctor SYNC logout event-a
        /// </summary>
        /// <param name="message">Poruka koja se prenosi uz event</param>
        public SyncLogoutEventArgs(string message)
        {
            Message = message;
        }

    }
}
