using System;

namespace WelreLio.Client
{
    /// <summary>
    /// A brain access entry in the form the core's access checks take it (BrainTransactionProvider,
    /// FileDownloader, UserImportExport): which accessor (user or group) has which access to which
    /// brain. ClientBrainAccessEntry, the meta database row, converts to it.
    /// </summary>
    public class CoreBrainAccessEntry
    {
        public Guid BrainId { get; set; }

        public Guid AccessorId { get; set; }

        public WelreLio.Core.Model.AccessType AccessType { get; set; }
    }
}
