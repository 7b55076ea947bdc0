/*
 * Holds seven maps from Guid to string, one per item kind (thoughts, links, attachments, notes,
 * jumps, notifications, tags), plus a brain Guid. AnyId reports whether any of the maps has an
 * entry.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Services
{
    public class ExpressionOptions
    {
        public Dictionary<Guid, string> ThoughtIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> LinkIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> AttachmentIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> NoteIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> JumpIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> NotificationIds { set; get; } = new Dictionary<Guid, string>();

        public Dictionary<Guid, string> TagIds { set; get; } = new Dictionary<Guid, string>();
        /// <summary>
        /// Defaults to Guid.Empty, and AnyId never looks at it.
        /// </summary>
        public Guid BrainId { set; get; } = Guid.Empty;

        /// <summary>
        /// Checks the seven maps only. A map set to null makes this throw NullReferenceException.
        /// </summary>
        public bool AnyId => ThoughtIds.Count > 0 || NoteIds.Count > 0 || AttachmentIds.Count > 0 || LinkIds.Count > 0|| JumpIds.Count > 0|| NotificationIds.Count > 0|| TagIds.Count > 0;
    }
}
