/*
 * Supplies the two attachment destinations used by imports. One targets a thought whose id is
 * already known, so preparing it does nothing. The other targets a file-list row, and on its first
 * Prepare call it creates a thought from the file and records that thought's id.
 */
using System;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;

namespace WelreLio.Client.Attachments
{
    #region Used for thought nest paste/drag

    /// <summary>
    /// IAttachmentDestination for a created Thought object
    /// </summary>
    public sealed class ThoughtAttachmentDestination : IAttachmentDestination
    {
        #region Properties

        public Guid ThoughtId { get; private set; }

        public AttachmentTarget.Location Location { get; private set; }

        /// <summary>
        /// This type reports itself as not a file-list entry.
        /// </summary>
        public bool IsFileListEntry => false;

        /// <summary>
        /// Reading TargetThoughtId here throws NotSupportedException. Only
        /// FileRowAttachmentDestination supplies a target id.
        /// </summary>
        public Guid TargetThoughtId => throw new NotSupportedException();

        #endregion // Properties

        #region Constructor

        public ThoughtAttachmentDestination(Guid thoughtId, AttachmentTarget.Location location)
        {
            ThoughtId = thoughtId;
            Location = location;
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Always succeeds, because the thought already exists and nothing needs to be created.
        /// </summary>
        public bool Prepare(IBrainDocument document, string filePath, bool isDrop)
        {
            return true;
        }

        #endregion // Methods
    }

    #endregion // Used for thought nest paste/drag

    #region Used for file drag

    /// <summary>
    /// IAttachmentDestination for a row in a file listbox
    /// </summary>
    public sealed class FileRowAttachmentDestination : IAttachmentDestination
    {
        #region Fields

        private readonly Guid _targetThoughtId;
        /// <summary>
        /// Makes AddFilesAsThoughts run at most once per instance.
        /// </summary>
        private bool _prepared;

        #endregion // Fields

        #region Properties

        public Guid ThoughtId { get; private set; }

        /// <summary>
        /// The location is fixed to FileList, whatever the target.
        /// </summary>
        public AttachmentTarget.Location Location => AttachmentTarget.Location.FileList;

        public bool IsFileListEntry => true;

        public Guid TargetThoughtId => _targetThoughtId;

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Guid.Empty as the target means the created thought is standalone rather than a child.
        /// </summary>
        public FileRowAttachmentDestination(Guid targetThoughtId) => _targetThoughtId = targetThoughtId;

        #endregion // Constructor

        #region Methods

        public bool Prepare(IBrainDocument document, string filePath, bool isDrop)
        {
            if (_prepared) return true;
            // The flag is set before the call, so every later call returns true whatever the first
            // attempt returned.
            _prepared = true;

            // The file is always added in Copy mode. The creation mode is Child when there is a
            // target thought and Standalone when there is none.
            var results = document.AddFilesAsThoughts(_targetThoughtId,
                _targetThoughtId != Guid.Empty ? ThoughtCreationMode.Child : ThoughtCreationMode.Standalone,
                filePath, FileCopyMode.Copy,
                null, false, false, isDrop);

            if (results.Succeeded())
            {
                // Only the first created thought's id is kept. ThoughtId stays Guid.Empty until a
                // call succeeds.
                ThoughtId = ((Thought)results.Thoughts.First()).Id;
                return true;
            }

            return false;
        }

        #endregion // Methods
    }

    #endregion // Used for file drag
}
