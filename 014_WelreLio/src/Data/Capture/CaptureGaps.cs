// Gap: this CaptureExtensionUISettingsRecord (WelreLio.Data.Capture) copies the capture extension's UI settings from and
// back into this transfer object (the ten values it names), with the capture screen and the video layout
// (Picture_in_Picture by default); no file declares them in this namespace.
using System;

namespace WelreLio.Data.Capture
{
    public class CaptureExtensionUISettings
    {
        public bool CaptureAudioVolumeButtons { get; set; }
        public bool CaptureKeystroke { get; set; }
        public bool CaptureMouseClick { get; set; }
        public bool CaptureMouseMove { get; set; }
        public bool KeystrokeCaptureEnabled { get; set; }
        public CaptureScreens PrimaryCaptureScreen { get; set; }
        public string WebsiteUrl { get; set; }
        public MediaLayouts VideoLayout { get; set; }
        public Guid LastSelectedExportFormatRecordId { get; set; }
        public Guid LastSelectedImportedFileId { get; set; }
    }

    public enum CaptureScreens
    {
    }

    public enum MediaLayouts
    {
        Picture_in_Picture,
    }
}
