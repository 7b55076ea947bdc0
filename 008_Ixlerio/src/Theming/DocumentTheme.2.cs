/*
 * Lists the preset heading scale factors. HeadingScaleFactor defaults to the last one, 0.5, and
 * BuildCss multiplies the chosen factor by 3, 2 and 1 for H1 to H3.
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



#region Usings
#endregion



#region Global 
namespace Ixlerio.Theming
{
    public partial class DocumentTheme
    {
        public static readonly float[] HeadingScaleFactors = {0.2f, 0.35f, 0.5f};
    }
}
#endregion Global
