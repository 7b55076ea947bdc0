/*
 * Carries a thought's id, type id, name and attachment type together as a plain settable record.
 */
using System;
using WelreLio.Utilities;
using WelreLio.Core.Model;

namespace WelreLio.Core.Databases
{
    public class AttachmentFolder
    {
        public Guid ThoughtId { get; set; }

        public Guid ThoughtTypeId { get; set; }

        public string ThoughtName { get; set; }

        public AttachmentType AttachmentType { get; set; }
    }
}
