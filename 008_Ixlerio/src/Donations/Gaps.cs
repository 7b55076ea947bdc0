namespace Ixlerio.Donations;

// Declared nowhere; DonationUrls reads the URL's tail from it. Its value is a hidden constant and stays unset.
public static class DonationSettings
{
    public static readonly string UrlTail;
}
