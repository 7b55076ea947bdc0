/*
 * Holds static state shared by every theme: a default ColorScheme that ResetColors copies from in
 * the constructor and in SetBlackText, and the font-request prefix that BuildCss puts before the
 * joined font names.
 */
using System.Numerics;
using System.Net.Http;
using System.Collections.Concurrent;

using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;

using DiffPlex;
using HtmlAgilityPack;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;



namespace Ixlerio.Theming
{
    public partial class DocumentTheme
    {
        /// <summary>
        /// A single instance for the whole type. ResetColors reads its six color fields, so every
        /// new theme starts with these colors.
        /// </summary>
        private static ColorScheme DefaultColors = new ColorScheme();
        public static string FontImportPrefix = DecodeString("óÖÝÀÄ\u0084êãµµ\u008F\u009C\u009CØ\u009AjctvDI__Nj(=4O\u0004\u001D\u0006Cåëüñóß\u0090", "²n\u00ADÌ|\u00A0");
    }
}
