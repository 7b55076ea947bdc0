using System;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json;

using SkiaSharp;
using SkiaSharp.Extended.Svg;



using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;




namespace Ixlerio.Sheets
{
    public partial class IxlerioSheet: IIxlerioSheet, IDisposable
    {

        class LanguageModelResult
        {
            internal Layouts.Narrow.Narrow Organizer { get; private set; }
            internal bool ModelIsLoaded { get; set; }
            internal LanguageModelResult(Layouts.Narrow.Narrow x)
            {
                Organizer = x;
                ModelIsLoaded = false;
            }
        }
    }
}
