/*
 * Maps a channel string to layout numbers, colors, font sizes and flags. Most properties compare
 * Channel, which is read from a settings member and not from CurrentChannel, with the constant
 * OemChannel. They return one value on a match and another otherwise. ApplyDeviceModel sets
 * CurrentChannel to OemChannel and sets a static flag elsewhere when a model string exactly
 * matches one of six supported names. AppendChannelToFileName inserts a decrypted separator and
 * the channel before a file name's extension.
 */
#nullable disable
using System;
using System.Linq;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// 特定设备型号的定制支持类
    /// </summary>
    public class OemCustomization
    {
        #region 静态变量

        /// <summary>
        /// 定制渠道
        /// </summary>
        public const string OemChannel = "ACR-2020-1";

        /// <summary>
        /// The six model constants feed only SupportedModels. Matching uses the default string
        /// comparer, so it is exact and case-sensitive.
        /// </summary>
        private const string ModelGa401Ivc = "GA401IVC";

        private const string ModelGz301Vvc = "GZ301VVC";

        private const string ModelGz301Vuc = "GZ301VUC";

        private const string ModelGz301Vfc = "GZ301VFC";

        private const string ModelGz301Vjc = "GZ301VJC";

        private const string ModelGz301Vic = "GZ301VIC";

        #endregion

        #region 普通字段

        /// <summary>
        /// 当前渠道
        /// </summary>
        public static string CurrentChannel { get; set; }

        #endregion

        #region Property

        /// <summary>
        /// 设置中的渠道
        /// </summary>
        public static string Channel => _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_____x_xxx____x___xx;

        /// <summary>
        /// 在文件名的扩展名前加入渠道
        /// </summary>
        public static string AppendChannelToFileName(string fileName)
        {
            // With no channel, the name is returned unchanged, and that includes null.
            if (string.IsNullOrEmpty(Channel))
            {
                return fileName;
            }

            var dotIndex = fileName.LastIndexOf('.');
            // With no dot, a separator and the channel are appended at the end. For example,
            // "readme" becomes "readme" followed by the separator and the channel.
            if (dotIndex == -1)
            {
                return fileName + DecryptString("¨", "&ü8+Xî\u0005\u008FRHÍ") + Channel;
            }

            // LastIndexOf finds the final dot, so "a.tar.gz" becomes "a.tar" plus separator plus
            // channel plus ".gz". A leading dot, as in ".cfg", leaves an empty base name. A dot in
            // a directory part of a path with an extension-less file name is also taken as the
            // split point.
            var baseName = fileName.Substring(0, dotIndex);
            var extension = fileName.Substring(dotIndex);
            return baseName + DecryptString("M", "3®}\u0004D") + Channel + extension;
        }

        /// <summary>
        /// On the OEM channel these four layout values are 23, 30, 220 and 670; otherwise they are
        /// 132, 132, 125 and 165.
        /// </summary>
        public static int TopOffset => Channel == OemChannel ? (23) : 132;

        /// <summary>
        /// Outside the OEM channel this falls back to TopOffset, so both offsets are 132.
        /// </summary>
        public static int SecondaryTopOffset => Channel == OemChannel ? (30) : TopOffset;

        public static int PrimaryLength => Channel == OemChannel ? (220) : 125;

        public static int SecondaryLength => Channel == OemChannel ? (670) : 165;

        /// <summary>
        /// 主题颜色
        /// </summary>
        public static global::Xwt.Drawing.Color AccentColor
        {
            get
            {
                // On the OEM channel the accent matches BackgroundColor, white at 0.7 alpha.
                // Otherwise it is opaque RGB 33, 150, 243 on a 0–255 scale.
                if (Channel == OemChannel)
                {
                    return new global::Xwt.Drawing.Color( 1,1,1,0.7);
                }

                return new global::Xwt.Drawing.Color(0.12941176470588237,0.5882352941176471,0.9529411764705882,1);
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public static global::Xwt.Drawing.Color BackgroundColor
        {
            get
            {
                // The value does not depend on the channel, and each get returns a new instance.
                return new global::Xwt.Drawing.Color(1, 1, 1, 0.7);
            }
        }

        /// <summary>
        /// 前景颜色
        /// </summary>
        public static global::Xwt.Drawing.Color ForegroundColor => global::Xwt.Drawing.Colors.White;

        /// <summary>
        /// Picks one of two decrypted two-character suffixes by channel.
        /// </summary>
        public static string ThemeSuffix => Channel == OemChannel ? (DecryptString("\u0005T", "¡Züz\u007FL\u0090")) : (DecryptString("\u009AÝ", ""));

        /// <summary>
        /// 标题字体大小
        /// </summary>
        public static int HeadingFontSize => Channel == OemChannel ? (24) : 20;

        /// <summary>
        /// 初始化标题字体大小
        /// </summary>
        public static int TitleFontSize
        {
            get
            {
                // The title size is 12 whatever the channel.
                return 12;
            }
        }

        /// <summary>
        /// This flag and ShowBackgroundLabel are true only on the OEM channel.
        /// </summary>
        public static bool DrawCustomBackground => Channel == OemChannel ? (true) : false;

        public static bool ShowBackgroundLabel => Channel == OemChannel ? (true) : false;

        /// <summary>
        /// 背景绘画的矩形宽度
        /// </summary>
        public static int BackgroundRectWidth => Channel == OemChannel ? (368) : (-1);

        /// <summary>
        /// 背景绘图标签的图形宽度
        /// </summary>
        public static int BackgroundLabelWidth => Channel == OemChannel ? (698) : (-1);

        #endregion

        #region 普通方法

        /// <summary>
        /// 按设备型号设置渠道
        /// </summary>
        public static void ApplyDeviceModel(string model)
        {
            // Contains returns false for null. A non-matching model leaves CurrentChannel as it
            // was; it does not clear it.
            if (SupportedModels.Contains(model))
            {
                CurrentChannel = OemChannel;
                // A static flag in another class is set together with the channel.
                WelreLio.___x___________xx_x_xx._x__x___x_x_xx_____xx__x._x__x__x__x___xxx_x = true;
            }
        }

        /// <summary>
        /// 解密的方法
        /// </summary>
        private static string DecryptString(string cipherText, string key)
        {
            // Same XOR scheme as the other DecryptString copies: a key sum over four characters,
            // then a per-position mask.
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = cipherText.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            return new string(array);
        }

        #endregion

        #region 变量

        /// <summary>
        /// 支持的设备型号
        /// </summary>
        private static readonly string[] SupportedModels = { ModelGa401Ivc, ModelGz301Vvc, ModelGz301Vuc, ModelGz301Vfc, ModelGz301Vjc, ModelGz301Vic };
        #endregion
    }
}
