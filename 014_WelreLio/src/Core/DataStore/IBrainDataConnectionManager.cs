/*
 * Hands out and closes data connections and file-access coordinators, each keyed by a brain file
 * description.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Brains;

namespace WelreLio.Core.DataStore
{
    public interface IBrainDataConnectionManager
    {
        BrainDataConnection GetConnection(IBrainFileDescription fileDescription);

        SyncFileAccessCoordinator GetFileAccessCoordinator(IBrainFileDescription fileDescription);

        void CloseConnection(IBrainFileDescription fileDescription);

        bool HasOpenConnections { get; }

        /// <summary>
        /// Closes connections idle since before olderThan, except those for the descriptions in
        /// excluded.
        /// </summary>
        void CloseIdleConnections(DateTime olderThan, List<IBrainFileDescription> excluded);
    }
}
