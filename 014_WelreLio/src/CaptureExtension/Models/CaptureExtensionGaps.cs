// Gap: CaptureExtensionUISettingsRecord copies the capture extension's UI settings from and back into this transfer
// object (the ten values it names), with the capture type and AI topic modality (None by default); no file declares them.
using System;

namespace WelreLio.CaptureExtension.Models
{
    public class CaptureExtensionUISettings
    {
        public bool ClipInformationControlEnabled { get; set; }
        public bool ActionListControlEnabled { get; set; }
        public bool ActionButtonControlEnabled { get; set; }
        public bool TeamsControlEnabled { get; set; }
        public bool OneNoteUsageEnabled { get; set; }
        public ApplicationCaptureType ApplicationCaptureType { get; set; }
        public string UseOneNoteForAITopicName { get; set; }
        public AITopicModality AITopicModality { get; set; }
        public Guid AITopicSetId { get; set; }
        public Guid AITopicSelectedItemSetId { get; set; }
    }

    public enum ApplicationCaptureType
    {
    }

    public enum AITopicModality
    {
        None,
    }
}
