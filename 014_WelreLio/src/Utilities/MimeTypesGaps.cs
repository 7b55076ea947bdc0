namespace WelreLio.Utilities
{
    // Gap: 015 Common/EmbeddedResources.cs asks MimeTypes.FromFileName for what GetMimeType answers.
    public partial class MimeTypes
    {
        public static string FromFileName(string fileName) => GetMimeType(fileName);
    }
}
