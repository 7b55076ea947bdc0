namespace WelreLio.Sync.Transfers
{
    #region Imports From System Namespace
    using System;
    #endregion

    #region Imports From WelreLio.Data Namespace
    using WelreLio.Data;
    using WelreLio.Data.Transfers;
    #endregion

    /// <summary>
    /// Represents an event with information about a download progress changed in the transfer system of the client.
    /// </summary>
    public class TransferDownloadProgressChangeEvent : EventArgs
    {
        /// <summary>
        /// Gets the id of the transfer that has changed its progress.
        /// </summary>
        public Guid TransferId { get; }

        /// <summary>
        /// Gets the id of the device the transfer is taking place with.
        /// </summary>
        public Guid DeviceId { get; }

        /// <summary>
        /// Gets the end point of the transfer.
        /// </summary>
        public TransferEndPoint TransferEndPoint { get; }
        
        /// <summary>
        /// Gets the new progress value of the transfer.
        /// </summary>
        public int NewProgress { get; }

        /// <summary>
        /// Gets the new TransferDownloadState of the transfer.
        /// </summary>
        public TransferDownloadState TransferDownloadState { get; }

        /// <summary>
        /// Gets the new process value of the transfer.
        /// </summary>
        public int NewProcess { get; }

        /// <summary>
        /// Gets the current TransferDownloadProcessState of the transfer.
        /// </summary>
        public TransferDownloadProcessState TransferDownloadProcessState { get; }

        /// <summary>
        /// Constructs the <see cref="TransferDownloadProgressChangeEvent"/> with the specified parameters.
        /// </summary>
        /// <param name="_TransferId">The id of the transfer.</param>
        /// <param name="_DeviceId">The id of the device.</param>
        /// <param name="_TransferEndPoint">The end point of the transfer.</param>
        /// <param name="_NewProgress">The new progress of the transfer.</param>
        /// <param name="_TransferDownloadState">The new TransferDownloadState of the transfer.</param>
        /// <param name="_NewProcess">The new process of the transfer.</param>
        /// <param name="_TransferDownloadProcessState">The current TransferDownloadProcessState of the transfer.</param>
        public TransferDownloadProgressChangeEvent(Guid _TransferId, Guid _DeviceId, TransferEndPoint _TransferEndPoint, int _NewProgress, TransferDownloadState _TransferDownloadState, int _NewProcess, TransferDownloadProcessState _TransferDownloadProcessState)
        {
            // The properties are get-only, so this constructor is the one place they are set, and
            // a listener sees the same values for as long as it holds the event. Neither id is
            // checked, so Guid.Empty passes through as given.
            this.TransferId = _TransferId;
            this.DeviceId = _DeviceId;
            // The end point is stored as passed in, with no null check or copy made here.
            this.TransferEndPoint = _TransferEndPoint;
            // No range is enforced on the progress value; whatever the sender computed, including
            // negative or oversized numbers, reaches listeners unchanged.
            this.NewProgress = _NewProgress;
            this.TransferDownloadState = _TransferDownloadState;
            // Process and progress are kept as separate values with their own states, so a
            // listener has to read each pair together rather than infer one from the other.
            this.NewProcess = _NewProcess;
            this.TransferDownloadProcessState = _TransferDownloadProcessState;
        }
    }
}
