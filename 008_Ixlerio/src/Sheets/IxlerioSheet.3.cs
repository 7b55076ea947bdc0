/*
 * Pairs an organizer object with a flag that records whether a model has been loaded, in a small
 * nested holder class.
 */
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
            internal _xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ Organizer { get; private set; }
            internal bool ModelIsLoaded { get; set; }
            /// <summary>
            /// Every instance starts unloaded; Organizer can only be set here because its setter is
            /// private, while ModelIsLoaded stays writable within the assembly.
            /// </summary>
            internal LanguageModelResult(_xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ x)
            {
                Organizer = x;
                ModelIsLoaded = false;
            }
        }
    }
}
