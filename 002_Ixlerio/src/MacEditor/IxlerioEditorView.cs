/*
 * Hosts an AppKit view that turns mouse, keyboard, drag-and-drop, input-method, clipboard and
 * print requests into calls on Organizer, first converting window coordinates into this view's
 * coordinates. Canvas views that draw sheets are rented from a static pool that every instance
 * shares under _poolLock, and they go back to it when a sheet is removed or the view is torn down.
 * Focus is kept as two flags, first-responder status and window key status, and the organizer only
 * ever receives their conjunction. __x__x_x__xx_____xxxxx_x wires scroll-view notifications and
 * sizes the organizer, _____x_x__xx_xxx_x__xx undoes that wiring, and every handler dereferences
 * Organizer without a null check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using AppKit;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using PdfKit;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using Ixlerio.MacSupport;

namespace Ixlerio.MacEditor
{
    public partial class IxlerioEditorView : NSView, Ixlerio.IIxlerioWrapperView, INSTextInputClient
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so this logger exists
        /// before the image loader fallback is installed; its name is the result of Decode.
        /// </summary>
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = 
            WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.
                GetLogger(
                    Decode("", 
                        "\u001DrdgóH\u0017xÇ"));

        /// <summary>
        /// Created in the constructor with this view as its argument; the cut, copy and paste entry
        /// points delegate to it.
        /// </summary>
        private Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorClipboard _clipboard;
        
        /// <summary>
        /// Only this class can set it; the drag, mouse, key, drawing and text-input members below
        /// all read it directly.
        /// </summary>
        public Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioOrganizer Organizer { get; private set; }

        /// <summary>
        /// Stays null until GetSpellChecker creates it; the context-menu builder reads this field
        /// directly instead of calling GetSpellChecker.
        /// </summary>
        private PlatformSpellChecker _spellChecker;
        /// <summary>
        /// Target count for the shared pool; FillPool tops the pool up to this many, and
        /// RentCanvasView can still create more once the pool is empty.
        /// </summary>
        private readonly int _poolSize = 20;
        /// <summary>
        /// Static, so one pool serves every editor instance; a canvas returned by one view can be
        /// rented by another.
        /// </summary>
        private static List<IMacIxlerioCanvasView> _canvasPool = new List<IMacIxlerioCanvasView>();
        /// <summary>
        /// Guards both the static pool and each instance's _activeCanvases, because every move
        /// between the two lists happens under this single lock.
        /// </summary>
        private static object _poolLock = new object();
        /// <summary>
        /// Canvases this instance has rented and not yet returned; ReleaseCanvases drains it back
        /// into the shared pool.
        /// </summary>
        private List<IMacIxlerioCanvasView> _activeCanvases = new List<IMacIxlerioCanvasView>();
        /// <summary>
        /// Taken from the static counter by post-increment, so the first instance gets 0, the next
        /// 1, and so on.
        /// </summary>
        private readonly int _instanceId;
        /// <summary>
        /// Equals long.MaxValue, the value AppKit uses as NSNotFound on 64-bit; the text-input
        /// methods compare replacementRange.Location with it to mean "no explicit range".
        /// </summary>
        private readonly nint _notFound = unchecked((nint)9223372036854775807L);
        private static int _instanceCount;
        /// <summary>
        /// Set once by the static constructor and used both to register for drags and to test a
        /// pasteboard in GetDropOperation.
        /// </summary>
        private static string[] _dragTypes;
        /// <summary>
        /// Static pair written by PerformDragOperation; InsertText uses them to drop an identical
        /// insertText: that arrives within a second of a text drop.
        /// </summary>
        private static string _lastDroppedText;
        private static DateTime _lastDropTime;
        /// <summary>
        /// Notification tokens kept so the teardown method can remove exactly these observers from
        /// the default center.
        /// </summary>
        private NSObject _boundsObserver;
        private NSObject _frameObserver;
        /// <summary>
        /// Static, so at most one instance is recorded as focused across all windows;
        /// ___xxxxxx_xx______x__xxx resigns the previous holder.
        /// </summary>
        private static IxlerioEditorView _focusedView;
        /// <summary>
        /// The window whose key events this view is subscribed to; BeginFirstResponder compares it
        /// with Window to resubscribe after the view moves.
        /// </summary>
        private NSWindow _observedWindow;
        /// <summary>
        /// Together with _isWindowKey this feeds UpdateFocusState; neither flag alone is passed on.
        /// </summary>
        private bool _hasFocus;
        private bool _isWindowKey;
        /// <summary>
        /// Cached visible area in view coordinates; it only changes when UpdateVisibleRect or the
        /// scroll-into-view method writes it.
        /// </summary>
        private SKRect _visibleRect;

        public IxlerioEditorView(DocumentKind organizerKind, CGRect frame) : base(frame)
        {
            // The clipboard helper needs the view itself, so it is created before anything that
            // might route a clipboard call.
            _clipboard = new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorClipboard(this);
            // The static counter is read and incremented in one expression, giving each instance
            // the value before its own increment.
            _instanceId = _instanceCount++;
            switch (organizerKind)
            {
                // The organizers (the organizer base __xxxx_x____xxx____x__, its kinds __x_xx_x_x_x_x_x_xxx__ and
                // ____x___xxx___x__x_xx_) are the editor engine, which stands nowhere; KzPerSesListPage and PrismDesktopMain
                // are built as pages that hold none of the organizer's members.
                case DocumentKind._xxxx_xx____x__x_x_xx_x___xxx___x_x_xxxx___xxx_:
                case DocumentKind.__x_x__xx_x_x____xxx___xxx__:
                case DocumentKind._xx_x___xxx__xxx_x_xx_x_xx____xx:
                case DocumentKind._xxx__xx_x_x__xx__xxx__xx_x__x:
                case DocumentKind.__x_xxx_x_xxx___x_x___xx:
                    // Throwing here comes before RegisterForDraggedTypes and FillPool, so a
                    // rejected kind leaves no drag registration and takes nothing from the shared
                    // pool.
                    throw new NotSupportedException("editor organizer " + organizerKind + ": the editor engine is not built");
            }

            // Without this registration AppKit would send no Dragging* callbacks for these five
            // types.
            RegisterForDraggedTypes(_dragTypes);
            // Runs on every construction, but the pool is static, so only the first instance (or
            // one that follows heavy renting) actually adds canvases.
            FillPool();
        }

        static IxlerioEditorView()
        {
            // File URLs, plain strings, PNG, TIFF and the helper's own external-data type are the
            // only pasteboard types that make a drag eligible in GetDropOperation.
            _dragTypes = new[]
            {
                (string) NSPasteboard.NSPasteboardTypeFileUrl,
                (string) NSPasteboard.NSPasteboardTypeString,
                (string) NSPasteboard.NSPasteboardTypePNG,
                (string) NSPasteboard.NSPasteboardTypeTIFF,
                ClipboardHelper.ExternalDataPasteboardType
            };

            // Installs a process-wide image decoder that goes through NSImage and converts the
            // result to an SKBitmap.
            WelreLio._x___x__xxx_x_x_x____x_x.ImageLoaderFallback.FallbackImageLoader = stream =>
            {
                // Rewinds first so decoding starts at the first byte whatever position the caller
                // left the stream at.
                stream.Seek(0, SeekOrigin.Begin);
                return NSImage.FromStream(stream).ToSKBitmap();
            };
        }

        /// <summary>
        /// Holds the lock for the whole loop so concurrent constructors cannot both see a short
        /// pool and overfill it.
        /// </summary>
        private void FillPool()
        {
            lock (_poolLock)
            {
                while (_canvasPool.Count < _poolSize)
                {
                    _canvasPool.Add(CreateCanvasView());
                }
            }

        }

        private IMacIxlerioCanvasView CreateCanvasView()
        {
            // The canvas views (_xx___xxxxx__x__xx__xxx_ on GL, __x_____x_xx__x____x_xxx on a Skia canvas) draw the engine's
            // sheet: their built-to-be versions (IxlerioSKGLView, IxlerioSKCanvasView) wait on the editor engine.
            throw new NotSupportedException("editor canvas view: the editor engine is not built");
        }

        /// <summary>
        /// Removal from the superview is the caller's job; this only moves the canvas from this
        /// instance's active list back to the shared pool.
        /// </summary>
        private void ReturnToPool(IMacIxlerioCanvasView canvasView)
        {
            lock (_poolLock)
            {
                _activeCanvases.Remove(canvasView);
                _canvasPool.Add(canvasView);
            }
        }

        /// <summary>
        /// Empties _activeCanvases one entry at a time, always taking index 0, until the list is
        /// empty.
        /// </summary>
        private void ReleaseCanvases()
        {
            lock (_poolLock)
            {
                while (_activeCanvases.Count > 0)
                {
                    var canvasView = _activeCanvases[0];
                    // InvokeOnMainThread is synchronous, so each canvas is detached from the view
                    // tree before it is put back in the pool.
                    RunOnMainThread(() =>
                    {
                        canvasView.RemoveFromSuperview();
                    });
                    _activeCanvases.Remove(canvasView);
                    _canvasPool.Add(canvasView);
                }
            }
        }

        /// <summary>
        /// Prefers a pooled canvas at index 0 and creates one only when the pool is empty, so
        /// renting never fails for lack of stock.
        /// </summary>
        private IMacIxlerioCanvasView RentCanvasView(Ixlerio.IIxlerioSheet sheet)
        {
            lock (_poolLock)
            {
                IMacIxlerioCanvasView canvasView;
                if (_canvasPool.Count == 0)
                {
                    canvasView = CreateCanvasView();
                }
                else
                {
                    canvasView = _canvasPool[0];
                    _canvasPool.Remove(canvasView);
                }
                _activeCanvases.Add(canvasView);
                // Binding the surface and sheet happens every time, because a pooled canvas may
                // last have served another instance and another sheet.
                canvasView.SetSurface(this);
                canvasView.Sheet = sheet;
                return canvasView;
            }
        }

        /// <summary>
        /// Border width in points; DrawRect strokes a border this wide and the viewport method
        /// shrinks each canvas by this amount on every side.
        /// </summary>
        public float ___x__x__xxxxxx_x____x__ { get; set; }

        public override NSDragOperation DraggingEntered(INSDraggingInfo draggingInfo)
        {
            // Kept true while a drag is over the view; DraggingEnded clears it.
            _x_x___xxxx_xxx___xx___x = true;
            return EvaluateDrag(draggingInfo);
        }

        public override void DraggingEnded(INSDraggingInfo draggingInfo)
        {
            _x_x___xxxx_xxx___xx___x = false;
        }

        /// <summary>
        /// Each gesture event carries a relative magnification, so zoom is a per-event factor: a
        /// magnification of 0.1 gives 1.1, and -0.05 gives 0.95.
        /// </summary>
        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);
            var magnification = (float)theEvent.Magnification;
            var zoom = 1 + magnification;

            EditorMagnified?.Invoke(this,
                new Ixlerio._x_xx___x_xxx_x_x___xxx_.MagnifyEventArgs(zoom));
        }

        /// <summary>
        /// XOR transform keyed by the sum of the key's first four characters; since XOR is its own
        /// inverse, applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The int sum is cast to char, so it wraps at 65536; for four characters of code 100
            // the seed is 400.
            var seed = (char)(key[0] + key[1] + key[2] +
                                 key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask moves by 7 per character and is reduced modulo 255: with seed 400,
                // character 0 is XORed with 145 and character 1 with 152.
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Fallback decision when the organizer does not decide: Copy only if the pasteboard
        /// carries at least one registered type and the source allows copying, otherwise None.
        /// </summary>
        private NSDragOperation GetDropOperation(INSDraggingInfo draggingInfo)
        {
            NSDragOperation sourceMask = draggingInfo.DraggingSourceOperationMask;
            if (draggingInfo.DraggingPasteboard.Types.Any(
                    type => _dragTypes.Contains(type)) &&
                ((long)sourceMask & (long)NSDragOperation.Copy) != 0)
            {
                return NSDragOperation.Copy;
            }
            return NSDragOperation.None;
        }

        /// <summary>
        /// AppKit calls this repeatedly as the pointer moves, so the operation is re-evaluated at
        /// each new location.
        /// </summary>
        public override NSDragOperation DraggingUpdated(INSDraggingInfo draggingInfo)
        {
            return EvaluateDrag(draggingInfo);
        }

        /// <summary>
        /// Sends the organizer the same call the Escape key sends.
        /// </summary>
        public override void DraggingExited(INSDraggingInfo draggingInfo)
        {
            Organizer._xxxx____x___xxxx_x_x_();
        }

        /// <summary>
        /// Lets the organizer decide the operation for the text position under the pointer, then
        /// falls back to a type check.
        /// </summary>
        private NSDragOperation EvaluateDrag(INSDraggingInfo draggingInfo)
        {
            var location = draggingInfo.DraggingLocation;
            // ConvertPointFromView with null converts from window coordinates, which
            // DraggingLocation uses, into this flipped view's coordinates.
            location = ConvertPointFromView(location, null);

            DropEffect dropEffect = default;
            // The organizer member is checked for null before it is invoked, so an organizer
            // without a drag callback goes straight to the fallback.
            if (Organizer._xxx__x_x__xx__x__x____ != null &&
                Organizer._xxx__x_x__xx__x__x____(draggingInfo,
                    Organizer.GetPositionAt(
                        new SKPoint((float) location.X, (float) location.Y), true), (float) location.X, (float) location.Y,
                    ref dropEffect))
            {
                // Each DropEffect maps to one NSDragOperation, and any value not listed also maps
                // to None.
                switch (dropEffect)
                {
                    case DropEffect.__xx__x_____x_xxx_x___xx:
                        return NSDragOperation.Copy;
                    case DropEffect.______x___xxx______xxxxx:
                        return NSDragOperation.Move;
                    case DropEffect.__x___xxxxx____x___x____:
                        return NSDragOperation.Link;
                    case DropEffect.__x_xxxx_xxx_x_xxxx_xx_x:
                    default:
                        return NSDragOperation.None;
                }
            }

            // Reached only when the organizer callback is absent or returns false; the organizer
            // still gets the pointer position before the type-based answer.
            Organizer.___x_xxx_xxxx__x_x____x_((float)location.X, (float)location.Y);

            return GetDropOperation(draggingInfo);
        }

        /// <summary>
        /// Checks run in a fixed order: the organizer's callback, then the organizer's second
        /// check, then files, an image and finally text; the first that applies ends the drop.
        /// </summary>
        public override bool PerformDragOperation(INSDraggingInfo draggingInfo)
        {
            if (Organizer.__xxxxxxxx_x_x___x_x__xx != null &&
                Organizer.__xxxxxxxx_x_x___x_x__xx(draggingInfo))
            {
                return true;
            }

            if (Organizer.__x_____x_x_xx__x__xxx_())
            {
                return true;
            }

            var pasteboard = draggingInfo.DraggingPasteboard;

            // Stamped before anything is read, so the timestamp is set for every drop that gets
            // this far, not only text drops.
            _lastDropTime = DateTime.UtcNow;

            if (ClipboardHelper.HasFiles(pasteboard,
                    Organizer.__xxxxx_xxx__xxxxxx))
            {
                var files = ClipboardHelper.GetFiles(out var isUrl, pasteboard,
                    Organizer.__xxxxx_xxx__xxxxxx);
                // When more than one file is dropped, a second string produced by Decode is
                // inserted after each file, including the last: three files make six insert calls.
                foreach (var file in files)
                {
                    Organizer._x____x___x_xxx_x_x___(file, false);
                    if (files.Length > 1)
                    {
                        Organizer._x____x___x_xxx_x_x___(
                            Decode(
                            "(", 
                            "öI1°*æK1u\u001Eñ"), false);
                    }
                }

                return true;
            }

            // An image drop only counts when the organizer flag allows it; otherwise the image
            // falls through to the text check.
            if (ClipboardHelper.HasImage(pasteboard) &&
                Organizer.____xx__x_xx_x_x___xx_)
            {
                var image = ClipboardHelper.GetImage(pasteboard);
                Organizer._x____x___x_xxx_x_x___(image);
                return true;
            }

            if (ClipboardHelper.HasText(pasteboard))
            {
                var text = ClipboardHelper.GetText(pasteboard);

                // Empty text still returns true, so the drop counts as handled without inserting
                // anything.
                if (!string.IsNullOrEmpty(text))
                {
                    Organizer._x____x___x_xxx_x_x___(text, false);
                    // Recorded so that InsertText can ignore the same string if AppKit also
                    // delivers it as typed input shortly after.
                    _lastDroppedText = text;
                }

                return true;
            }

            return false;
        }

        public bool HasDraggedImage(object draggingInfo)
        {
            return ClipboardHelper.HasImage(((INSDraggingInfo)draggingInfo).DraggingPasteboard);
        }

        public SKBitmap GetDraggedImage(object draggingInfo)
        {
            var pasteboard = ((INSDraggingInfo)draggingInfo).DraggingPasteboard;
            if (ClipboardHelper.HasImage(pasteboard))
            {
                return ClipboardHelper.GetImage(pasteboard);
            }

            return null;
        }

        public bool HasDraggedFiles(object draggingInfo)
        {
            return ClipboardHelper.HasFiles(
                ((INSDraggingInfo) draggingInfo).DraggingPasteboard,
                Organizer.__xxxxx_xxx__xxxxxx);
        }

        /// <summary>
        /// isUrl is set to false first so it has a defined value when no files are found and null
        /// is returned.
        /// </summary>
        public string[] GetDraggedFiles(object draggingInfo, out bool isUrl)
        {
            isUrl = false;

            var pasteboard = ((INSDraggingInfo) draggingInfo).DraggingPasteboard;
            if (ClipboardHelper.HasFiles(
                    pasteboard,
                    Organizer.__xxxxx_xxx__xxxxxx))
            {
                return ClipboardHelper.GetFiles(out isUrl, pasteboard,
                    Organizer.__xxxxx_xxx__xxxxxx);
            }

            return null;
        }

        public bool HasDraggedText(object draggingInfo)
        {
            return ClipboardHelper.HasText(((INSDraggingInfo)draggingInfo).DraggingPasteboard);
        }

        public string GetDraggedText(object draggingInfo)
        {
            var pasteboard = ((INSDraggingInfo)draggingInfo).DraggingPasteboard;
            if (ClipboardHelper.HasText(pasteboard))
            {
                return ClipboardHelper.GetText(pasteboard);
            }

            return null;
        }

        /// <summary>
        /// Teardown: removes the scroll observers, returns every rented canvas to the pool, and
        /// drops the handlers of five of the events.
        /// </summary>
        public void _____x_x__xx_xxx_x__xx()
        {
            if (_boundsObserver != null)
            {
                NSNotificationCenter.DefaultCenter.RemoveObserver(_boundsObserver);
            }
            if (_frameObserver != null)
            {
                NSNotificationCenter.DefaultCenter.RemoveObserver(_frameObserver);
            }

            ReleaseCanvases();

            // Only EditorResized, EditorMouseDown, EditorKeyDown, LinkClicked and EditorMouseMoved
            // are cleared here; the other events keep their subscribers.
            EditorResized = null;
            EditorMouseDown = null;
            EditorKeyDown = null;
            LinkClicked = null;
            EditorMouseMoved = null;
        }

        /// <summary>
        /// In a standard AppKit scroll view this view is the clip view's document, so the scroll
        /// view is two levels up; any other nesting gives null.
        /// </summary>
        private NSScrollView ParentScrollView
        {
            get
            {
                if (Superview != null)
                {
                    return Superview.Superview as NSScrollView;
                }

                return null;
            }
        }

        /// <summary>
        /// Setup once the view is in its hierarchy: subscribes to clip-view changes, caches the
        /// visible area, styles the scroll view, sizes the organizer and optionally takes focus.
        /// </summary>
        public void __x__x_x__xx_____xxxxx_x()
        {
            EditorDrawingSettings.___xx__xx_xx_xx_x__x_xx_ = false;

            if (ParentScrollView != null)
            {
                // The clip view posts bounds and frame notifications only when these flags are on,
                // and the observers below depend on them.
                ParentScrollView.ContentView.PostsBoundsChangedNotifications = true;
                ParentScrollView.ContentView.PostsFrameChangedNotifications = true;
                _boundsObserver =
                    NSNotificationCenter.DefaultCenter.AddObserver(BoundsChangedNotification,
                        ____xxxxx_x___x___x_x_x_, ParentScrollView.ContentView);
                _frameObserver =
                    NSNotificationCenter.DefaultCenter.AddObserver(FrameChangedNotification,
                        ____xxxxx_x___x___x_x_x_, ParentScrollView.ContentView);
            }
            // Caching the visible rect before resizing the organizer gives it a current viewport
            // for its first layout.
            UpdateVisibleRect();
            PrepareView();
            // Set before Resize, so the organizer already sees this flag as true during its first
            // resize.
            ___x_xxxx_xx___x__x___x_ = true;

            // Bounds are truncated to whole points: a width of 300.7 reaches the organizer as 300.
            Organizer.Resize((int)Bounds.Width, (int)Bounds.Height);

            // Focus is taken only when the flag was set before setup; otherwise the view waits for
            // a click.
            if (_x_x__xx_x_xx___x_xxx_x)
            {
                ___xxxxxx_xx______x__xxx();
            }
        }

        public float BoundsHeight => (float)base.Bounds.Height;

        public bool ____x_x___xxx_xx___xx__x { get; private set; }

        /// <summary>
        /// Flipped coordinates put the origin at the top-left, so y grows downward like the
        /// organizer's sheet coordinates.
        /// </summary>
        public override bool IsFlipped => true;

        /// <summary>
        /// The rented canvas is added as a subview here; RemoveCanvasView is the matching call that
        /// detaches it and gives it back.
        /// </summary>
        public Ixlerio.Views.IIxlerioCanvasView AddCanvasView(
            Ixlerio.IIxlerioSheet sheet)
        {
            var canvasView = RentCanvasView(sheet);
            AddSubview((NSView)canvasView);
            return canvasView;
        }

        /// <summary>
        /// Places a canvas: the rect may grow one point at the bottom, is clipped inside the
        /// border, and whatever the old viewport covered beyond the new one is redrawn.
        /// </summary>
        public void _______xx_x___x_xx____xx(
            Ixlerio.Views.IIxlerioCanvasView canvasView, SKRect rect)
        {
            // Any scale other than exactly 1 adds one point to the bottom edge, for example 0..100
            // becomes 0..101 at scale 1.5.
            if (Organizer._xx_x_xx_xx____xxxxxxxx_ != 1.0f)
            {
                rect.Bottom = rect.Bottom + 1.0f;
            }

            // With a border of 2 and bounds of 200 by 100, the canvas is clipped to x 2..198 and y
            // 2..98, so it never paints over the stroke.
            if (___x__x__xxxxxx_x____x__ > 0)
            {
                var innerBounds = RectExtensions.GetSKRect(Bounds);
                innerBounds.Inflate(-___x__x__xxxxxx_x____x__, -___x__x__xxxxxx_x____x__);
                rect.Intersect(innerBounds);
            }

            if (canvasView.Bounds != rect)
            {
                var previousRect = canvasView.Viewport;
                canvasView.Viewport = rect;
                // Subtract yields the parts of the previous viewport outside the new one; marking
                // them dirty lets DrawRect repaint the strip the canvas no longer covers.
                foreach (var uncoveredRect in Ixlerio._x___x_x____x___x____x__.RectOperations.Subtract(previousRect, rect))
                {
                    SetNeedsDisplayInRect(RectExtensions.GetCGRect(uncoveredRect));
                }
            }
        }

        /// <summary>
        /// Draws only what sits behind the canvases: the optional border and the filled highlight
        /// rectangles, clipped to the dirty area.
        /// </summary>
        public override void DrawRect(CGRect dirtyRect)
        {
            var context = NSGraphicsContext.CurrentContext.CGContext;

            if (___x__x__xxxxxx_x____x__ > 0)
            {
                // Organizer colors are 0–255 channels, and Core Graphics wants 0–1, so each is
                // divided by 255: 128 becomes about 0.5.
                context.SetStrokeColor(Organizer.____xx____xxxx_x_x__x_xx._x__xx_x_xxxx___xxx_xx_x.Red / 255f,
                    Organizer.____xx____xxxx_x_x__x_xx._x__xx_x_xxxx___xxx_xx_x.Green / 255f,
                    Organizer.____xx____xxxx_x_x__x_xx._x__xx_x_xxxx___xxx_xx_x.Blue / 255f,
                    Organizer.____xx____xxxx_x_x__x_xx._x__xx_x_xxxx___xxx_xx_x.Alpha / 255f);

                var borderRect = Bounds;
                // Strokes are centered on the path, so insetting by half the width keeps the whole
                // stroke inside the bounds: a 4-point border is inset by 2.
                borderRect.Inflate(-___x__x__xxxxxx_x____x__/2.0f, -___x__x__xxxxxx_x____x__/2.0f);
                context.StrokeRectWithWidth(borderRect, ___x__x__xxxxxx_x____x__);
            }

            var highlightRects = Organizer.GetHighlightRects();

            var dirty = RectExtensions.GetSKRect(dirtyRect);

            // The highlight fill takes the organizer's red, green and blue but is always fully
            // opaque.
            context.SetFillColor(
                Organizer.____xx____xxxx_x_x__x_xx._xxxx___xxx___x_x__xxx_.Red / 255f,
                Organizer.____xx____xxxx_x_x__x_xx._xxxx___xxx___x_x__xxx_.Green / 255f,
                Organizer.____xx____xxxx_x_x__x_xx._xxxx___xxx___x_x__xxx_.Blue / 255f,
                1);
            foreach (var highlight in highlightRects)
            {
                highlight.Inflate(-Ixlerio._x_xx___x_xxx_x_x___xxx_.SheetMetrics._xx_xx_xx__x__x_xxx__,
                    -Ixlerio._x_xx___x_xxx_x_x___xxx_.SheetMetrics._xx_xx_xx__x__x_xxx__);
                // Highlight rects are in sheet units and are scaled by the organizer factor before
                // being tested against the dirty rect in view units.
                var scaled = WelreLio._x___x__xxx_x_x_x____x_x._____x____xx__xx_x_x___.
                    Scale(highlight, Organizer._xx_x_xx_xx____xxxxxxxx_);
                // Clipping to the dirty rect fills only the area AppKit asked to repaint.
                if (scaled.IntersectsWith(dirty))
                {
                    scaled.Intersect(dirty);
                    context.FillRect(RectExtensions.GetCGRect(scaled));
                }
            }
        }

        /// <summary>
        /// The size is truncated to whole points before it reaches the organizer.
        /// </summary>
        internal void _xx__x________x_____x_x(CGSize size)
        {
            Organizer.__x__x__xx_x__x_xxxx___((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// The canvas goes back to the static pool, so any editor instance may rent it next.
        /// </summary>
        public void RemoveCanvasView(Ixlerio.Views.IIxlerioCanvasView canvasView)
        {
            var macCanvasView = canvasView as IMacIxlerioCanvasView;

            macCanvasView.RemoveFromSuperview();
            ReturnToPool(macCanvasView);
        }

        /// <summary>
        /// Only Arrow, IBeam and Hand change the cursor; any other kind leaves the current cursor
        /// in place.
        /// </summary>
        public void SetMouseCursor(CursorKind cursor)
        {
            switch (cursor)
            {
                case CursorKind.Arrow:
                    AppKit.NSCursor.ArrowCursor.Set();
                    break;
                case CursorKind.IBeam:
                    AppKit.NSCursor.IBeamCursor.Set();
                    break;
                case CursorKind.Hand:
                    AppKit.NSCursor.PointingHandCursor.Set();
                    break;
                default:
                    break;
            }       
        }

        public void _x____x_x_x__x_xxxxx__x_(CursorKind cursor)
        {
           
        }

        /// <summary>
        /// Replaces every tracking area with one that covers the current Bounds, so mouse-moved and
        /// exited events follow the view after each resize.
        /// </summary>
        public override void UpdateTrackingAreas()
        {
            base.UpdateTrackingAreas();

            var trackingAreas = TrackingAreas();
            foreach (var area in trackingAreas) {
                RemoveTrackingArea(area);
            }

            // ActiveAlways delivers moves even when the window is not key, so hover feedback works
            // in background windows.
            var trackingArea = new NSTrackingArea(
                rect: Bounds,
                options: NSTrackingAreaOptions.ActiveAlways |
                         NSTrackingAreaOptions.MouseEnteredAndExited |
                         NSTrackingAreaOptions.MouseMoved,
                owner: this,
                userInfo: null);

            AddTrackingArea(trackingArea);
        }

        /// <summary>
        /// The cursor is reset before the organizer is told, so the pointer leaves as an arrow even
        /// if the last hover had set a hand or I-beam.
        /// </summary>
        public override void MouseExited(NSEvent theEvent)
        {
            SetMouseCursor(CursorKind.Arrow);
            Organizer.MouseExited();
        }

        /// <summary>
        /// Returning early on an unchanged size keeps the organizer from relaying out when AppKit
        /// repeats the same frame.
        /// </summary>
        public override void SetFrameSize(CGSize newSize)
        {
            if (newSize == Frame.Size)
            {
                return;
            }

            base.SetFrameSize(newSize);

            // The organizer is resized after base.SetFrameSize, so Bounds already reflects the new
            // size if the organizer reads it back.
            Organizer.Resize((int)newSize.Width, (int)newSize.Height);
        }

        /// <summary>
        /// Created and initialized on first request and reused afterwards; every argument to
        /// Initialize is null.
        /// </summary>
        public PlatformSpellChecker GetSpellChecker()
        {
            if (_spellChecker == null)
            {
                _spellChecker = new MacSpellChecker();
                _spellChecker.Initialize(null, null, null, null);
            }

            return _spellChecker;
        }

        /// <summary>
        /// Does nothing outside a window; otherwise resigns the previously focused editor, records
        /// this one in the static field, and asks the window to make this view first responder.
        /// </summary>
        public void ___xxxxxx_xx______x__xxx()
        {
            if (Window != null)
            {
                if (_focusedView != null && _focusedView != this)
                {
                    // Calling the override directly clears the other editor's _hasFocus and
                    // updates its organizer without going through that editor's window.
                    _focusedView.ResignFirstResponder();
                }

                _focusedView = this;
                Window.MakeFirstResponder(this);
                _hasFocus = true;
            }
        }

        /// <summary>
        /// Skipped while the organizer flag is set; unlike MouseDown it neither takes focus nor
        /// raises EditorMouseDown.
        /// </summary>
        public override void RightMouseDown(NSEvent theEvent)
        {
            if (Organizer.__x_xx______xxxx_xxx_xxx)
            {
                return;
            }

            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);

            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            
            // The fourth argument is 1 here, and MouseDown passes 1 only when Control is held, so
            // a Control-click reaches the organizer the same as a right click.
            Organizer.MouseDown((float)location.X, (float)location.Y, (int)theEvent.ClickCount, 1, shift, control,
                alt, command, false, new SKPoint((float)location.X, (float)location.Y), out _);
        }

        public bool __xx_x___xxx_xxx__xx__ => true;

        /// <summary>
        /// Order matters: the press flag and focus come first, the input context sees the event
        /// before the organizer, and subscribers hear about it last.
        /// </summary>
        public override void MouseDown(NSEvent theEvent)
        {
            if (Organizer.__x_xx______xxxx_xxx_xxx)
            {
                return;
            }

            // Cleared again in MouseUp, so the property is true only while the left button is
            // held.
            ____x_x___xxx_xx___xx__x = true;

            ___xxxxxx_xx______x__xxx();
            
            // Passing the event to the input context first lets an active input method settle its
            // marked text before the organizer moves the caret.
            InputContext.HandleEvent(theEvent);

            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);

            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            
            Organizer.MouseDown((float)location.X, (float)location.Y, (int)theEvent.ClickCount, control ? 1 : 0 ,
                shift, control, alt, command, false, new SKPoint((float)location.X, (float)location.Y), out _);

	        EditorMouseDown?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs((float)location.X, (float)location.Y, control ? 1 : 0));
        }

        /// <summary>
        /// Drags may auto-scroll, so the visible rect is refreshed before the organizer handles the
        /// move.
        /// </summary>
        public override void MouseDragged(NSEvent theEvent)
        {
            InputContext.HandleEvent(theEvent);

            UpdateVisibleRect();

            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);
            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            Organizer.MouseMove((float)location.X, (float)location.Y, shift, control, alt, command, false);

	        // Subscribers receive 0 for a drag and -1 for a plain move, which is how they tell the
	        // two apart.
	        EditorMouseMoved?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs((float)location.X, (float)location.Y, 0));
        }

        /// <summary>
        /// Same flow as MouseDragged, preceded by a call into RenderEvents and ending with -1 as
        /// the button value.
        /// </summary>
        public override void MouseMoved(NSEvent theEvent)
        {
            WelreLio.Common.RenderEvents.__x____x__x__x__xx__xx();

            InputContext.HandleEvent(theEvent);

            UpdateVisibleRect();

            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);
            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            Organizer.MouseMove((float)location.X, (float)location.Y, shift, control, alt, command, false);

	        EditorMouseMoved?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs((float) location.X, (float) location.Y, -1));
        }

        public override void MouseUp(NSEvent theEvent)
        {
            ____x_x___xxx_xx___xx__x = false;

            InputContext.HandleEvent(theEvent);
            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);
            Organizer.MouseUp((float)location.X, (float)location.Y);

            EditorMouseUp?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs((float)location.X, (float)location.Y, 0));
        }

        /// <summary>
        /// A modifier change is sent as a move at the current point, so the organizer can update
        /// hover feedback for the new modifiers without the pointer moving.
        /// </summary>
        public override void FlagsChanged(NSEvent theEvent)
        {
            var location = theEvent.LocationInWindow;
			location = ConvertPointFromView(location, null);
            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            Organizer.MouseMove((float)location.X, (float)location.Y, shift, control, alt, command, false);

	        ModifierKeysChanged?.Invoke(this, new Ixlerio._x_xx___x_xxx_x_x___xxx_.ModifierKeysEventArgs(shift, control, alt, command));
        }

        /// <summary>
        /// Each flag is a separate mask test, so any combination can be true at once, for example
        /// Shift and Command together.
        /// </summary>
        private void GetModifiers(NSEvent theEvent, out bool shift, out bool control, out bool alt, out bool command)
        {
			shift = (theEvent.ModifierFlags & NSEventModifierMask.ShiftKeyMask) != 0;
			control = (theEvent.ModifierFlags & NSEventModifierMask.ControlKeyMask) != 0;
			alt = (theEvent.ModifierFlags & NSEventModifierMask.AlternateKeyMask) != 0;
			command = (theEvent.ModifierFlags & NSEventModifierMask.CommandKeyMask) != 0;
        }

        /// <summary>
        /// A chain in which the first step that claims the key ends processing: organizer block,
        /// organizer event, marked text, subscribers, caret navigation, organizer characters,
        /// paragraph guard, then the key-code switch.
        /// </summary>
        public override void KeyDown(NSEvent theEvent)
        {
            // While the organizer flag is set, key code 53 is the only key that continues down the
            // chain.
            if (Organizer.__x_xx______xxxx_xxx_xxx && theEvent.KeyCode != 53)
            {
                return;
            }

            // When this organizer flag is set, the key itself is not processed; only the
            // parameterless event is raised.
            if (Organizer._____x_xxx___xx_x_xxx_)
            {
                _x_xxxxx__x_xx__xx___xx_?.Invoke(this, EventArgs.Empty);
                return;
            }

            // During input-method composition every key goes to the input context so the
            // composition is not broken by editor shortcuts.
            if (Organizer.Selection.HasMarkedText)
            {
                InputContext.HandleEvent(theEvent);
                return;
            }

            var keyArgs = new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs(theEvent);
            // A subscriber that sets Handled stops the key before any navigation or editing.
            EditorKeyDown?.Invoke(this, keyArgs);
            if (keyArgs.Handled)
            {
                return;
            }

            GetModifiers(theEvent, out var shift, out var control, out var alt, out var command);
            // Shift extends the selection for every navigation result, for example Shift+Alt+Left
            // selects to the word boundary.
            CaretNavigation navigation = GetNavigation(theEvent);
            if (navigation != CaretNavigation.None)
            {
                Organizer.MoveCaret(navigation, shift, true);
                return;
            }

            if (Organizer._xxxxxxx____xx_x_x__x(theEvent.Characters))
            {
                return;
            }

            // If the selection's line passes this document check and has this paragraph value,
            // every key except code 36 is swallowed here.
            var paragraphIndex = Organizer.Selection.Start.Line;
            if (Organizer.Document._x_x_x__xx_____xx__xx_xx(paragraphIndex) &&
                Organizer.Document._xxx_xx_x_xx_x_xx____x_x(paragraphIndex) == Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_._xx_x__x__x_x___xx_x_xx &&
                theEvent.KeyCode != 36)
            {
                return;
            }

            switch ((MacKeyCode)theEvent.KeyCode)
            {
                // PageUp and PageDown reach this switch only without Shift or Alt, since
                // GetNavigation turns those combinations into caret moves earlier.
                case MacKeyCode.PageUp:
                    Organizer.MoveByPages(-1.0f);
                    break;
                case MacKeyCode.PageDown:
                    Organizer.MoveByPages(1.0f);
                    break;
                case MacKeyCode.Delete:
                    // The first argument picks backward (Delete) or forward deletion; Alt or
                    // Command sets the second argument.
                    Organizer.Delete(true, (alt | command), false);
                    break;
                case MacKeyCode.ForwardDelete:
                    Organizer.Delete(false, (alt | command), false);
                    break;
                case MacKeyCode.Tab:
                {
                    // When this document flag is set, Tab moves keyboard focus between views
                    // instead of acting on the text; Shift reverses the direction.
                    if (Organizer.Document.__x___xx______x_x_xx_xx)
                    {
                        if (!shift)
                        {
                            Window.SelectNextKeyView(this);
                        }
                        else
                        {
                            Window.SelectPreviousKeyView(this);
                        }
                    }
                    else
                    {
                        Organizer.___x__xxx_x_x___x_xxx__x(shift);
                    }
                    break;
                }
                case MacKeyCode.Return:
                {
                    // With the same document flag set, Return does nothing at all.
                    if (!Organizer.Document.__x___xx______x_x_xx_xx)
                    {
                        // Inside this branch the first match wins: Shift, then the first range
                        // check, then the second, then a link under the selection, and finally the
                        // key's own characters.
                        if (Organizer.Document._x__xxxxxx___x____x_x_x)
                        {
                            if (shift)
                            {
                                Organizer.InsertText(Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__xx_____x_x___xx_x___x, out _, false);
                            }
                            else if (Organizer.Document.____x__xx_xx_x_x_x__x__(Organizer.Selection.Start, Organizer.Selection.End))
                            {
                                Organizer.InsertText(Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___x__xx________x__xx_, out _, false);
                            }
                            else if (Organizer.Document.___x___xxx__________xxx_(Organizer.Selection.Start, Organizer.Selection.End, out _))
                            {
                                Organizer.InsertText(Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__x__x_x_x_______xx__, out _, false);
                            }
                            else if (Organizer.Document.TryGetLink(Organizer.Selection, out var link))
                            {
                                // A link reached by keyboard has no pointer position, so -1 is
                                // passed for both coordinates along with the caret position.
                                _x_x___xx__________xxxxx(link, -1.0f, -1.0f, Organizer.Selection.Caret, false);
                            }
                            else
                            {
                                Organizer.InsertText(theEvent.Characters, out _, false);
                            }
                        }
                        else
                        {
                            Organizer.InsertText(theEvent.Characters, out _, false);
                        }
                    }
                }
 
                        break;
                case MacKeyCode.Escape:
                    Organizer._xxxx____x___xxxx_x_x_();
                    break;
                default:
                    // Unhandled keys go to the input context, which sends them back as insertText:
                    // or doCommandBySelector:.
                    InputContext.HandleEvent(theEvent);
                    break;
            }

        }

        /// <summary>
        /// Paste is refused while the organizer flag is set; otherwise the clipboard helper gets
        /// both flags unchanged.
        /// </summary>
        public void _____x_xx__xxx_x__x__xx_(bool asPlainText, bool fromMenu)
        {
            if (Organizer.__x_xx______xxxx_xxx_xxx)
            {
                return;
            }
            _clipboard.___xx_x_x_xxx___xxx__(asPlainText, fromMenu);
        }

        /// <summary>
        /// Cut returns false while the organizer flag is set; copy has no such check.
        /// </summary>
        public bool __x_xxxx_x_x__x__x__x_x_()
        {
            if (Organizer.__x_xx______xxxx_xxx_xxx)
            {
                return false;
            }
            return _clipboard._xx___x_x__xx_xx_x___x_x();
        }

        public bool _x__x_x___x__x_xxx__xxx(ClipboardCopyMode copyMode = ClipboardCopyMode._xx___xx_x__xxx__xxx_x)
        {
            return _clipboard.__xxxx_x________x_x____(copyMode);
        }

        /// <summary>
        /// Action methods are bound by selector, so the Edit menu and key equivalents reach these
        /// without C# wiring; the sender is ignored.
        /// </summary>
        [Action("copy:")]
        public void __x_x_xxxxx_xx_xxx__x__x(IntPtr sender)
        {
            _x__x_x___x__x_xxx__xxx(ClipboardCopyMode._xx___xx_x__xxx__xxx_x);
        }

        [Action("cut:")]
        public void _x_xxxx___xxx____x__xx_(IntPtr sender)
        {
            __x_xxxx_x_x__x__x__x_x_();
        }

        /// <summary>
        /// The responder-chain paste always asks for rich paste and marks it as coming from a menu.
        /// </summary>
        [Action("paste:")]
        public void __x_x__xx___x_xx_xx_x__x(IntPtr sender)
        {
            _____x_xx__xxx_x__x__xx_(false, true);
        }

        [Action("selectAll:")]
        public void __xxxxx_x_xxx_xxx___x(IntPtr sender)
        {
            // Collapsing to the start and then extending to the end leaves the whole document
            // selected.
            Organizer.MoveCaret(CaretNavigation.DocumentStart, false, false);
            Organizer.MoveCaret(CaretNavigation.DocumentEnd, true, false);
        }

        [Action("undo:")]
        public void _x_xx___x_______x_______(IntPtr sender)
        {
            Organizer._x__xxxx___xxxx_xxx____x();
        }

        [Action("redo:")]
        public void ______x____x___xx_x___(IntPtr sender)
        {
            Organizer.__x_xx__xx__xxxxxxx_xxx_();
        }

        /// <summary>
        /// Command wins over Alt and Alt over no modifier: Command+Alt+Left gives LineStart,
        /// Alt+Left gives WordLeft, and plain Left gives Left.
        /// </summary>
        private CaretNavigation GetNavigation(NSEvent keyEvent)
        {
            GetModifiers(keyEvent, out var shift, out var control, out var alt,
                out var command);
            switch ((MacKeyCode)keyEvent.KeyCode)
            {
                case MacKeyCode.LeftArrow:
                    return command
                        ? CaretNavigation.LineStart
                        : (alt
                            ? CaretNavigation.WordLeft
                            : CaretNavigation.Left);
                case MacKeyCode.RightArrow:
                    return command
                        ? CaretNavigation.LineEnd
                        : (alt
                            ? CaretNavigation.WordRight
                            : CaretNavigation.Right);
                case MacKeyCode.DownArrow:
                    return command
                        ? CaretNavigation.DocumentEnd
                        : (alt
                            ? CaretNavigation.ParagraphEnd
                            : CaretNavigation.Down);
                case MacKeyCode.UpArrow:
                    return command
                        ? CaretNavigation.DocumentStart
                        : (alt
                            ? CaretNavigation.ParagraphStart
                            : CaretNavigation.Up);
                // Home and End map to line moves whatever modifiers are held.
                case MacKeyCode.Home:
                    return CaretNavigation.LineStart;
                case MacKeyCode.End:
                    return CaretNavigation.LineEnd;
                case MacKeyCode.PageUp:
                {
                    // PageUp and PageDown become caret moves only with Shift or Alt; otherwise
                    // None lets KeyDown scroll by pages.
                    if (shift | alt)
                    {
                        return CaretNavigation.PageUp;
                    }
                    break;
                }
                case MacKeyCode.PageDown:
                {
                    if (shift | alt)
                    {
                        return CaretNavigation.PageDown;
                    }
                    break;
                }
                default:
                    break;
            }

            return CaretNavigation.None;
        }

        /// <summary>
        /// Returning true lets clicks and key-view cycling make this view first responder.
        /// </summary>
        public override bool AcceptsFirstResponder()
        {
            return true;
        }

        private void UpdateFocusState()
        {
            // The organizer sees focus only when both flags are true: a first responder inside a
            // background window counts as unfocused.
            Organizer._x__xxxx_x_xxx_x__x_x_ = _hasFocus && _isWindowKey;
        }

        private void OnWindowDidBecomeKey(object sender, EventArgs e)
        {
            _isWindowKey = true;
            UpdateFocusState();
        }

        private void OnWindowDidResignKey(object sender, EventArgs e)
        {
            _isWindowKey = false;
            UpdateFocusState();
        }

        /// <summary>
        /// Subscribes to key changes of the current window once, moving the subscription when the
        /// view changes windows, then syncs the key flag with the window's present state.
        /// </summary>
        public override bool BecomeFirstResponder()
        {
            if (Window != null && _observedWindow != Window)
            {
                try
                {
                    // Unsubscribing from the old window first keeps a former window's key changes
                    // from overwriting the flag for the new one.
                    if (_observedWindow != null)
                    {
                        _observedWindow.DidBecomeKey -= OnWindowDidBecomeKey;
                        _observedWindow.DidResignKey -= OnWindowDidResignKey;
                    }

                    _observedWindow = Window;
                    _observedWindow.DidBecomeKey += OnWindowDidBecomeKey;
                    _observedWindow.DidResignKey += OnWindowDidResignKey;
                }
                catch (Exception ex)
                {
                    // Subscription failures are logged and not rethrown, so the view still becomes
                    // first responder.
                    Log.__xx_xxx_x_xxxxx__xxxx(
                        Decode(
                            "~+>>=@\t\u0001\u0001\\âîõ¸úÐÈÚÏâ¥¹¤ª\u0080\u0082\u0096\u0088q)vxl\u0005hZ^\u0003-,90\u0001D \u001Cóîéû×ÆÓ\u009F\u0098ú¾®±«\u0096\u0080\u009F\u0099Ä&",
                            "")
                        + ex);
                }
            }

            _hasFocus = true;
            // The window may already have become key before the subscription existed, so a
            // mismatch is corrected by calling the matching handler directly.
            if (Window != null && Window.IsKeyWindow != _isWindowKey)
            {
                if (!_isWindowKey)
                {
                    OnWindowDidBecomeKey(null, null);
                }
                else
                {
                    OnWindowDidResignKey(null, null);
                }
            }

            UpdateFocusState();
            return true;
        }

        /// <summary>
        /// Always accepts resignation; the organizer is told focus is gone at once.
        /// </summary>
        public override bool ResignFirstResponder()
        {
            _hasFocus = false;
            UpdateFocusState();
            return true;
        }

        public bool HasFocus => _hasFocus;

        public bool __x_x_x_xxx__x_xxx____x => _isWindowKey && _hasFocus;

        /// <summary>
        /// Vertical scroll offset of the clip view, or 0 when the view is not inside a scroll view.
        /// </summary>
        public float ___xxx_xxxxxxx__x___x__
        {
            get
            {
                if (ParentScrollView == null)
                {
                    return 0f;
                }

                return (float)ParentScrollView.ContentView.Bounds.Y;
            }
        }

        /// <summary>
        /// Handler for both clip-view notifications: after a scroll or resize it refreshes the
        /// cached visible rect and reports the pointer position, so hover state follows content
        /// moving under a still mouse.
        /// </summary>
        public void ____xxxxx_x___x___x_x_x_(Foundation.NSNotification notification)
        {
            UpdateVisibleRect();

            // MouseLocationOutsideOfEventStream is in window coordinates, so it goes through the
            // same window-to-view conversion as event locations; without a window the origin is
            // used.
            var mouseLocation = Window == null ? new CGPoint(0f, 0f) : Window.MouseLocationOutsideOfEventStream;
            mouseLocation = ConvertPointFromView(mouseLocation, null);

            Organizer._xxxxxxx_xx_xxx__x_xx_x_((float)mouseLocation.X, (float)mouseLocation.Y);
        }

        /// <summary>
        /// Runs on the main thread asynchronously, so a call from any thread returns before
        /// scrolling happens.
        /// </summary>
        public void __xx__x__x_xx_xx_____xx_(SKRect rect)
        {
            BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The rect is scaled by the organizer factor first, so the request is in sheet
                    // units and the scroll uses view units.
                    rect = WelreLio._x___x__xxx_x_x_x____x_x._____x____xx__xx_x_x___.Scale(rect, Organizer._xx_x_xx_xx____xxxxxxxx_);
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        ScrollRectToVisible(RectExtensions.GetCGRect(rect));
                        // The cache is set to the requested rect, not re-read from AppKit, so it
                        // may differ from the true visible area until the next UpdateVisibleRect.
                        _visibleRect = rect;
                    }
                    else
                    {
                        Log._xxxx_xx_x_x__x_x(Decode("", "$Ñ®ù\u0006ÚTG") + rect);
                    }
                }
                catch (Exception)
                {
                    Log._xxxx_xx_x_x__x_x(
                        Decode(
                            "DsuM[YYYe)+9\u0004\u0018\u001B\u001F\u0012ê«û÷\u0080ìËÏÝ\u0094¸°¨¯\u0083\u009F¢\u0092f}?]qUXF^\u0014 #><\t\t]ZÓíìâ§\u0084",
                            "±Ãm*`OhîÛ+Á")
                        + rect);
                }
            });
        }

        /// <summary>
        /// The only place that reads VisibleRect from AppKit; mouse handlers, the scroll observer,
        /// setup and SetHeight all call it.
        /// </summary>
        public void UpdateVisibleRect()
        {
            var visibleRect = VisibleRect();
            _visibleRect = RectExtensions.GetSKRect(visibleRect);
        }

        /// <summary>
        /// Returns the cache without querying AppKit, so callers see the value from the last
        /// refresh.
        /// </summary>
        public SKRect GetVisibleRect()
        {
            return _visibleRect;
        }

        /// <summary>
        /// Height of the scroll view when there is one, otherwise of this view itself.
        /// </summary>
        public float __xxxx__xx_x___x__xx_x__
        {
            get
            {
                if (ParentScrollView != null)
                {
                    return (float)ParentScrollView.Bounds.Height;
                }

                return (float)base.Bounds.Height;
            }
        }

        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs> EditorResized;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs> EditorMouseDown;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs> EditorMouseUp;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.MagnifyEventArgs> EditorMagnified;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.ModifierKeysEventArgs> ModifierKeysChanged;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs> EditorKeyDown;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.LinkEventArgs> LinkClicked;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.WordClickEventArgs> WordClicked;
        public event EventHandler<Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs> EditorMouseMoved;
        /// <summary>
        /// Raised by KeyDown in place of normal key handling while the organizer's flag for it is
        /// set.
        /// </summary>
        public event EventHandler _x_xxxxx__x_xx__xx___xx_;

        /// <summary>
        /// Runs asynchronously on the main thread; the width stays as it is and only the height
        /// changes.
        /// </summary>
        public void SetHeight(float height)
        {
            BeginInvokeOnMainThread(() =>
            {
                SetFrameSize(new CGSize(Frame.Width, height));
                UpdateVisibleRect();
                // Raised even when SetFrameSize returned early on an unchanged size.
                EditorResized?.Invoke(this,
                    new Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs((float)Frame.Width, height));
            });
        }

        /// <summary>
        /// Input methods place their candidate windows from this rect, so it is converted from view
        /// to window to screen coordinates.
        /// </summary>
        [Export("firstRectForCharacterRange:actualRange:")]
        public CGRect GetFirstRect(NSRange range, out NSRange actualRange)
        {
            var position = Organizer.Document.__xxx_xx_xxxx_x____x__(range.Location);
            var characterBounds = Organizer.GetPositionRect(position);
            var screenRect = ConvertRectToView(RectExtensions.GetCGRect(characterBounds), null);

            screenRect = Window.ConvertRectToScreen(screenRect);

            var index = Organizer.Document.____xxx__xx_x_x___xx____(position);

            // Only the first character's rect is returned, so actualRange always has length 1
            // whatever length was asked for.
            actualRange = new NSRange((nint)index, 1);

            return screenRect;
        }

        /// <summary>
        /// Returns plain text without attributes; actualRange is rebuilt from the converted
        /// positions rather than copied from the request.
        /// </summary>
        [Export("attributedSubstringForProposedRange:actualRange:")]
        public NSAttributedString GetAttributedSubstring(NSRange range, out NSRange actualRange)
        {
            var start = Organizer.Document.__xxx_xx_xxxx_x____x__(range.Location);
            var end = Organizer.Document.__xxx_xx_xxxx_x____x__(range.Location + range.Length);
            var text = Organizer.Document.GetText(start, end, false);

            var attributedText = new NSAttributedString(text);

            var startIndex = Organizer.Document.____xxx__xx_x_x___xx____(start);
            var endIndex = startIndex + Organizer.Document.GetLength(start, end);

            actualRange = new NSRange((nint)startIndex, (nint)(endIndex - startIndex));

            return attributedText;
        }

        /// <summary>
        /// The input context turns editing keys it does not insert as text into selectors, and each
        /// recognized one maps to an organizer call.
        /// </summary>
        [Export("doCommandBySelector:")]
        void DoCommandBySelector(Selector selector)
        {
            switch (selector.Name)
            {
                case "moveToBeginningOfParagraph:":
                    // The paragraph-boundary selectors map to line start and end, the same targets
                    // Home and End use.
                    Organizer.MoveCaret(CaretNavigation.LineStart, false, true);
                    break;
                case "moveToBeginningOfParagraphAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.LineStart, true, true);
                    break;
                case "moveBackward:":
                    Organizer.MoveCaret(CaretNavigation.Left, false, true);
                    break;
                case "moveBackwardAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.Left, true, true);
                    break;
                case "deleteForward:":
                    Organizer.Delete(false, false, false);
                    break;
                case "moveToEndOfParagraph:":
                    Organizer.MoveCaret(CaretNavigation.LineEnd, false, true);
                    break;
                case "moveToEndOfParagraphAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.LineEnd, true, true);
                    break;
                case "moveForward:":
                    Organizer.MoveCaret(CaretNavigation.Right, false, true);
                    break;
                case "moveForwardAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.Right, true, true);
                    break;
                case "deleteBackward:":
                    Organizer.Delete(true, false, false);
                    break;
                case "centerSelectionInVisibleArea:":
                    Organizer.CenterSelectionInVisibleArea(GetVisibleRect().Height);
                    break;
                case "moveDown:":
                    Organizer.MoveCaret(CaretNavigation.Down, false, true);
                    break;
                case "moveDownAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.Down, true, true);
                    break;
                case "insertNewlineIgnoringFieldEditor:":
                    Organizer.InsertText(Decode("F", ""), out _, false);
                    break;
                case "moveUp:":
                    Organizer.MoveCaret(CaretNavigation.Up, false, true);
                    break;
                case "moveUpAndModifySelection:":
                    Organizer.MoveCaret(CaretNavigation.Up, true, true);
                    break;
                case "transpose:":
                    Organizer.Transpose();
                    break;
                // These two are ignored on purpose and not logged; any selector not listed above
                // is logged with its name.
                case "cancelOperation:":
                case "noop:":
                    break;
                default:
                    Log._xxxx_xx_x_x__x_x(
                        Decode(
                                "@mH\\L^\u001D7?3-\u0005\n\u000B\u001B\u0008£îøü¿ÈÂÀ\u009Bª¨¾³²\u0080Ì\u0080\u009FnlscqW\u000C", 
                                "ËØtù\u0015ö\u0015}Ñ6ô")
                            + selector.Name);
                    break;
            }
        }

        /// <summary>
        /// Commits text from the keyboard or an input method, either replacing the marked text and
        /// selection or replacing an explicit range given as a document index.
        /// </summary>
        [Export("insertText:replacementRange:")]
        public void InsertText(NSObject insertString, NSRange replacementRange)
        {
            string text;
            if (insertString is NSAttributedString attributedString)
            {
                text = attributedString.Value;
            }
            else if (insertString is NSString)
            {
                text = insertString.ToString();
            }
            else
            {
                // Only NSAttributedString and NSString are accepted; any other object throws
                // before anything is inserted.
                throw new Exception(Decode("\u001F?='\u0016\u0008\u0017\u000Fçí°øüÏÉÐÎá¼¶¦¸Ä\u0082\u009CÙRm{[|V@W]\u0014\"6!", ""));
            }

            // A string equal to the last dropped text is skipped within one second of the last
            // drop: dropping "abc" at 0 s and receiving "abc" at 0.4 s inserts nothing, while at
            // 1.2 s it inserts.
            if (text == _lastDroppedText)
            {
                var elapsed = DateTime.UtcNow - _lastDropTime;
                if (elapsed.TotalSeconds < 1d)
                {
                    return;
                }
            }

            // The organizer may rewrite the text before insertion, so every later step uses the
            // returned string.
            text = Organizer.____x_xxxx_x__xxxxxx__x(text, out _);

            if (replacementRange.Location == _notFound)
            {
                // Selecting the marked range first makes the committed text replace the
                // composition instead of landing next to it.
                if (Organizer.Selection.HasMarkedText)
                {
                    Organizer.SetSelection(Organizer.Selection.MarkedStart,
                        Organizer.Selection.MarkedEnd, false);
                }

                Organizer.InsertText(text, out _, false);
                return;
            }

            // An explicit range is an index and a length; the end is reached by offsetting the
            // start position by that length.
            var start = Organizer.Document.__xxx_xx_xxxx_x____x__(replacementRange.Location);
            var end = Organizer.Document.OffsetPosition(start, (int)replacementRange.Length, true);
            Organizer.ReplaceText(text, start, end, out _, false);
        }

        /// <summary>
        /// An empty list tells the input system that marked text may carry no attributes.
        /// </summary>
        [WelreLio._x_x_x_xx____xx__x_xx___.UmbraPreserve]
        public NSString[] ValidAttributesForMarkedText
        {
            [Export("validAttributesForMarkedText")]
            get
            {
                return new NSString[0];
            }
        }

        /// <summary>
        /// Inserts the composition, then sets the selection relative to where the composition
        /// starts and marks the inserted span as marked text.
        /// </summary>
        [Export("setMarkedText:selectedRange:replacementRange:")]
        public void SetMarkedText(NSObject markedString, NSRange selectedRange, NSRange replacementRange)
        {
            string text;
            if (markedString is NSAttributedString attributedString)
            {
                text = attributedString.Value;
            }
            else if (markedString is NSString)
            {
                text = markedString.ToString();
            }
            else
            {
                throw new Exception(Decode("\u001E<<\u0018\u0017\u000B\u0016\u0008æî±÷ýÌÈ×Ïâ½©§»Å\u0085\u009DÚQldZ\u007FWGV^\u0015-7\"", ""));
            }

            Ixlerio.TextModel.TextPosition start;
            if (replacementRange.Location == _notFound)
            {
                // The start is taken before inserting: the old marked start when composition is
                // under way, otherwise the selection start.
                start = Organizer.Selection.HasMarkedText
                    ? Organizer.Selection.MarkedStart
                    : Organizer.Selection.Start;
                if (Organizer.Selection.HasMarkedText)
                {
                    Organizer.SetSelection(Organizer.Selection.MarkedStart,
                        Organizer.Selection.MarkedEnd, false);
                }
                Organizer.InsertText(text, out _, false);
            }
            else
            {
                start = Organizer.Document.__xxx_xx_xxxx_x____x__(replacementRange.Location);
                var end = Organizer.Document.OffsetPosition(start, (int)replacementRange.Length, true);
                Organizer.ReplaceText(text, start, end, out _, false);
            }

            // selectedRange is relative to the marked text: inserting "abc" at position P with a
            // selectedRange of (2, 1) selects P+2 to P+3.
            var selectionStart = Organizer.Document.OffsetPosition(start, (int)selectedRange.Location, true);
            var selectionEnd = Organizer.Document.OffsetPosition(selectionStart, (int)selectedRange.Length, true);
            Organizer.SetSelection(selectionStart, selectionEnd, false);
            // The marked range covers the whole inserted string, so "abc" at P is marked from P to
            // P+3.
            Organizer.SetMarkedRange(start,
                Organizer.Document.OffsetPosition(start, text.Length, true));
        }

        [Export("unmarkText")]
        public void UnmarkText()
        {
            Organizer.UnmarkText();
        }

        [WelreLio._x_x_x_xx____xx__x_xx___.UmbraPreserve]
        public bool HasMarkedText
        {
            [Export("hasMarkedText")]
            get
            {
                return Organizer.Selection.HasMarkedText;
            }
        }

        [WelreLio._x_x_x_xx____xx__x_xx___.UmbraPreserve]
        public NSRange SelectedRange
        {
            [Export("selectedRange")]
            get
            {
                // The selection becomes an index plus the length between its two positions, the
                // form AppKit expects.
                var startIndex = Organizer.Document.____xxx__xx_x_x___xx____(Organizer.Selection.Start);
                var endIndex = startIndex + Organizer.Document.GetLength(
                    Organizer.Selection.Start,
                    Organizer.Selection.End);
                return new NSRange((nint)startIndex, (nint)(endIndex - startIndex));
            }
        }

        [WelreLio._x_x_x_xx____xx__x_xx___.UmbraPreserve]
        public NSRange MarkedRange
        {
            [Export("markedRange")]
            get
            {
                // With no composition the answer is the not-found location with length 0;
                // otherwise the positions become an index and a length as in SelectedRange.
                if (!Organizer.Selection.HasMarkedText)
                {
                    return new NSRange(_notFound, 0);
                }

                var startIndex = Organizer.Document.____xxx__xx_x_x___xx____(Organizer.Selection.Start);
                var endIndex = startIndex + Organizer.Document.GetLength(
                    Organizer.Selection.Start,
                    Organizer.Selection.End);
                return new NSRange((nint)startIndex, (nint)(endIndex - startIndex));
            }
        }

        /// <summary>
        /// The point arrives in screen coordinates and is converted to window and then to view
        /// coordinates before the organizer looks up the text position.
        /// </summary>
        [Export("characterIndexForPoint:")]
        public nuint GetCharacterIndex(CGPoint point)
        {
            point = Window.ConvertPointFromScreen(point);
            point = ConvertPointFromView(point, null);
            var position = Organizer.GetPositionAt(new SKPoint((float)point.X, (float)point.Y), true);
            return (nuint)Organizer.Document.____xxx__xx_x_x___xx____(position);
        }

        /// <summary>
        /// Every path returns true: a subscriber can claim the link, otherwise prefixed links go to
        /// the organizer and external URLs go to the system.
        /// </summary>
        public bool _x_x___xx__________xxxxx(string link, float x, float y,
            Ixlerio.TextModel.TextPosition position, bool isHover)
        {
            var linkArgs = new Ixlerio._x_xx___x_xxx_x_x___xxx_.LinkEventArgs(link,
                x, y, position,
                isHover);
            LinkClicked?.Invoke(this, linkArgs);
            // Subscribers run first, so a handler that sets Handled overrides both the internal
            // and external handling.
            if (linkArgs.Handled)
            {
                return true;
            }
            if (String.IsNullOrEmpty(link))
            {
                return true;
            }

            // Links whose first character matches the prefix produced by Decode have that
            // character removed and are passed to Organizer.OpenUrl.
            if (link.StartsWith(Decode("\u0016", "/Z\t¢ú\u0081uv1")))
            {
                var URL = link.Substring(1);
                Organizer.OpenUrl(URL);
                return true;
            }

            // Links that are not absolute http, https or mailto URIs are not opened, but still
            // count as handled.
            if (!IsExternalLink(link, out var externalUri))
            {
                return true;
            }

            try
            {
                // UseShellExecute hands the URI to the system so it opens in the default handler;
                // a failure is logged with the link and not rethrown.
                Process.Start(new ProcessStartInfo(externalUri.AbsoluteUri) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Log.
                    __xx_xxx_x_xxxxx__xxxx(
                        Decode(
                            "dA@P'j?7+F\u0002\u0004\u001Eì©üþðÎ\u008C", 
                                "") 
                        + link
                        + Decode(
                            "ñõÿ", "\u0086\t\u009A§þ¦") 
                        + ex);
            }

            return true;
        }

        /// <summary>
        /// A relative string such as "docs/page" fails TryCreate and returns false, and an absolute
        /// URI with any scheme other than the three listed also returns false.
        /// </summary>
        private static bool IsExternalLink(string link, out Uri uri)
        {
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
            {
                return false;
            }

            return uri.Scheme == Uri.UriSchemeHttp ||
                   uri.Scheme == Uri.UriSchemeHttps ||
                   uri.Scheme == Uri.UriSchemeMailto;
        }

        /// <summary>
        /// Returns whether a subscriber handled the click, so with no subscribers the answer is
        /// false.
        /// </summary>
        public bool _x__xx_x_x______x_xxxxxx(string text, float x, float y,
            Ixlerio.TextModel.TextPosition position, int clickCount)
        {
            var clickArgs = new Ixlerio._x_xx___x_xxx_x_x___xxx_.WordClickEventArgs(text,
                x, y, position, clickCount);
            WordClicked?.Invoke(this, clickArgs);

            return clickArgs.Handled;
        }

        /// <summary>
        /// Asynchronous: queues the action and returns at once; RunOnMainThread below waits for it
        /// to finish.
        /// </summary>
        public void BeginRunOnMainThread(System.Action action)
        {
            BeginInvokeOnMainThread(action);
        }

        public void RunOnMainThread(System.Action action)
        {
            InvokeOnMainThread(action);
        }

        /// <summary>
        /// Backing pixels per point of the window, falling back to 1 while the view has no window.
        /// </summary>
        public float __xxx__x_x_____x_x___xxx => (float)(Window?.BackingScaleFactor ?? 1f);

        public float _x____xxxx_x__x__x__x_x_ => 1.0f;

        /// <summary>
        /// Set to true at the end of setup, just before the organizer's first resize.
        /// </summary>
        public bool ___x_xxxx_xx___x__x___x_ { get; private set; }

        /// <summary>
        /// When true at setup time, the view takes focus as soon as setup finishes.
        /// </summary>
        public bool _x_x__xx_x_xx___x_xxx_x { get; set; }

        /// <summary>
        /// Context-menu callback: used when the click hits no misspelled word, and always when a
        /// target is given.
        /// </summary>
        public Ixlerio._x_xx___x_xxx_x_x___xxx_.ClickHandler __x_x__xx_____xx___x____ { get; set; }

        public bool _x_x___xxxx_xxx___xx___x { get; set; }

        /// <summary>
        /// Queued on the main thread, so callers on other threads do not touch AppKit; without a
        /// scroll view nothing changes.
        /// </summary>
        public void PrepareView()
        {
            BeginRunOnMainThread(() =>
            {
                if (ParentScrollView != null)
                {
                    ParentScrollView.BackgroundColor = NSColor.FromRgb(Organizer.____xx____xxxx_x_x__x_xx._xxxxx_x__xx_xxx_x_x.Red,
                        Organizer.____xx____xxxx_x_x__x_xx._xxxxx_x__xx_xxx_x_x.Green,
                        Organizer.____xx____xxxx_x_x__x_xx._xxxxx_x__xx_xxx_x_x.Blue);
                    NeedsDisplay = true;
                }
            });
        }

        /// <summary>
        /// Builds the right-click menu: spelling suggestions for a misspelled word when nothing is
        /// selected, else the custom click handler, else a cut, copy and paste menu.
        /// </summary>
        public void _x_xxx_x__x_xx_x_x_x_x_(float x, float y, Ixlerio.TextModel.TextPosition position, Ixlerio._x_xx___x_xxx_x_x___xxx_._xx__xxx__x___xxx_x__ target, string link)
        {
            // When this document check is true for the clicked position, no word is looked up and
            // the spelling menu cannot appear.
            var skipWordLookup = Organizer.Document.____xxx____xx__x_x____x_(
                position, position, false, false);

            if (target == null)
            {
                string misspelledWord = null;
                Ixlerio.TextModel.TextPosition wordStart = null, wordEnd = null;
                if (!skipWordLookup)
                {
                    misspelledWord = Organizer.Document.GetWordAt(position,
                        ref wordStart, ref wordEnd);
                }

                // The spelling menu needs a word, the organizer's misspelling check, and no
                // selection; it uses _spellChecker, which only GetSpellChecker sets.
                if (misspelledWord != null && Organizer._x__x_x_x___xxx_x_xxx(misspelledWord) && !Organizer.Selection.HasSelection)
                {
                    var suggestions = _spellChecker.GetGuesses(misspelledWord);
                    var menu = new NSMenu();

                    if (suggestions.Count > 0)
                    {
                        foreach (var suggestion in suggestions)
                        {
                            var suggestionItem = new NSMenuItem(suggestion,
                                (sender, args) =>
                                {
                                    // Each suggestion captures the word's start and end, so
                                    // choosing it replaces exactly that word.
                                    Organizer.ReplaceText(suggestion, wordStart,
                                        wordEnd, out _, false);
                                });
                            menu.AddItem(suggestionItem);
                        }
                    }
                    else
                    {
                        var noSuggestionsItem =
                            new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles._x____x____x___xxxx___x_,
                                (sender, args) => { })
                            {
                                // A menu item without an action is shown disabled, so the
                                // placeholder cannot be chosen.
                                Action = null
                            };
                        menu.AddItem(noSuggestionsItem);
                    }

                    menu.AddItem(NSMenuItem.SeparatorItem);

                    var ignoreItem = new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles.__xx__x_xxx__xxxx__x_x__,
                        (sender, args) =>
                        {
                            // Ignoring tells the checker and then makes the organizer refresh, so
                            // marks for this word can clear.
                            _spellChecker.IgnoreWord(misspelledWord);

                            Organizer.___x_xxxxx__xxxx_xx_x__x();
                        });

                    var learnItem = new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles._x___x___x___xx___x_xx,
                        (sender, args) =>
                        {
                            _spellChecker.LearnWord(misspelledWord);

                            // Learning also asks the document to update the clicked line, passing
                            // the current selection.
                            Organizer.Document._x____xxx__x__x_x_xx_x__(position.Line, ___xx_____x_x_xx___x_xx_.___xx_x_x_xxxx__x_,
                                Organizer.Selection);
                        });

                    menu.AddItem(ignoreItem);
                    menu.AddItem(learnItem);

                    menu.PopUpMenu(null,
                        new CGPoint(x, y), this);
                }
                else if (__x_x__xx_____xx___x____ != null)
                {
                    __x_x__xx_____xx___x____(x, y, position);
                }
                else
                {
                    var cutItem = new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles._____x_x_xxxxx___x_x__x,
                                  (sender, args) =>
                                  {
                                      _x_xxxx___xxx____x__xx_(IntPtr.Zero);
                                  });
                    var copyItem = new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles.___xx__x__xxx_xxx_xxxxx_,
                                  (sender, args) =>
                                  {
                                      __x_x_xxxxx_xx_xxx__x__x(IntPtr.Zero);
                                  });
                    var pasteItem = new NSMenuItem(Ixlerio._xx__xxx__xx___x_xx___xx.EditorMenuTitles._xxx____x_x___xx_____xx_,
                                  (sender, args) =>
                                  {
                                      __x_x__xx___x_xx_xx_x__x(IntPtr.Zero);
                                  });
                    // Without a selection, cut and copy are disabled; paste stays available.
                    if (!Organizer.Selection.HasSelection)
                    {
                        cutItem.Action = null;
                        copyItem.Action = null;
                    }


                    var editMenu = new NSMenu();

                    editMenu.AddItem(cutItem);
                    editMenu.AddItem(copyItem);
                    editMenu.AddItem(pasteItem);

                    editMenu.PopUpMenu(null, new CGPoint(x, y), this);

                }
            }
            else
            {
                __x_x__xx_____xx___x____?.Invoke(x, y, position);
            }
        }

        /// <summary>
        /// Exports the document to a PDF at a fixed relative path and, once the export completes,
        /// prints that file and deletes it.
        /// </summary>
        public void ___xx__xxx_x_x_x_x____x_(Ixlerio._x_xx___x_xxx_x_x___xxx_.IPrintSheet sheet, Ixlerio.___xxx________xx_xxx___.IPrintSettings printSettings)
        {
            var exporter = 
                Ixlerio._x_xx___x_xxx_x_x___xxx_
                    .PrintExporter._xxx__x_x_____x_x_x_x__x(
                        Organizer.Document);

            // When a sheet is given, the exporter is cast to the organizer base type and handed
            // the sheet before export starts.
            if (sheet != null)
            {
                ((Ixlerio._x_xx___x_xxx_x_x___xxx_.__xxxx_x____xxx____x__) exporter).
                    _xxxxx___xx__xxx_x_xx___(sheet, true);
            }

            var pdfPath = Decode("tbce1SXXVK/#3u\u0012\r\u0016", "{ú'b\u0089|");

            exporter.
                ____x_x________x_xx(
                    pdfPath,
                    null,
                    null,
                    printSettings, 75,
                    false,
                    (page, progress) =>
                    {
                        // Progress is multiplied by 100 before formatting, so 0.25 is logged as 25
                        // next to the page number.
                        Log.
                            __x__x__xx_xx_xx___xx__(
                                Decode("", 
                            "") 
                            + page 
                            + Decode("", 
                            "aÁ¹t¦\u008F¥\u009AjI") 
                            + (progress*100).ToString(Decode("ë\u009D", ""))
                            + Decode("+<", "Z÷WdaÔÇ\u0015"));
                    },
                    () =>
                    {
                        // Runs when export finishes, with the same path and settings, so the file
                        // exists before printing starts.
                        __x_xxx__x___x_x___xx__x(pdfPath, printSettings);
                    });
        }

        /// <summary>
        /// Queued on the main thread: loads the PDF, prints it through a temporary PdfView, then
        /// removes the view and deletes the file.
        /// </summary>
        public void __x_xxx__x___x_x___xx__x(string path, Ixlerio.___xxx________xx_xxx___.IPrintSettings printSettings)
        {
            BeginInvokeOnMainThread(
                () =>
                {
                    var pdfView = new PdfView();
                    // The path is resolved against the current working directory, the same base
                    // the export used for the relative name.
                    var fullPath = Path.GetFullPath(path);
                    var url = new Foundation.NSUrl(fullPath, false);
                    
                    pdfView.Document = new PdfDocument(url);
                    pdfView.AutoScales = true;
                    pdfView.DisplaysPageBreaks = false;
                    
                    AddSubview(pdfView);

                    var printInfo = new NSPrintInfo();                    
                    // The second argument asks PdfKit to rotate pages to fit the paper.
                    pdfView.Print(printInfo, true);

                    pdfView.RemoveFromSuperview();
                    pdfView.Dispose();

                    // The file is deleted only after Print returns, since the view reads the
                    // document while printing.
                    System.IO.File.Delete(fullPath);
                }
            );
        }
        
        /// <summary>
        /// Both frame-timer calls pass null as the second argument, so a handler is registered and
        /// removed with the same pair.
        /// </summary>
        public void RegisterFrameHandler(EventHandler handler)
        {
            LorroTo.FrameTimer.Register(handler, null);
        }

        public void UnregisterFrameHandler(EventHandler handler)
        {
            LorroTo.FrameTimer.Unregister(handler, null);
        }

        /// <summary>
        /// Grows linearly with level: level 3 gives three times the per-level setting, and level 0
        /// gives 0.
        /// </summary>
        public float _____x_xxxxx_xx_x_x___x_(float fontSize, int level)
        {
            return level*EditorDrawingSettings.____x__x_x_xx__xx_xx_x;
        }

        /// <summary>
        /// The methods from here to the end pass straight through to ClipboardHelper, using the
        /// general pasteboard.
        /// </summary>
        public void _x_x_xx_x___xx_____x_xxx(string text)
        {
            ClipboardHelper.SetText(text);
        }

        public void __x__xx_xxxxx__x_x___xx_(List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> items, string text, string html, string rtf, SKBitmap image)
        {
            ClipboardHelper.SetContent(items, text, html, rtf,
                image);
        }

        public List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> __x__xx_x_x__x_xx_xxxxx()
        {
            return ClipboardHelper.GetItems();
        }

        public string __x__x__xxxxx_x____xxxx_()
        {
            return ClipboardHelper.GetHtml();
        }

        public string __x____x__xx_x____xx_()
        {
            return ClipboardHelper.GetText();
        }

        /// <summary>
        /// The URL flag that GetFiles reports is discarded here.
        /// </summary>
        public string[] ___xxx___x_x__x_x_x___x()
        {
            return ClipboardHelper.GetFiles(out _);
        }

        public SKBitmap _xxxx_x_xx_x_xxxxxx_____()
        {
            return ClipboardHelper.GetImage();
        }

        public bool _xxx_xx____xxxx_xx_x_x__()
        {
            return ClipboardHelper.HasItems();
        }

        public bool __x____xx_xx__x_x__x_()
        {
            return ClipboardHelper.HasFiles();
        }

        public bool _x____xxx_xxxx_xxx____x()
        {
            return ClipboardHelper.HasImage();
        }

        public bool _x__xx______x__xxx_x_x_x()
        {
            return ClipboardHelper.HasText();
        }

        public bool ____x__xxx______xx__x()
        {
            return ClipboardHelper.HasHtml();
        }

    }

}
