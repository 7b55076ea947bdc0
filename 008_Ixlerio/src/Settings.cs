using System;
using System.Linq;

namespace Ixlerio
{
    public static class Settings
    {
        public static String ContentImagesPath = Decode("i|{f'\u000B\u0004TV.3={(\u000B\u000F\u0013\n\u001EïãºøÍÄ\u009FðÑª«¿¿§\u0087\u0081\u0082§l|`5", "û\u0001\u008Ft" );
        public static int MaxContentImageWidth = 600; //maximum width for content images

        public static bool UseRelativeImagePaths = true; //relative or absolute path for content images (SQLite/Postgres/MySQL)
        public static bool ThumbnailBorder = true; //if true, the thumbnails will include a border, if false, there won't be, it's just prettier
        public static bool DownloadButtonInheritsTextColor = true;  //if true, the download button will inherit the text color from the content, if false it will be the default color
        public static bool UseCustomTextColor = false;  //ignored when text color is bound to the theme
        public static bool ShowDescriptionOnContentPage = true; //if false, will remove product description from the content page, but it will remain on its card on the home page.
        public static bool ShowPriceOnContentPage = true; //if false, will remove product price from the content page, but it will remain on its card on the home page.
        public static bool ShowPriceOnHomePage = false;  //if false, will remove product price from the home page, but it will remain on its card on the product page.
        public static bool HomePageOption = false;
        public static bool ShowPrices = true; //if false, will remove all product prices everywhere
        public static bool SearchImageText = false; //can be disabled if the images of the content contain text searched by the engine, there will be less content
        public static bool SearchOptionA = false;
        public static bool SearchOptionB = false;
        public static bool OnlinePayments = true; //only works if payments are enabled and if SSL is activated
        public static bool HideBuyButtonOnHomePage = true; //if true, hides a "Buy" on the product card of the home page
        public static bool UseExternalSearch = false; //E.g. to search with Bing
        public static bool RestrictSearchToSite = false; //restricts the search to only this site, not just prioritizes it
        public static bool AdminInfoVisible = true; //only visible by the admin
        public static bool AdminDetailsVisible = false; //only visible by the admin

        public static Ixlerio.__x____x____xxxx___xxx_x DefaultAlignment = Ixlerio.__x____x____xxxx___xxx_x.Left;
        public static Ixlerio.__x____x____xxxx___xxx_x CoverAlignment = Ixlerio.__x____x____xxxx___xxx_x.Center;

        //credits given for each action
        public static string ActionCredits = Decode("ëÄÑÐÛ¶","");
        public static string ActionCreditsInternational = Decode("L~vkU", "");

        public static string PlaceholderData = Decode("dRS5", "#½xÖ4¡\u009Bi-è");

        //default image encoding format: one of : JPEG, PNG, WEBP
        public static SkiaSharp.SKEncodedImageFormat DefaultImageFormat = SkiaSharp.SKEncodedImageFormat.Webp;

        public static string ServiceUrl = Decode("ðë÷ì", "ïf,\u0005ð\u00852ÇY\u0007ûk£");

        public static int Quality = 100;
        public static bool OptionFlag = false;
        public static string DefaultValue = Decode("Ãüäø³ÁÉÇß¢¼ª²", "");

        public static Ixlerio.__xxx_x______xxxxx_x____ DefaultMode = Ixlerio.__xxx_x______xxxxx_x____.___xxx_xxx_xx_x__x___xxx;

        public static bool FeatureOne = false;
        public static bool FeatureTwo = false;

        public static bool ShowAnchorLinks = true;  //anchor links (#)
        public static bool ThemedLinkColors = false; //text link colors match the theme rotation (can't use theme colors directly)
        public static bool SmartPrintMargins = false; //uses a smart algorithm for preferring horizontal margins and vertical collapse for printing

        //default document size
        public static Ixlerio._x___x__x___xxx_____xxx DefaultDocumentSize = Ixlerio._x___x__x___xxx_____xxx._xx____x_xxx_x__xx____;
        public static int DocumentDownscaleLimit = 300;   //allow downscaling of documents that are too big - will not affect viewport sizes
        public static int PageWidth = 612;   //U.S. Letter size
        public static int PageHeight = 792;
        public static bool HiResPrinting = true;   //hi-res printing: may break some content, disable if so

        public static bool BottomLineOnly = true;  //applies bottom line only
        public static int MarginTop = 60;
        public static int MarginRight = 60;
        public static int MarginBottom = 60;
        public static int MarginLeft = 60;

        public static float HeadlineSpacing = 1.6f;  //headline spacing factor
        public static readonly float BodyTextSpacing = 1.2f;  //body text spacing factor (must match CSS)
        public static bool ShowCoverPage = true; //show/hide cover page

        //Must match .article .article-cover text-align in /css/content.css
        public static bool CenterCoverVertically = true;   //center on vertical dimension 
        public static bool CenterCoverHorizontally = true;   //Center on horizontal dimension, if headline is the only element shown

        public static bool ShowPrintCoverPage = true;
        public static bool CoverOption = false;

        public static bool FullWidthCoverRows = true; //cover page rows can only be width x (can't have, eg, two pictures splitting width)
        public static bool GroupQrCodes = false;  //false, as each Qr is now too individual for grouping

        public static bool SaltHeaderBySession = false;    //Page header does not require salting by session - only link and copyright info
        public static bool PrintPagesAsArticles = true; //All print pages are now equivalent to article pages, so this can be true

        public static bool PrinterOption = true;
        public static int PrinterOptionCount = 4;

        public static int PrintDpi = 300;
        public static bool PrintLoopOption = true;

        public static bool PrintPreviewOption = false;
        public static bool AsyncPrintLoading = true; //print files are loaded asynchronously
        public static bool AsyncPrintFileLoading = true;

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
