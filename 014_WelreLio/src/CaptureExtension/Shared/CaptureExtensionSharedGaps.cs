// Gap: this CaptureExtensionUISettingsRecord (WelreLio.CaptureExtension.Shared) copies the capture extension's UI
// settings from and back into this transfer object (the ten values it names), with the page address and the active
// sub-brain (Default by default); no file declares them in this namespace.
using System;

namespace WelreLio.CaptureExtension.Shared
{
    public class CaptureExtensionUISettings
    {
        public bool IsDataEntryReady { get; set; }
        public bool RemoveSearchHighlightingOnPageLoad { get; set; }
        public bool AutoFillSearch { get; set; }
        public bool AutoFillContact { get; set; }
        public bool SendToDefaultCategory { get; set; }
        public PageAddress PageUrl { get; set; }
        public string PageTitle { get; set; }
        public SubBrain ActiveSubBrain { get; set; }
        public Guid SelectedCategoryId { get; set; }
        public Guid LastTextEntryId { get; set; }
    }

    public class PageAddress
    {
    }

    public enum SubBrain
    {
        Default,
    }
}
