/*
 * Gives a macOS app helpers built on AppKit and SkiaSharp: reading and writing the system
 * pasteboard, a spell checker over the shared NSSpellChecker, a scroll view that raises mouse
 * events, a shared frame timer, a GL view that copes with backing-scale changes, and rectangle
 * conversions. ClipboardHelper declares pasteboard types before writing their data and reads them
 * back by type. MacSpellChecker needs Initialize before its other calls and can run each native
 * call through a caller-supplied dispatcher. FrameTimer is one lazily created instance fed by its
 * own NSTimer and by external render requests.
 */
using System;
using ObjCRuntime;
using System.Linq;
using CoreGraphics;
using Foundation;
using AppKit;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using System.Collections.Generic;
using WelreLio;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Ixlerio.MacSupport
	{
/// <summary>
/// Static helpers that use the general pasteboard unless a pasteboard is passed in; readers return
/// null or false when the wanted type is absent.
/// </summary>
public class ClipboardHelper
{
    /// <summary>
    /// Both custom type identifiers are computed once by Unscramble when the class is initialized;
    /// ItemsPasteboardType tags the JSON written by SetContent, and GetFiles checks for
    /// ExternalDataPasteboardType.
    /// </summary>
    public static string ItemsPasteboardType = Unscramble("", "\u0001Îj§dc");
    public static string ExternalDataPasteboardType = Unscramble("ì×£\u008F¦º\u008B\u0087Þ¶\u008ArlwsOL^C|0\"76\u0004", ">\u0083\u0099]C6KPte¥");

    /// <summary>
    /// BindToType throws for every type name, so any binding done through this binder fails with
    /// that name as the message.
    /// </summary>
    private sealed class PrimitivesOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException(typeName);
        }
    }

    /// <summary>
    /// DeclareTypes with a single string type also takes ownership and drops the earlier contents,
    /// so only this text remains.
    /// </summary>
    public static void SetText(string text)
    {
        NSPasteboard.GeneralPasteboard.DeclareTypes(new string[] { NSPasteboard.NSPasteboardTypeString }, null);
        NSPasteboard.GeneralPasteboard.SetStringForType(text, NSPasteboard.NSPasteboardTypeString);
    }

    /// <summary>
    /// With no image this is the same as SetText; otherwise the text and image are written as two
    /// objects, and a reader can take whichever type it understands.
    /// </summary>
    public static void SetTextAndImage(string text, SKBitmap image)
    {
        if (image == null)
        {
            SetText(text);
            return;
        }

        INSPasteboardWriting[] array = new INSPasteboardWriting[2];
        array[0] = new NSString(text);
        array[1] = image.ToNSImage();

        // WriteObjects expects the pasteboard to be cleared first, and clearing removes whatever
        // was there before.
        NSPasteboard.GeneralPasteboard.ClearContents();
        NSPasteboard.GeneralPasteboard.WriteObjects(array);
    }

    /// <summary>
    /// Each non-null argument adds one declared type and its data; for example null items, text
    /// "a", null html and an image declare just the string and TIFF types. Items go on the
    /// pasteboard as Newtonsoft JSON.
    /// </summary>
    internal static void SetContent(List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> items, string text, string html, string reserved, SKBitmap image)
    {
        NSPasteboard.GeneralPasteboard.ClearContents();
        List<string> list = new List<string>();
        if (items != null)
        {
            list.Add(ItemsPasteboardType);
        }

        if (text != null)
        {
            list.Add(NSPasteboard.NSPasteboardTypeString);
        }

        if (html != null)
        {
            list.Add(NSPasteboard.NSPasteboardTypeHTML);
        }

        if (image != null)
        {
            list.Add(NSPasteboard.NSPasteboardTypeTIFF);
        }

        // Every type is declared before any data is set, because data is only accepted for
        // declared types.
        NSPasteboard.GeneralPasteboard.DeclareTypes(list.ToArray(), null);
        if (items != null)
        {
            NSPasteboard.GeneralPasteboard.SetStringForType(Newtonsoft.Json.JsonConvert.SerializeObject(items), ItemsPasteboardType);
        }

        if (text != null)
        {
            NSPasteboard.GeneralPasteboard.SetStringForType(text, NSPasteboard.NSPasteboardTypeString);
        }

        if (html != null)
        {
            NSPasteboard.GeneralPasteboard.SetStringForType(html, NSPasteboard.NSPasteboardTypeHTML);
        }

        if (image != null)
        {
            NSPasteboard.GeneralPasteboard.SetDataForType(image.ToNSImage().AsTiff(), NSPasteboard.NSPasteboardTypeTIFF);
        }
    }

    /// <summary>
    /// Checks only that the type is declared; it doesn't check that the stored JSON parses.
    /// </summary>
    internal static bool HasItems()
    {
        return NSPasteboard.GeneralPasteboard.Types.Contains(ItemsPasteboardType);
    }

    /// <summary>
    /// Expects HasItems to be true first; it reads back the JSON that SetContent wrote.
    /// </summary>
    internal static List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> GetItems()
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem>>(NSPasteboard.GeneralPasteboard.GetStringForType(ItemsPasteboardType));
    }

    /// <summary>
    /// Sums the key's first four characters into c and XORs each character with (c + i*7) % 255.
    /// For example, with c = 100 the character at index 2 is XORed with 114. The key needs at least
    /// four characters, and applying it twice gives back the input.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }

    /// <summary>
    /// Returns null when the pasteboard holds no plain-string data.
    /// </summary>
    public static string GetText(NSPasteboard pasteboard = null)
    {
        if (pasteboard == null)
        {
            pasteboard = NSPasteboard.GeneralPasteboard;
        }

        return pasteboard.GetStringForType(NSPasteboard.NSPasteboardTypeString);
    }

    public static string GetHtml(NSPasteboard pasteboard = null)
    {
        if (pasteboard == null)
        {
            pasteboard = NSPasteboard.GeneralPasteboard;
        }

        return pasteboard.GetStringForType(NSPasteboard.NSPasteboardTypeHTML);
    }

    /// <summary>
    /// Presence is tested by reading the full value, not the declared types.
    /// </summary>
    public static bool HasText(NSPasteboard pasteboard = null)
    {
        return GetText(pasteboard) != null;
    }

    public static bool HasHtml(NSPasteboard pasteboard = null)
    {
        return GetHtml(pasteboard) != null;
    }

    /// <summary>
    /// Checks only the first pasteboard item against NSImage's unfiltered image types and then
    /// looks for the TIFF type among the pasteboard-wide types. A pasteboard with no items returns
    /// false before that fallback.
    /// </summary>
    public static bool HasImage(NSPasteboard pasteboard = null)
    {
        pasteboard = (pasteboard ?? NSPasteboard.GeneralPasteboard);
        string[] array = NSImage.ImageUnfilteredPasteboardTypes();
        if (pasteboard.PasteboardItems.Length == 0)
        {
            return false;
        }

        foreach (string item in pasteboard.PasteboardItems[0].Types)
        {
            if (array.Contains(item))
            {
                return true;
            }
        }

        return pasteboard.Types.Contains((string)NSPasteboard.NSTiffType);
    }

    /// <summary>
    /// Tries the image types in the order NSImage lists them, and the first one with data is
    /// decoded through NSImage into an SKBitmap.
    /// </summary>
    public static SKBitmap GetImage(NSPasteboard pasteboard = null)
    {
        if (pasteboard == null)
        {
            pasteboard = NSPasteboard.GeneralPasteboard;
        }

        string[] array = NSImage.ImageUnfilteredPasteboardTypes();
        for (int i = 0; i < array.Length; i++)
        {
            NSData dataForType = pasteboard.GetDataForType(array[i]);
            if (dataForType != null)
            {
                return new NSImage(dataForType).ToSKBitmap();
            }
        }

        return null;
    }

    /// <summary>
    /// Runs the whole GetFiles path, external reader included, so it is true even when some result
    /// entries are null.
    /// </summary>
    public static bool HasFiles(NSPasteboard pasteboard = null, Func<byte[], string[]> externalDataReader = null)
    {
        string[] files = GetFiles(out var _, pasteboard, externalDataReader);
        return files != null;
    }

    /// <summary>
    /// Prefers the external data type when a reader is given; if that yields nothing, it reads the
    /// filenames property list. Every path sets fromExternalData, and it is true only when the
    /// reader returned an array.
    /// </summary>
    public static string[] GetFiles(out bool fromExternalData, NSPasteboard pasteboard = null, Func<byte[], string[]> externalDataReader = null)
    {
        pasteboard = (pasteboard ?? NSPasteboard.GeneralPasteboard);
        if (pasteboard.Types.Contains(ExternalDataPasteboardType) && externalDataReader != null)
        {
            using MemoryStream serializationStream = new MemoryStream(pasteboard.GetDataForType(ExternalDataPasteboardType).ToArray());
            // The payload has to decode as an NRBF single-dimension byte array; any other record
            // type makes this cast throw.
            object data = ((System.Formats.Nrbf.SZArrayRecord<byte>)System.Formats.Nrbf.NrbfDecoder.Decode(serializationStream)).GetArray();
            if (data != null)
            {
                string[] array = externalDataReader((byte[])data);
                if (array != null)
                {
                    fromExternalData = true;
                    return array;
                }
            }
        }

        fromExternalData = false;
        // Each filename is parsed as a Uri, and entries that aren't file URIs stay null at their
        // index, so the length matches the list. For example, a local path followed by an http
        // address gives [path, null].
        NSString[] array2 = NSArray.FromArray<NSString>((NSArray)pasteboard.GetPropertyListForType(NSPasteboard.NSFilenamesType));
        if (array2 != null)
        {
            string[] array3 = new string[array2.Length];
            for (int i = 0; i < array2.Length; i++)
            {
                Uri uri = new Uri(array2[i].ToString());
                if (uri != null && uri.IsFile)
                {
                    array3[i] = array2[i].ToString();
                }
            }

            return array3;
        }

        return null;
    }
}

}
namespace Ixlerio.MacSupport
	{

/// <summary>
/// Adapts the shared NSSpellChecker to PlatformSpellChecker. Before Initialize, or when no shared
/// checker exists, IsCorrect returns true and GetGuesses returns an empty list.
/// </summary>
public class MacSpellChecker : PlatformSpellChecker
{
    private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Unscramble("bU!\t 8\t\t#\u0014\u001F\u00ADÇðûÌÖÈØ×\u0081¡µ´µ\u0080\u009E", "QðC°µ\u009BsO"));

    /// <summary>
    /// Zero is used both as the spelling document tag and as the start location of every range
    /// checked.
    /// </summary>
    private readonly nint documentTag = 0;

    private NSSpellChecker spellChecker;

    private string language;

    private Action<Action> dispatcher;

    /// <summary>
    /// The language is captured once here, so GetGuesses keeps using it even if the checker's
    /// language changes later. The invoker must run its action before returning, because callers
    /// read the result right after it.
    /// </summary>
    public override void Initialize(string firstArgument, string secondArgument, string thirdArgument, Action<Action> invoker)
    {
        spellChecker = NSSpellChecker.SharedSpellChecker;
        if (!NSSpellChecker.SharedSpellCheckerExists)
        {
            // When no shared checker exists, the failure is logged and spellChecker is cleared so
            // the other methods fall back to their defaults.
            Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("YzA\tCG[) 02\u0004\u000B\u0004\u0013\u000F¤âá¹ÎÈÚ\u0095Ýµ«¸´½\u008A\u0088Ú", "»×\u000Bu"), Array.Empty<object>()), 19);
            spellChecker = null;
            return;
        }

        language = spellChecker.Language;
        dispatcher = invoker;
    }

    public override void __xxxxxx__x__xx_x_x____x()
    {
    }

    /// <summary>
    /// Empty words and the two fixed strings always count as correct.
    /// </summary>
    public override bool IsCorrect(string word)
    {
        if (spellChecker == null || word.Length == 0 || word == Unscramble("wBTzM'$:", "") || word == Unscramble("", "<¿\u00A0+¾BµÌ¿jT"))
        {
            return true;
        }

        NSRange nSRange = default(NSRange);
        if (dispatcher != null)
        {
            dispatcher(delegate
            {
                nSRange = spellChecker.CheckSpelling(word, documentTag);
            });
        }
        else
        {
            nSRange = spellChecker.CheckSpelling(word, documentTag);
        }

        // CheckSpelling returns the range of the first misspelling, and the word fails only if
        // that range starts at 0 and covers it fully. For example, "teh" gives (0,3) and returns
        // false, while no misspelling gives a location other than 0.
        if (nSRange.Location == documentTag && nSRange.Length == word.Length)
        {
            return false;
        }

        return true;
    }

    public override void IgnoreWord(string word)
    {
        spellChecker.IgnoreWord(word, documentTag);
    }

    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }

    /// <summary>
    /// Asks for guesses over the whole word, from 0 to its length; a null answer becomes an empty
    /// list.
    /// </summary>
    public override List<string> GetGuesses(string word)
    {
        if (spellChecker == null || language == null)
        {
            return new List<string>();
        }

        string[] array = null;
        if (dispatcher != null)
        {
            dispatcher(delegate
            {
                array = spellChecker.GuessesForWordRange(new NSRange(documentTag, word.Length), word, language, documentTag);
            });
        }
        else
        {
            array = spellChecker.GuessesForWordRange(new NSRange(documentTag, word.Length), word, language, documentTag);
        }

        if (array == null)
        {
            return new List<string>();
        }

        return new List<string>(array);
    }

    /// <summary>
    /// Does nothing when Initialize found no checker or no language.
    /// </summary>
    public override void LearnWord(string word)
    {
        if (spellChecker == null || language == null)
        {
            return;
        }

        if (dispatcher != null)
        {
            dispatcher(delegate
            {
                spellChecker.LearnWord(word);
            });
        }
        else
        {
            spellChecker.LearnWord(word);
        }
    }
}

}
namespace Ixlerio.MacSupport
	{

/// <summary>
/// Carries the native NSEvent to handlers of FlippedScrollView's mouse events.
/// </summary>
public class MouseEventArgs : EventArgs
{
    public readonly NSEvent NativeEvent;

    public MouseEventArgs(NSEvent nativeEvent)
    {
        NativeEvent = nativeEvent;
    }
}

}
namespace Ixlerio.MacSupport
	{

/// <summary>
/// Being flipped puts the origin at the top left, with y growing downward. The mouse overrides
/// don't call the base class, so these events replace the default handling, and with no subscribers
/// the event is dropped.
/// </summary>
public class FlippedScrollView : NSScrollView
{
    public override bool IsFlipped => true;

    public FlippedScrollView(CGRect frame)
        : base(frame)
    {
        base.ScrollerStyle = NSScrollerStyle.Overlay;
    }

    public override void MouseDown(NSEvent theEvent)
    {
        this.MouseWentDown?.Invoke(this, new MouseEventArgs(theEvent));
    }

    public override void MouseUp(NSEvent theEvent)
    {
        this.MouseWentUp?.Invoke(this, new MouseEventArgs(theEvent));
    }

    public override void MouseDragged(NSEvent theEvent)
    {
        this.MouseWasDragged?.Invoke(this, new MouseEventArgs(theEvent));
    }

    public event EventHandler<MouseEventArgs> MouseWentDown;

    public event EventHandler<MouseEventArgs> MouseWentUp;

    public event EventHandler<MouseEventArgs> MouseWasDragged;
}

}
namespace Ixlerio.MacSupport
	{

/// <summary>
/// Subscribe and Unsubscribe create and start the single instance on first use. Ticks come from a
/// repeating NSTimer and from RenderRequested, and OnTick throttles the two sources together.
/// </summary>
public class FrameTimer
{
    private const float FramesPerSecond = 60f;

    private static FrameTimer instance;

    /// <summary>
    /// Equals 1/60 second, the same period Start passes to the NSTimer.
    /// </summary>
    private const double Interval = 0.016666666666666666;

    private NSTimer timer;

    private readonly object handlerLock = new object();

    private object timerLock = new object();

    /// <summary>
    /// Set only by Suspend and Resume; the delayed stop in Suspend reads it to see whether Resume
    /// came in between.
    /// </summary>
    private static bool isActive;

    private DateTime lastTick = DateTime.UtcNow;

    private event EventHandler Tick;

    private static FrameTimer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FrameTimer();
                instance.Start();
            }

            return instance;
        }
    }

    public void AddHandler(EventHandler handler)
    {
        lock (handlerLock)
        {
            this.Tick += handler;
        }
    }

    public void RemoveHandler(EventHandler handler)
    {
        lock (handlerLock)
        {
            this.Tick -= handler;
        }
    }

    public static void Subscribe(EventHandler handler)
    {
        Instance.AddHandler(handler);
    }

    public static void Unsubscribe(EventHandler handler)
    {
        Instance.RemoveHandler(handler);
    }

    private void Start()
    {
        lock (timerLock)
        {
            if (timer == null)
            {
                // The scheduled timer also goes on the main run loop in ModalPanel mode, so ticks
                // keep coming while a modal panel runs.
                timer = NSTimer.CreateRepeatingScheduledTimer(0.016666666666666666, delegate (NSTimer t)
                {
                    OnTick();
                });
                NSRunLoop.Main.AddTimer(timer, NSRunLoopMode.ModalPanel);
            }

            // Stop removes this subscription under the same lock.
            WelreLio.Common.RenderEvents.RenderRequested += OnExternalTick;
        }
    }

    private void OnExternalTick(object sender, EventArgs e)
    {
        OnTick();
    }

    private void Stop()
    {
        lock (timerLock)
        {
            if (timer != null)
            {
                timer.Invalidate();
                timer.Dispose();
                timer = null;
            }

            WelreLio.Common.RenderEvents.RenderRequested -= OnExternalTick;
        }
    }

    /// <summary>
    /// Skips any tick less than 15 ms after the last one. For example, a timer tick at 0 ms and a
    /// render request at 5 ms raise Tick once, and the next timer tick at 16.7 ms goes through.
    /// Handlers get null for both sender and args.
    /// </summary>
    private void OnTick()
    {
        DateTime utcNow = DateTime.UtcNow;
        if ((utcNow - lastTick).TotalSeconds < 0.015)
        {
            return;
        }

        lastTick = utcNow;
        this.Tick?.Invoke(null, null);
    }

    /// <summary>
    /// The stop is delayed by 2 seconds and happens only if no Resume arrived in that time, so a
    /// brief suspend keeps the timer. The one-shot timer invalidates itself, and the variable it
    /// captures is assigned before the callback can run.
    /// </summary>
    public static void Suspend()
    {
        isActive = false;
        if (instance != null && instance.timer != null)
        {
            NSTimer nSTimer = null;
            nSTimer = NSTimer.CreateScheduledTimer(2.0, false, delegate (NSTimer s)
            {
                if (!isActive)
                {
                    instance.Stop();
                }

                nSTimer.Invalidate();
                nSTimer.Dispose();
            });
        }
    }

    /// <summary>
    /// Restarts only an instance that already exists; Subscribe is what first creates it.
    /// </summary>
    public static void Resume()
    {
        isActive = true;
        if (instance != null)
        {
            instance.Start();
        }
    }
}

}
namespace Ixlerio.MacSupport
	{

/// <summary>
/// Records the window's backing scale factor, which stays 0 until the first draw inside a window,
/// and handles later changes of that factor.
/// </summary>
public class ScaleAwareGLView : SKGLView
{
    private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Unscramble("\u008E©©»Ï¥\u008E\u0095ÓCek\u007FE{dqq\u0012\"7.", "j\u0001¤µØÀ¿Ùí¬\u008AjÝw"));

    private nfloat backingScale = default(nfloat);

    public ScaleAwareGLView(CGRect frame)
        : base(frame)
    {
    }

    public override void DrawRect(CGRect dirtyRect)
    {
        if (base.Window != null && backingScale != base.Window.BackingScaleFactor)
        {
            // The first recorded scale just draws; a later change, such as 1 to 2, calls Reshape,
            // asks for a redisplay with no delay and skips this frame.
            bool result = backingScale == 0f;
            backingScale = base.Window.BackingScaleFactor;
            if (!result)
            {
                base.Reshape();
                Invoke(delegate
                {
                    NeedsDisplay = true;
                }, 0.0);
                return;
            }
        }

        // An exception from the base draw is logged and not rethrown, so one failed frame doesn't
        // end the draw cycle.
        try
        {
            base.DrawRect(dirtyRect);
        }
        catch (Exception ex)
        {
            Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "|\\_\u0016.\u0005") + $"{ex}", Array.Empty<object>()), 36);
        }
    }

    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }
}

}

namespace Ixlerio.MacSupport
    {

/// <summary>
/// Converts between CoreGraphics rectangles and Skia rectangles without flipping any axis.
/// </summary>
public  static class RectExtensions
{

        /// <summary>
        /// Maps left, top, right and bottom directly, narrowing to float; CGRect(10,20,30,40)
        /// becomes SKRect(10,20,40,60), and GetCGRect turns that back into origin (10,20) with size
        /// 30 by 40.
        /// </summary>
        [WelreLio.___x_xxx_x__x_x_____xxx.UmbraPreserve]
        public static SKRect GetSKRect(this CGRect rect) => new SKRect((float)rect.Left,
            (float)rect.Top,
            (float)rect.Right,
            (float)rect.Bottom);
     
    [WelreLio.___x_xxx_x__x_x_____xxx.UmbraPreserve]
    public static CGRect GetCGRect(this SKRect rect) => new CGRect(rect.Left,
                                                rect.Top,
                                                rect.Width,
                                                rect.Height);

}
}
