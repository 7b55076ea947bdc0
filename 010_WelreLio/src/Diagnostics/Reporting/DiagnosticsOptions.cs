/*
 * Declares two option enums nested in the partial DiagnosticsOptions class.
 */
namespace WelreLio.Diagnostics.Reporting {
    public partial class DiagnosticsOptions {
        /// <summary>
        /// None is zero, so an unset field defaults to it.
        /// </summary>
        public enum ReportLevel { None, Basic, Full }
        /// <summary>
        /// Disabled is zero, so an unset field defaults to it.
        /// </summary>
        public enum UploadMode { Disabled, Manual, Automatic }
    }
}
