namespace WelreLio.Core
{
    // Gap: the text lookup the PDF attachment commands call (015 Commands/Pdf/PdfShowInFolderCommand.cs:
    // WelreLio.Core.Locale.Text(key, index, useFallback)); declared nowhere: the core's ResourceText.Get.
    public static class Locale
    {
        public static string Text(string key, int index, bool useFallback) => ResourceText.Get(key, index, useFallback);
    }
}
