/*
 * Builds, on the first Initialize call, a vertical layout that holds a page control followed by a
 * column of links. The page control's text is read from an embedded assembly resource, and each
 * link's click handler forwards to one of the public Open or Run methods. A static flag picks both
 * the resource and the set of links, and hideActionLink can drop one link from the first set.
 * Content stays null until Initialize runs, and Destroy disposes the page control only after that.
 * Every literal string goes through DecryptString, which XORs each character with a value derived
 * from a key.
 */
#nullable disable
using System.IO;
using System.Reflection;
using WelreLio;
using WelreLio.__x_xxxx__x_________x___x___;
using WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx_x_xxx__x_xx_x_xx__;
using WelreLio._xx__xxxx_x___x_x_____;
using WelreLio._xxxx__xxxxx_x_________x.__x______xxxxx_xxxx___;
using WelreLio._xxxxx___x_xxx_____x_x;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// 出错页面的用户控件
    /// </summary>
    public class ErrorPageView
    {
        #region 属性

        /// <summary>
        /// 跟界面相关的控件
        /// </summary>
        public Widget Content { get; private set; }

        #endregion

        #region 字段

        /// <summary>
        /// 是否用户控件的初始化
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// 页面控件
        /// </summary>
        private _x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx pageView;
        #endregion

        #region 方法

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            // pageView is created only inside Initialize, so this guard keeps Destroy from
            // dereferencing null on a view that was never built. Destroy resets neither
            // isInitialized nor Content, so a later Initialize call does nothing.
            if (isInitialized)
            {
                pageView.Dispose();
            }
        }

        #endregion

        #region 構造函數

        /// <summary>
        /// 构造
        /// </summary>
        public ErrorPageView()
        {
            // A new view starts unbuilt, and the first Initialize call flips this flag.
            isInitialized = false;
        }

        /// <summary>
        /// 用户控件的初始化
        /// </summary>
        internal void Initialize(bool hideActionLink)
        {
            // Repeated calls are no-ops, so the hideActionLink value passed on the first call is
            // the one that counts.
            if (!isInitialized)
            {
                isInitialized = true;

                var root = new VBox
                {
                    BackgroundColor = ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__
                };

                // Content is set before any resource loading, so it already points at root even if
                // a later step throws.
                Content = root;

                // The page control gets the root's background and 60-unit left, right and top
                // margins. The link box below uses the same side margins, so the two line up.
                pageView = new ___x____xx___xx_xxx__xx(Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.Html, false, true, false)
                {
                    BackgroundColor = ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__,
                    MarginLeft = 60,
                    MarginRight = 60,
                    MarginTop = 60,
                };

                pageView.______xxx___x_xx__xxx__._x___x_x_x__xxxxx__xx__x._xx__xx_x____x_x_xxxxx(0, 0, 5, 5);

                root.PackStart(pageView);

                // Each of these flags gates one link block below. All start false, so only the
                // branch taken turns links on.
                string resourceName;
                var showPrimaryLink = false;
                var showActionLink = false;
                var showSecondaryLink = false;
                var showAlternateLink = false;
                // This static flag selects the whole layout. When it is true, the primary and
                // secondary links appear, plus the action link unless hideActionLink is set. When
                // it is false, only the alternate link appears. Example: flag true and
                // hideActionLink true give two title/link pairs.
                if (_xxxxxxxx_xx__x___xx_x__.__x_xx___xx___xx___x_x)
                {
                    showPrimaryLink = true;
                    showSecondaryLink = true;
                    resourceName = DecryptString("", "rçC7~æ");
                    // hideActionLink has an effect only in this branch.
                    if (!hideActionLink)
                    {
                        showActionLink = true;
                    }
                }
                else
                {
                    resourceName = DecryptString("«agqvMB\x0003GY\".|71\n\x0014Z\x000Fúý", "\x007F\x001F·¦èàX(");
                    // The alternate link is packed later without a title label.
                    showAlternateLink = true;
                }

                string text;

                // The resource name is a decrypted prefix joined to resourceName. If no embedded
                // resource matches, GetManifestResourceStream returns null and the StreamReader
                // constructor throws ArgumentNullException. Initialize then ends with
                // isInitialized already true and Content holding a root without links.
                using (var stream = Assembly.GetAssembly(typeof(ErrorPageView)).GetManifestResourceStream(DecryptString("", "\x001FÔ6p»½") + resourceName))
                using (var streamReader = new StreamReader(stream))
                {
                    // The whole resource is read as one string. Both the reader and the stream are
                    // disposed before the text reaches the page control.
                    text = streamReader.ReadToEnd();
                }

                pageView._xxx_x_______xx_x_xxx_xx = text;

                // A top margin of 30 places this box below the page control, and Spacing 5
                // separates its rows.
                var linkBox = new VBox
                {
                    MarginLeft = 60,
                    MarginRight = 60,
                    MarginTop = 30,
                    Spacing = 5
                };

                root.PackStart(linkBox);

                // titleLabel and link are reused across blocks. Each block creates fresh instances
                // before packing them, so earlier rows keep their own controls.
                ___xx__x_xx__xxxx__x titleLabel;

                __x__x____x___xxx_x____x link;

                // Blocks are packed in a fixed order (primary, action, secondary, alternate),
                // which is also their top-to-bottom order on screen.
                if (showPrimaryLink)
                {
                    titleLabel = new ___xx__x_xx__xxxx__x(DecryptString("Gurz\u0005DVV1h(3)\u0010\u0002\u001C\u001E\u00A0ôúôî×ÏÕ\u0087", "Lb\u000CNÎ2ÀZª"));

                    // MarginBottom 15 separates this pair from the next title.
                    link = new __x__x____x___xxx_x____x(DecryptString("òÊÚ§¹±û\u0083É¡\u0082\u0097ef9HVHBC\u001E\u0007>23\u000F", "ÊÆï0ù")) { MarginBottom = 15 };

                    // The handler only forwards to OpenPrimaryPage, which callers can also invoke
                    // directly.
                    link.Clicked += delegate
                    {
                        OpenPrimaryPage();
                    };

                    linkBox.PackStart(titleLabel);
                    linkBox.PackStart(link);
                }

                if (showActionLink)
                {
                    titleLabel = new ___xx__x_xx__xxxx__x(DecryptString("ÔðÉÆÝÕ¥é¶¸¬Å\u0095\u009C\u008Fp)Re\u007FLB@\u0005", "Ultbó"));

                    // Like every link here, this one gets a bottom margin of 15.
                    link = new __x__x____x___xxx_x____x(DecryptString("ûÑ¢¥½", "a×0Nä")) { MarginBottom = 15 };

                    link.Clicked += delegate
                    {
                        RunConfiguredAction();
                    };

                    linkBox.PackStart(titleLabel);
                    linkBox.PackStart(link);
                }

                if (showSecondaryLink)
                {
                    titleLabel = new ___xx__x_xx__xxxx__x(DecryptString("(ôìàøÄÎÀÒ\u009C¥¸¾µÿ²\u0085\u0091¹qkxv?\u001E\u0012", "¿ß_~Ü"));

                    // The secondary pair is packed after the action pair when both are shown.
                    link = new __x__x____x___xxx_x____x(DecryptString("dYK-;$w?E.\u0001\u001Bèæ¯ðïËÆ\u0092í¨¢\u008C§½\u008A\u0084ÑÀ", "")) { MarginBottom = 15 };

                    link.Clicked += delegate
                    {
                        OpenSecondaryPage();
                    };

                    linkBox.PackStart(titleLabel);
                    linkBox.PackStart(link);
                }

                if (showAlternateLink)
                {
                    // This is the only link packed in the false branch of the flag.
                    link = new __x__x____x___xxx_x____x(DecryptString("]s{VNAQ`\u0005<45\r\u0019Q4\u0016õù", "")) { MarginBottom = 15 };

                    link.Clicked += delegate
                    {
                        OpenAlternatePage();
                    };

                    linkBox.PackStart(link);
                }
            }
        }

        /// <summary>
        /// 解密的方法
        /// </summary>
        private static string DecryptString(string cipherText, string key)
        {
            // The first four key characters are summed and the sum is cast to char, so it wraps at
            // 16 bits. Characters after the fourth do not affect the result.
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = cipherText.ToCharArray();
            // Each character is XORed with (num + 7·i) mod 255, so the mask differs by position
            // and stays within 0..254. Example: num 400 gives mask 145 at position 0, 152 at
            // position 1 and 159 at position 2. Because XOR is its own inverse, applying the same
            // key twice restores the input.
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            // The output has the same length as cipherText.
            return new string(array);
        }

        /// <summary>
        /// 打开页面
        /// </summary>
        public void OpenPrimaryPage()
        {
            // OpenPrimaryPage, OpenSecondaryPage and OpenAlternatePage share this call shape and
            // differ only in the generic type argument. Each call constructs a new argument
            // object.
            __xxx_x______xx_x__x____
                .__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x.____x___xx_x___xx_xxx_x_>()
                ._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
        }

        /// <summary>
        /// 打开页面
        /// </summary>
        public void OpenSecondaryPage()
        {
            __xxx_x______xx_x__x____
                .__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x._xx_x_xx____xx_xx_xxxx>()
                ._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
        }

        /// <summary>
        /// 执行设置中的操作
        /// </summary>
        public void RunConfiguredAction()
        {
            // Reads a value through the same static class whose flag chose the layout in
            // Initialize, and passes it to a static method.
            __x__xxx______x_x_x_____._x_xx__x_x_x___xx___xx_x(_xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.___x_x_x_xxx_xx___x_x___());
        }

        /// <summary>
        /// 打开页面
        /// </summary>
        public void OpenAlternatePage()
        {
            // Same pattern as the other Open methods, using a third generic type argument.
            __xxx_x______xx_x__x____
                .__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x._xxxx_xx_x___xx__x_x__x_>()
                ._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
        }
        #endregion

        /// <summary>
        /// 页面的记录器
        /// </summary>
        private static readonly ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(DecryptString("", "\u0007\u0083_,íÀ"));
    }
}
