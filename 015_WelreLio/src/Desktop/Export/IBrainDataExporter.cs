/*
 * Declares an export contract keyed by brain path and thought id, plus properties describing each
 * exporter's name, availability, attachment support and extension.
 */
using System;
using System.Threading;

using WelreLio.Core.Model.Data;
using WelreLio.Data;
using WelreLio.Desktop.DataExport;
using WelreLio.Tasks;

namespace WelreLio.Desktop.Export
{
    internal interface IBrainDataExporter
    {
        /// <summary>
        /// Takes a cancellation token and a progress reporter, so a caller can stop or follow an
        /// export.
        /// </summary>
        ExportResult Export(BrainPath brainPath, Guid thoughtId, string destination, bool includeAttachments, CancellationToken cancellationToken, ProgressReporter progress);

        string Name { get; }

        bool IsAvailable { get; }

        bool SupportsAttachments { get; }

        string FileExtension { get; }
    }
}
