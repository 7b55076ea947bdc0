/*
 * Hosts a text editor inside an AppKit view: a single organizer, chosen by the constructor's kind
 * argument, holds the document, and this view passes it mouse, keyboard, input-method
 * (INSTextInputClient), drag-and-drop, clipboard and context-menu input. The view also hands out
 * canvas subviews from a static pool shared by all instances under one lock, and tracks focus by
 * combining its first-responder state with its window's key state. Construct it first, then call
 * the setup method once it sits inside a scroll view so scroll notifications and sizing are wired,
 * and call the teardown method before discarding it to remove observers and return canvases. Every
 * coordinate is in the view's flipped space, with y growing downward, and is handed to the
 * organizer as floats or SKPoints.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CoreGraphics;
using Foundation;
using AppKit;
using ObjCRuntime;
using PdfKit;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.__xxxx_xxx_x_x_x___x_x;


namespace Ixlerio.MacSupport
{
	public class _x_xx__x_x___xxx_x_x___ : NSView, IIxlerioWrapperView, INSTextInputClient {
		/// <summary>
		/// Static logger shared by every instance; it records warnings for unknown editor commands
		/// and scroll failures, and errors for link and window-observer failures.
		/// </summary>
		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger log = _xx_x_x__xxx____x_x__.GetLogger( Decode( "v!13w-\u0006\r[7æððÏíÇÝÄÞ°\u009F¹²©", "" ) );
		/// <summary>
		/// Built in the constructor with this view as its owner; the paste, copy and cut actions
		/// are routed to it.
		/// </summary>
		private _xxxx_xx_x__x______xxx__	clipboard;
		/// <summary>
		/// Created lazily by the spell-checker accessor near the end of the class; the spelling
		/// branch of the context menu reads this field directly, so the accessor must have run
		/// before that menu is shown.
		/// </summary>
		private PlatformSpellChecker	spellChecker;

		/// <summary>
		/// Shared by every instance and guarded by poolLock; a view taken from here is rebound to
		/// the requesting host in TakeFromPool before it is used.
		/// </summary>
		private static List<IMacIxlerioCanvasView>	canvasViewPool = new List<IMacIxlerioCanvasView>();

		private static object						poolLock = new object();
		/// <summary>
		/// Each constructor copies the static counter and then increments it, so instances get 0,
		/// 1, 2 and so on in construction order.
		/// </summary>
		private readonly int						instanceId;
		private static int							instanceCount;
		
		/// <summary>
		/// Pasteboard types registered for drops; GetDefaultDragOperation also checks an incoming
		/// drag against this same list before it offers Copy.
		/// </summary>
		private static String[]						draggedTypes = { NSPasteboard.NSPasteboardTypeFileUrl
																	   , NSPasteboard.NSPasteboardTypeString
																	   , NSPasteboard.NSPasteboardTypePNG
																	   , NSPasteboard.NSPasteboardTypeTIFF
																	   , ClipboardHelper.ExternalDataPasteboardType };

		/// <summary>
		/// Together with lastDropTime, lets InsertText skip a string identical to the last dropped
		/// text if it arrives within one second of the drop.
		/// </summary>
		private static string						lastDroppedText;
		private static DateTime						lastDropTime;
		
		/// <summary>
		/// Last view given focus through the focus method; that method resigns this view before
		/// another instance takes focus.
		/// </summary>
		private static _x_xx__x_x___xxx_x_x___     focusedView;
		private NSWindow						observedWindow;
		private bool							isFirstResponder;
		private bool							isWindowKey;
		/// <summary>
		/// Cached visible area in view coordinates, refreshed on scroll, drag, move and resize and
		/// returned by the visible-rect accessor.
		/// </summary>
		private SKRect							visibleRect;
		/// <summary>
		/// Target size of the shared pool: FillPool tops the static pool up to this many views, so
		/// only the first instance creates all 20 and later ones replace only views taken out.
		/// </summary>
		private readonly int						poolSize = 20;
		/// <summary>
		/// Canvas views this instance has taken out and added as subviews; teardown moves all of
		/// them back to the shared pool.
		/// </summary>
		private List<IMacIxlerioCanvasView>			activeCanvasViews = new List<IMacIxlerioCanvasView>();
		/// <summary>
		/// AppKit marks a missing replacement or marked range with NSNotFound, which on 64-bit
		/// equals long.MaxValue; the text-input methods compare range locations against this value.
		/// </summary>
		private readonly nint						notFound = (nint) long.MaxValue;
		/// <summary>
		/// Observer tokens returned by the setup method and passed to RemoveObserver during
		/// teardown.
		/// </summary>
		private NSObject						boundsObserver;
		private NSObject						frameObserver;

		/// <summary>
		/// Runs once before any instance exists and installs LoadFallbackImage as the
		/// image-decoding delegate of another type, so that type can turn streams into bitmaps
		/// through AppKit.
		/// </summary>
		static _x_xx__x_x___xxx_x_x___() {
			_x______xx__xxxxx____xx_._x_xxx__x_x__x_x_xx__xxx = LoadFallbackImage;
		}

		/// <summary>
		/// Rewinds first because the caller may already have read part of the stream, so the stream
		/// must be seekable; the data is decoded by NSImage and then converted to an SKBitmap.
		/// </summary>
		private static SKBitmap LoadFallbackImage( Stream stream ) {
			stream.Seek( 0, SeekOrigin.Begin );
			return NSImage.FromStream( stream ).ToSKBitmap();
		}

		/// <summary>
		/// Holds the lock for the whole top-up so two instances constructed at once cannot both add
		/// views past the limit.
		/// </summary>
		private void FillPool() {
			lock ( poolLock ) {
				while ( canvasViewPool.Count < poolSize ) {
					canvasViewPool.Add( CreateCanvasView() );
				}
			}
		}

		/// <summary>
		/// A static flag picks between two canvas implementations; both start at 100 by 100 and get
		/// their real size later through the viewport method.
		/// </summary>
		private IMacIxlerioCanvasView CreateCanvasView() {
			if ( _x_x_____xx__xx_x____x_x._xx__x_x__xxxx____x_x___ ) {
				return new _xx_x_____x_x___x_x_x_xx( new CGRect( 0, 0, 100, 100 ), this );
			}
			return new _xxxxx_x__xxxxxx__x__(new CGRect(0, 0, 100, 100), this);
		}
		
		/// <summary>
		/// The caller must already have detached the view from its superview, as the public release
		/// method does before calling here.
		/// </summary>
		private void ReturnToPool( IMacIxlerioCanvasView	canvasView ) {
			lock ( poolLock ) {
				activeCanvasViews.Remove( canvasView );
				canvasViewPool.Add( canvasView );
			}
		}

		/// <summary>
		/// Takes the first active view until the list is empty; RemoveFromSuperview runs
		/// synchronously on the main thread because AppKit view hierarchy changes belong there, and
		/// the lambda captures the loop-local variable so each call detaches its own view.
		/// </summary>
		private void ReleaseAllCanvasViews()  {
			lock ( poolLock ) {
				while ( activeCanvasViews.Count > 0 ) {
					IMacIxlerioCanvasView	canvasView = activeCanvasViews[0];

					__xxxx_x__xxx_x_xxxx_( () => {
							canvasView.RemoveFromSuperview();
						} );

					activeCanvasViews.Remove( canvasView );
					canvasViewPool.Add( canvasView );
				}
			}
		}

		/// <summary>
		/// Never waits for a free view: an empty pool just creates a new one. The view is recorded
		/// as active, rebound to this host and given the sheet it will draw.
		/// </summary>
		private IMacIxlerioCanvasView TakeFromPool(IIxlerioSheet sheet) {
			lock ( poolLock ) {
				IMacIxlerioCanvasView		canvasView;
				if (canvasViewPool.Count == 0) {
					canvasView = CreateCanvasView();
				}
				else {
					canvasView = canvasViewPool[0];
					canvasViewPool.Remove(canvasView);
				}
				activeCanvasViews.Add(canvasView);
				canvasView.__xxx__x_xx__xx_____x__x(this);
				canvasView.___x_x____xx__xx__x___x = sheet;
				return canvasView;
			}
		}

		/// <summary>
		/// Each of the five kinds builds a different organizer with this view as its host; nearly
		/// every other member goes through that organizer, so it has to exist before input arrives.
		/// </summary>
		public _x_xx__x_x___xxx_x_x___( _x_xxxx_xxx_xx_______x kind, CGRect frame ) : base( frame ) {
			clipboard = new _xxxx_xx_x__x______xxx__( this );
			instanceId = instanceCount++;
			switch ( kind ) {
				case _x_xxxx_xxx_xx_______x.Standard:
					_xxx_x__x____xxxx_xx_xx_ = new __x_xx_xxxxxxxx_xxxxxxx( this );
					break;
				case _x_xxxx_xxx_xx_______x.Outline:
					_xxx_x__x____xxxx_xx_xx_ = new _x_____x_xxxx__x_x__( this );
					break;
				case _x_xxxx_xxx_xx_______x.Label:
					_xxx_x__x____xxxx_xx_xx_ = new _xx__x__x__xx__x_x_x_x( this );
					break;
				case _x_xxxx_xxx_xx_______x.Search:
					_xxx_x__x____xxxx_xx_xx_ = new ____xxx_xxx_xx_x__xxx_xx( this );
					break;
				case _x_xxxx_xxx_xx_______x.Plain:
					_xxx_x__x____xxxx_xx_xx_ = new _x__x___x_xxxxxxxxx_xx_( this );
					break;
			}
			// Without this registration AppKit never calls the dragging methods below for these
			// pasteboard types.
			RegisterForDraggedTypes( draggedTypes );
			FillPool();
		}

		/// <summary>
		/// The drag flag stays true until DraggingEnded clears it, so the organizer can tell when a
		/// drag is hovering over the view.
		/// </summary>
		public override NSDragOperation DraggingEntered( NSDraggingInfo info ) {
			__x___xxx_x_x_x_x__x_x__ = true;
			return GetDragOperation( info );
		}

		public override void DraggingEnded( NSDraggingInfo info ) {
			__x___xxx_x_x_x_x__x_x__ = false;
		}

		/// <summary>
		/// AppKit reports magnification as a change relative to 1, so 0.1 becomes a scale of 1.1
		/// and -0.2 becomes 0.8; one event is raised per gesture step.
		/// </summary>
		public override void MagnifyWithEvent( NSEvent theEvent ) {
			base.MagnifyWithEvent( theEvent );
			float	magnification = (float) theEvent.Magnification;
			float	scale = 1f + magnification;
			__xx__xxx__x___x__xx__xx?.Invoke( this, new _xxxx_x__x_x_xxx_xxx_xxx( scale ) );
		}

		/// <summary>
		/// Offers Copy only when the pasteboard carries at least one registered type and the source
		/// allows copying; in every other case the drop is refused.
		/// </summary>
		private NSDragOperation GetDefaultDragOperation( NSDraggingInfo info ) {
			NSDragOperation		mask = info.DraggingSourceOperationMask;
			if ( info.DraggingPasteboard.Types.Any( type => draggedTypes.Contains( type ) ) && ( mask & NSDragOperation.Copy ) != 0 ) {
				return NSDragOperation.Copy;
			}
			return NSDragOperation.None;
		}

		public override NSDragOperation DraggingUpdated( NSDraggingInfo info ) {
			return GetDragOperation( info );
		}

		/// <summary>
		/// Makes the same organizer call the Escape key makes once the drag leaves the view.
		/// </summary>
		public override void DraggingExited( NSDraggingInfo info ) {
			_xxx_x__x____xxxx_xx_xx_.___x_xxx_xxxxxxxx__xxxx_();
		}

		/// <summary>
		/// Converts the window location to flipped view coordinates. If the organizer supplies its
		/// own drag handler and that handler claims the drag, its effect is mapped to the matching
		/// AppKit operation, with anything unmapped refused. If not, the organizer is told the
		/// pointer position and the default rule decides.
		/// </summary>
		private NSDragOperation GetDragOperation( NSDraggingInfo info ) {
			CGPoint		point = info.DraggingLocation;
			point = ConvertPointFromView( point, null );
			_x_xx__x__x__xxx___xxxxx	effect = _x_xx__x__x__xxx___xxxxx.None;
			if ( _xxx_x__x____xxxx_xx_xx_._x_x_xx_xxx___xxxx__x__ != null
			     && _xxx_x__x____xxxx_xx_xx_._x_x_xx_xxx___xxxx__x__( info,
			                                                        _xxx_x__x____xxxx_xx_xx_._xxxxx_x_x_x_x_x___x_( new SKPoint( (float) point.X, (float) point.Y ), true ),
			                                                        (float) point.X, (float) point.Y, ref effect ) ) {
				switch ( effect ) {
					case _x_xx__x__x__xxx___xxxxx.Copy:
						return NSDragOperation.Copy;
					case _x_xx__x__x__xxx___xxxxx.Move:
						return NSDragOperation.Move;
					case _x_xx__x__x__xxx___xxxxx.Link:
						return NSDragOperation.Link;
					default:
						return NSDragOperation.None;
				}
			}
			_xxx_x__x____xxxx_xx_xx_.______x_xx_xxxx__x__x___( (float) point.X, (float) point.Y );
			return GetDefaultDragOperation( info );
		}

		/// <summary>
		/// Drop order: the organizer's custom handler, then an organizer check that can take the
		/// drop, then files, images and finally text. Returning false when nothing matched tells
		/// AppKit the drop was rejected.
		/// </summary>
		public override bool PerformDragOperation( NSDraggingInfo info ) {
			if ( _xxx_x__x____xxxx_xx_xx_.__xxxx___xx_xx___x_xx___ != null && _xxx_x__x____xxxx_xx_xx_.__xxxx___xx_xx___x_xx___( info ) ) {
				return true;
			}
			if ( _xxx_x__x____xxxx_xx_xx_._x_____xx__x_____x_x_x__() ) {
				return true;
			}

			NSPasteboard	pasteboard = info.DraggingPasteboard;
			// Stamped before anything is inserted so that an InsertText call triggered by the same
			// drop sees a fresh time.
			lastDropTime = DateTime.UtcNow;
			if ( ClipboardHelper.HasFiles( pasteboard, _xxx_x__x____xxxx_xx_xx_.___x__x_x_xxxxxxxx__xx_x ) ) {
				bool		isSingle;
				string[]	files = ClipboardHelper.GetFiles( out isSingle, pasteboard, _xxx_x__x____xxxx_xx_xx_.___x__x_x_xxxxxxxx__xx_x );
				foreach ( string file in files ) {
					_xxx_x__x____xxxx_xx_xx_._xx______x__xxxx__xxxxx( file, false );
					// With several files a fixed separator follows every path, the last included;
					// three files give path, separator, path, separator, path, separator, while a
					// single file gets none.
					if ( files.Length > 1 ) {
						_xxx_x__x____xxxx_xx_xx_._xx______x__xxxx__xxxxx( Decode( "\u0089", "" ), false );
					}
				}
				return true;
			}
			// Images are inserted only when the organizer's flag allows them; if not, the drop
			// falls through to the text check.
			if ( ClipboardHelper.HasImage( pasteboard ) && _xxx_x__x____xxxx_xx_xx_.__x___xxx___x________xx_ ) {
				SKBitmap	bitmap = ClipboardHelper.GetImage( pasteboard );
				_xxx_x__x____xxxx_xx_xx_._xx______x__xxxx__xxxxx( bitmap );
				return true;
			}
			if ( ClipboardHelper.HasText( pasteboard ) ) {
				string		text = ClipboardHelper.GetText( pasteboard );
				if ( !string.IsNullOrEmpty( text ) ) {
					_xxx_x__x____xxxx_xx_xx_._xx______x__xxxx__xxxxx( text, false );
					// Only non-empty text is recorded, and the method returns true even when the
					// pasteboard text was empty.
					lastDroppedText = text;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// These accessors take an untyped argument so the organizer can stay platform neutral;
		/// each casts it to NSDraggingInfo, which throws for any other type.
		/// </summary>
		public bool _xxx_xxxxx___x_x_xxx( object info ) {
			return ClipboardHelper.HasImage( ( (NSDraggingInfo) info ).DraggingPasteboard );
		}

		public SKBitmap _____x___xxxxxxx__x_x_x( object info ) {
			NSPasteboard	pasteboard = ( (NSDraggingInfo) info ).DraggingPasteboard;
			if ( ClipboardHelper.HasImage( pasteboard ) ) {
				return ClipboardHelper.GetImage( pasteboard );
			}
			return null;
		}

		public bool ___xxxx_xxx____x______x( object info ) {
			return ClipboardHelper.HasFiles( ( (NSDraggingInfo) info ).DraggingPasteboard, _xxx_x__x____xxxx_xx_xx_.___x__x_x_xxxxxxxx__xx_x );
		}

		/// <summary>
		/// When no files are present the out flag is set to false and null is returned.
		/// </summary>
		public string[] _x___xx_xxx_x_xxx____x__( object info, out bool isSingle ) {
			NSPasteboard	pasteboard = ( (NSDraggingInfo) info ).DraggingPasteboard;
			if ( ClipboardHelper.HasFiles( pasteboard, _xxx_x__x____xxxx_xx_xx_.___x__x_x_xxxxxxxx__xx_x ) ) {
				return ClipboardHelper.GetFiles( out isSingle, pasteboard, _xxx_x__x____xxxx_xx_xx_.___x__x_x_xxxxxxxx__xx_x );
			}
			isSingle = false;
			return null;
		}

		public bool _xx_xx___x__xx_xxx__xx( object info ) {
			return ClipboardHelper.HasText( ( (NSDraggingInfo) info ).DraggingPasteboard );
		}

		public string ____x_x___x_x_x_x_x__( object info ) {
			NSPasteboard	pasteboard = ( (NSDraggingInfo) info ).DraggingPasteboard;
			if ( ClipboardHelper.HasText( pasteboard ) ) {
				return ClipboardHelper.GetText( pasteboard );
			}
			return null;
		}

		/// <summary>
		/// Teardown: removes both scroll observers, returns every canvas view to the shared pool
		/// and clears the subscribers of five of the nine events.
		/// </summary>
		public void _xxx_x_x__x___x__xxx__x() {
			if ( boundsObserver != null ) {
				NSNotificationCenter.DefaultCenter.RemoveObserver( boundsObserver );
			}
			if ( frameObserver != null ) {
				NSNotificationCenter.DefaultCenter.RemoveObserver( frameObserver );
			}
			ReleaseAllCanvasViews();
			___x_x_xx_x_xxx_xxx_ = null;
			___x__x______x_xx_xxxxxx = null;
			_xx_xx_xx__xxx_xxx____xx = null;
			__x_x__xxxx_____xxxx_x_x = null;
			______x_xx_xxx_xxx___x__ = null;
		}

		/// <summary>
		/// Setup, called once the view sits in its scroll view: it turns on the clip view's bounds
		/// and frame notifications so scrolling and resizing reach the notification handler. It
		/// then caches the visible rect, applies the background colour, marks the view ready and
		/// tells the organizer its size, and takes focus if the auto-focus property is set.
		/// </summary>
		public void __xx___x_xxx_xxx__x_xxx() {
			_x_x_____xx__xx_x____x_x._xxxx_x__xx_xxxx__x__xxx = false;
			if ( ScrollView != null ) {
				ScrollView.ContentView.PostsBoundsChangedNotifications = true;
				ScrollView.ContentView.PostsFrameChangedNotifications = true;
				boundsObserver = NSNotificationCenter.DefaultCenter.AddObserver( NSView.BoundsChangedNotification, _xx_xx_x__x_xx___xx_xxx, ScrollView.ContentView );
				frameObserver = NSNotificationCenter.DefaultCenter.AddObserver( NSView.FrameChangedNotification, _xx_xx_x__x_xx___xx_xxx, ScrollView.ContentView );
			}
			_xxx___x_x_xxx__x_x();
			________xxx_x___x___x_x_();
			____xxx_____xxx_xxxx__x = true;
			_xxx_x__x____xxxx_xx_xx_._____xx___x_xxxxx___x( (int) Bounds.Width, (int) Bounds.Height );
			if ( _xx_xx_xxx_xx_xxx__xx_x_ ) {
				_x__xx_xx__xx__x_____x_();
			}
		}

		/// <summary>
		/// Event sources: size change, mouse down, mouse up, magnify, modifier change, key down (a
		/// handler can consume the key), link click (a handler can take it over), the second
		/// pointer-state callback, and both mouse drag and mouse move.
		/// </summary>
		public event EventHandler< _x__xxx__xxxx___xxx__x > ___x_x_xx_x_xxx_xxx_;
		public event EventHandler< ____x__x_x_x__xx_xxxx_x_ > ___x__x______x_xx_xxxxxx;
		public event EventHandler< ____x__x_x_x__xx_xxxx_x_ > _x_xxx___xx__x_______;
		public event EventHandler< _xxxx_x__x_x_xxx_xxx_xxx > __xx__xxx__x___x__xx__xx;
		public event EventHandler< _x_x____x_______x____x__ > _xx_x__x___x___x_x__xx_;
		public event EventHandler< __xxxx_xxx____xxx_xx__x_ > _xx_xx_xx__xxx_xxx____xx;
		public event EventHandler< __x_x_______x___x_x___ > __x_x__xxxx_____xxxx_x_x;
		public event EventHandler< _xx___xxxx__x____x__ > __x_xxxxx_x_xxx_x__x_x__;
		public event EventHandler< ____x__x_x_x__xx_xxxx_x_ > ______x_xx_xxx_xxx___x__;

		/// <summary>
		/// Queued on the main thread because the caller may be on another thread; the width is
		/// kept, and the size event is raised even when SetFrameSize skips an unchanged size.
		/// </summary>
		public void __xxxx___xxxx_xx__xxxx(float height)  {
			BeginInvokeOnMainThread( ()=>{
				SetFrameSize( new CGSize( Frame.Width, height ) );
				_xxx___x_x_xxx__x_x();
				if (___x_x_xx_x_xxx_xxx_ != null) {
					___x_x_xx_x_xxx_xxx_( this, new _x__xxx__xxxx___xxx__x( (float) Frame.Width, height ) );
				}
			} );
		}

		/// <summary>
		/// XORs each character with (seed + 7i) mod 255, where the seed is the sum of the key's
		/// first four characters, so the key needs at least four characters and the rest are
		/// ignored. With a seed of 400 the masks are 145, 152, 159 and so on. XOR undoes itself, so
		/// applying the same key twice gives back the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var    seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (int)((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// The input method asks for this to place its candidate window. The character range's
		/// location becomes a document position, whose rect is converted from view to window
		/// coordinates and then to screen coordinates; actualRange reports one character at the
		/// offset the position really maps to.
		/// </summary>
		[global::Foundation.Export( "firstRectForCharacterRange:actualRange:" )]
		private CGRect GetFirstRect( NSRange   range, out NSRange actualRange )  {
			_xx___x_xx_x_x__xxxxxxx		index = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx___xx__xxx_x_x_xxx_x((long) range.Location);
			SKRect				charRect   = _xxx_x__x____xxxx_xx_xx_._xxx__x_x___xx_x_x_xxxx(index);
			CGRect				screenRect  = ConvertRectToView( RectExtensions.GetCGRect( charRect ), null );
			screenRect = this.Window.ConvertRectToScreen( screenRect );

			long		location = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x_xxxx_x__x_xx__x_x_( index );
			actualRange = new NSRange( (nint) location, 1 );
			return screenRect;
		}

		/// <summary>
		/// The substring is plain text without attributes. The reported range starts at the start
		/// position's real offset and spans the measured distance between the two positions, which
		/// may differ from the requested length.
		/// </summary>
		[global::Foundation.Export( "attributedSubstringForProposedRange:actualRange:" )]
		private NSAttributedString GetAttributedSubstring( NSRange		range,
														   out NSRange	actualRange )
		{
			_xx___x_xx_x_x__xxxxxxx		start = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx___xx__xxx_x_x_xxx_x((long) range.Location);
			_xx___x_xx_x_x__xxxxxxx		end = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx___xx__xxx_x_x_xxx_x((long) ( (int) range.Location + range.Length ));

			var		substring = new NSAttributedString( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(start, end, false) );
			long	actualStart = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x_xxxx_x__x_xx__x_x_(start);
			long	actualEnd = actualStart + _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x_x__xxxx__x______x_(start, end);
			
			actualRange = new NSRange( (nint) actualStart, (nint) ( actualEnd - actualStart ) );
			return substring;
		}

		/// <summary>
		/// Maps AppKit editing selectors to organizer calls. Each "AndModifySelection" variant
		/// passes true as the second argument to extend the selection, and the paragraph selectors
		/// move to line boundaries. The two delete selectors differ only in their direction flag,
		/// and centring uses the cached visible height.
		/// </summary>
		[global::Foundation.Export( "doCommandBySelector:" )]
		private void DoCommandBySelector( Selector	selector )
		{
			string		s = selector.Name;

			switch ( s )
			{
				case "moveToBeginningOfParagraph:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveToBeginningOfLine, false, true
					                                                  );
					break;
				case "moveToBeginningOfParagraphAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveToBeginningOfLine, true, true
					                                                  );
					break;
				case "moveBackward:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveLeft, false, true
					                                            );
					break;
				case "moveBackwardAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveLeft, true, true
					                                                  );
					break;
				case "deleteForward:":
					_xxx_x__x____xxxx_xx_xx_.___x__x__x__x___x_xx( false, false, false );
					break;
				case "moveToEndOfParagraph:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveToEndOfLine, false, true
					                                            );
					break;
				case "moveToEndOfParagraphAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveToEndOfLine, true, true
					                                                  );
					break;
				case "moveForward:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveRight, false, true
					                                            );
					break;
				case "moveForwardAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveRight, true, true
					                                                  );
					break;
				case "deleteBackward:":
					_xxx_x__x____xxxx_xx_xx_.___x__x__x__x___x_xx( true, false, false );
					break;
				case "centerSelectionInVisibleArea:":
					_xxx_x__x____xxxx_xx_xx_._x_xxx______x_x___xx____( _xx__x_x_x_x_x_xx__x__().Height );
					break;
				case "moveDown:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveDown, false, true
					                                            );
					break;
				case "moveDownAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveDown, true, true
					                                                  );
					break;
				case "insertNewlineIgnoringFieldEditor:": {
					bool		inserted;
					// Inserts a fixed string; whether it was inserted is not checked.
					_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( Decode( "«", "\u000Bv\u0089\u0096¬F~¨]¥·÷¬¸³\u0001¡" ), out inserted );
					break;
				}
				case "moveUp:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveUp, false, true
					                                            );
					break;
				case "moveUpAndModifySelection:":
					_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___(
						_x_xxx___x___x_x_x_xx_x_.MoveUp, true, true
					                                                  );
					break;
				case "transpose:":
					_xxx_x__x____xxxx_xx_xx_._____x_x_x___xxxxx_xx___();
					break;
				
				// Cancel and no-op are listed so that they do nothing without reaching the warning
				// in the default branch.
				case "cancelOperation:":
					break;
				
				case "noop:":
					break;
				
				default:
					log.__x_xx____xx__xx____x_xx( ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
						Decode( "ÔùüèÀÂ\u0091ËË§¹±¶\u0087\u0087\u0084×\u009Aoi4uM]\u0010__+(??A\u001B\n\u001A\u0018çÿýë\u0080", "" ) + selector.Name ) );
					break;
			}
		}

		/// <summary>
		/// Commits typed or composed text. Only NSAttributedString and NSString are accepted and
		/// anything else throws. The organizer may rewrite the string first. With no replacement
		/// range, an active composition is selected so the commit replaces it; with a range, its
		/// location and length are turned into positions and that span is replaced.
		/// </summary>
		[global::Foundation.Export( "insertText:replacementRange:" )]
		private void InsertText( NSObject	text, NSRange	replacementRange )
		{
			string		s;
			if ( text is NSAttributedString ) {
				s = ( (NSAttributedString) text ).Value;
			}
			else if ( text is NSString ) {
				s = text.ToString();
			}
			else
			{
				throw new Exception( Decode(
					                     "MqCUD^!=53~\n\u000E\u0019\u001Fâü¯âäÔÎ\u0092Ð®ç\u009D°¨®\u008B\u0083\u0093ecZpdW",
					                     "}6\"BU\u0006®¨OL"
				                     ) );
			}

			// Text that was dropped less than a second ago has already been inserted
			if ( s == lastDroppedText ) {
				var		elapsed = DateTime.UtcNow - lastDropTime;
				if ( elapsed.TotalSeconds < 1 ) {
					return;
				}
			}
			
			// The organizer can rewrite the incoming string before it is placed, and its changed
			// flag is overwritten by the insert that follows.
			s = _xxx_x__x____xxxx_xx_xx_.__xx__x_x_x_x_xxx_x_x( s, out bool changed );

			if ( replacementRange.Location == notFound ) {
				if (_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx)
				{
			         _xxx_x__x____xxxx_xx_xx_.__xxxx___xx_x_xx_xxxx_x_(
						 _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.__xx_x___xx_x_xxxxxx___x,
						 _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx__xxx_xxxxx_____x__xx,
						 false
					 );
				}
				_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( s, out changed );
			}
			else
			{
				_xx___x_xx_x_x__xxxxxxx	start = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx___xx__xxx_x_x_xxx_x((long) replacementRange.Location);
				_xx___x_xx_x_x__xxxxxxx	end = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____x_x____x_xx_xxx_x(start, (int) replacementRange.Length, true);
				_xxx_x__x____xxxx_xx_xx_._xx__xxxx___xx_xxx_x_x(s, start, end, out changed, false);
			}
		}

		[global::Foundation.Export( "validAttributesForMarkedText" )]
		private NSString[] ValidAttributesForMarkedText {
			get {
				// Currently only plain text
				return new NSString[] {};
			}
		}

		/// <summary>
		/// Shows an in-progress composition. The anchor is the existing marked start while
		/// composing, otherwise the selection start taken before the insert. After the text is
		/// placed, selectedRange is applied relative to that anchor and the whole inserted string
		/// is marked. Example: anchor at offset 10, three characters and selectedRange (3,0) give a
		/// caret at 13 and a marked span 10 to 13.
		/// </summary>
		[global::Foundation.Export( "setMarkedText:selectedRange:replacementRange:" )]
		private void SetMarkedText( NSObject text, NSRange selectedRange, NSRange replacementRange ) {
			string	s;
			
			if (text is NSAttributedString) {
				s = ( (NSAttributedString) text ).Value;
			} else if (text is NSString) {
				s = text.ToString();
			} else {
				throw new Exception( Decode(
"gW%?>0?\u0017\u000F\u0015X\u0010äçñøÖ\u0089ÄÎÎ\u00A0ìº´Á»\u008A\u0082°d~x\u007FE|JNI", "Ñ¿<dµ"
						                                ) );
			}
			
			_xx___x_xx_x_x__xxxxxxx		start;
			_xx___x_xx_x_x__xxxxxxx		selectionStart;
			bool					changed;
			if ( replacementRange.Location == notFound ) {
				start = _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx ?
										   _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.__xx_x___xx_x_xxxxxx___x :
										   _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;

				if (_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx)
				{
			         _xxx_x__x____xxxx_xx_xx_.__xxxx___xx_x_xx_xxxx_x_(
						 _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.__xx_x___xx_x_xxxxxx___x,
						 _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx__xxx_xxxxx_____x__xx,
						 false
					 );
				}
				_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( s, out changed );
			}
			else
			{
				start = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx___xx__xxx_x_x_xxx_x((long) replacementRange.Location);
				var		end	= _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____x_x____x_xx_xxx_x(start, (int) replacementRange.Length, true);
				_xxx_x__x____xxxx_xx_xx_._xx__xxxx___xx_xxx_x_x(s, start, end, out changed, false);
			}
			
			selectionStart = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____x_x____x_xx_xxx_x(start, (int) selectedRange.Location, true);
			var	selectionEnd	= _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____x_x____x_xx_xxx_x(selectionStart, (int) selectedRange.Length, true);
			_xxx_x__x____xxxx_xx_xx_.__xxxx___xx_x_xx_xxxx_x_(selectionStart, selectionEnd, false);
			_xxx_x__x____xxxx_xx_xx_._xxxxx__x_x___x____xxx(start, _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____x_x____x_xx_xxx_x(start, s.Length, true));
		}

		/// <summary>
		/// Ends the composition and keeps the text already placed.
		/// </summary>
		[global::Foundation.Export( "unmarkText" )]
		public void UnmarkText()
		{
			_xxx_x__x____xxxx_xx_xx_._x_xx_xxx_x___xxx______x();
		}

		/// <summary>
		/// While this is true, KeyDown sends every key straight to the input context.
		/// </summary>
		[global::Foundation.Export( "hasMarkedText" )]
		private bool HasMarkedText {
			get {
				return _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx;
			}
		}

		/// <summary>
		/// Reported as the offset of the selection start and the counted distance from there to the
		/// selection end.
		/// </summary>
		[global::Foundation.Export("selectedRange")]
		public NSRange _xx___xxx_xx_x___xxxxx {
			get {
				long	start	= _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x_xxxx_x__x_xx__x_x_(_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
				long	end	= start + _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x_x__xxxx__x______x_(_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____ );
				return new NSRange( (nint) start, (nint) ( end - start ) );
			}
		}
	
		/// <summary>
		/// Reports NSNotFound with zero length when nothing is being composed; otherwise it builds
		/// the range the same way selectedRange does.
		/// </summary>
		[global::Foundation.Export( "markedRange" )]
		public NSRange __xxx___x_x_x_x_x_xx_xx_ {
			get {
				if ( !_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx )
				{
					return new NSRange( notFound, 0 );
				}
				else
				{
					long	start	= _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x_xxxx_x__x_xx__x_x_( _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x );
					long	end	= start + _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x_x__xxxx__x______x_(_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____ );
					return new NSRange( (nint) start, (nint) ( end - start ) );
				}
			}
		}

		/// <summary>
		/// The point arrives in screen coordinates and passes through window coordinates to view
		/// coordinates before hit-testing; the result is the character offset of the hit position.
		/// </summary>
		[global::Foundation.Export( "characterIndexForPoint:" )]
		private nuint GetCharacterIndex( CGPoint	point )
		{
			point = Window.ConvertPointFromScreen( point );
			point = ConvertPointFromView( point, (NSView) null );

			_xx___x_xx_x_x__xxxxxxx index = _xxx_x__x____xxxx_xx_xx_
				                                       ._xxxxx_x_x_x_x_x___x_(
					                                        new SKPoint( (float) point.X,
					                                                     (float) point.Y ), true
				                                        );

			return (nuint) _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x_xxxx_x__x_xx__x_x_( index );
		}

		/// <summary>
		/// Handles a clicked link. Subscribers see it first and can take it over. An empty URL does
		/// nothing, a URL with a particular one-character prefix goes to the organizer without that
		/// prefix, and any other absolute URI opens in the system's default handler. Every path
		/// returns true.
		/// </summary>
		public bool _xx____xx____xxx____x_xx(string			   url, 
		                                     float				x,
		                                     float				y,
		                                     _xx___x_xx_x_x__xxxxxxx		index,
		                                     bool					flag )
		{
			__x_x_______x___x_x___		args = new __x_x_______x___x_x___(url, x, y, index, flag);
			__x_x__xxxx_____xxxx_x_x?.Invoke(this, args);
			if (args._x__x____xx__xxx___xx_xx) {
				return true;
			}

			if ( String.IsNullOrEmpty( url ) ) {
				return true;
			}
			
			if ( url.StartsWith( Decode( "ê", "" ) ) ) {
				_xxx_x__x____xxxx_xx_xx_._____xxxxx_xx_x__x_x_( url.Substring( 1 ) );
				return true;
			}

			try
			{
				Uri		uri;
				// File URIs and relative URLs are never opened, and opening errors are only
				// logged.
				if ( Uri.TryCreate( url, UriKind.Absolute, out uri ) && !uri.IsFile ) {
					NSWorkspace.SharedWorkspace.OpenUrl( new NSUrl( uri.AbsoluteUri ) );
				}
			}
			catch ( Exception ex )
			{
				log._____xx___xx_x_x_xx_x_x_( ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
					Decode(
						"TqP@W\u001A/';v2\u0014\u000E\u001CYìîàþ¼",
						"d\u001Fà²»K\u0018\u0091¬\u001B9á\u00ADïß"
					) + url + Decode( "ÎØÜ", "°ÙÉ\u009Aï\u0091" ) +
					string.Format( "{0}", ex ) ) );
			}
			return true;
		}

		/// <summary>
		/// Raises the event and returns whatever flag the subscribers left in the arguments.
		/// </summary>
		public bool ___xx_x___xx_x__xxx__x_(string						url,
		                                   float						x,
		                                   float						y,
		                                   _xx___x_xx_x_x__xxxxxxx				index,
		                                   int							state )
		{

			var				args = new _xx___xxxx__x____x__(url, x, y, index, state);
			__x_xxxxx_x_xxx_x__x_x__?.Invoke(this, args);
			return args.___xxxxxxx_x_x____xx__;
		}
		
		/// <summary>
		/// Queues the action and returns at once; the method below runs the action on the main
		/// thread and waits for it to finish.
		/// </summary>
		public void __x___xx_xx_x___x___x_(Action action) {
			BeginInvokeOnMainThread( action );
		}

		public void __xxxx_x__xxx_x_xxxx_(Action action) {
			InvokeOnMainThread( action );
		}

		/// <summary>
		/// Pixels per point of the current window, 2 on a Retina display; a view not yet in a
		/// window reports 1.
		/// </summary>
		public float __x___x___x_xxxx__x__ {
			get {
				if ( Window != null ) {
					return (float) Window.BackingScaleFactor;
				}
				return 1.0f;
			}
		}
		
		public float ___x___xx_x__x______x_x {
			get {
				return 1.0f;
			}
		}

		/// <summary>
		/// Set to true only at the end of the setup method.
		/// </summary>
		public bool ____xxx_____xxx_xxxx__x {
			get; private set;
		}

		public IIxlerioOrganizer _xxx_x__x____xxxx_xx_xx_
		{
			get; private set;
		}

		public bool _xx_xx_xxx_xx_xxx__xx_x_ {
			get;
			set;
		}

		public ClickHandler __x_xx__xxx___x_____xx_x { get; set; }

		public bool __x___xxx_x_x_x_x__x_x__ { get; set; }

		/// <summary>
		/// Queued on the main thread; it paints the enclosing scroll view with a colour from the
		/// organizer's settings and does nothing when the view is not embedded.
		/// </summary>
		public void ________xxx_x___x___x_x_() {
			__x___xx_xx_x___x___x_( () => {
				if ( ScrollView != null ) {
					ScrollView.BackgroundColor = NSColor.FromRgb( _xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._x___x___x_xx______xx_.Red, _xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._x___x___x_xx______xx_.Green, _xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._x___x___x_xx______xx_.Blue );
					NeedsDisplay = true;
				} } );
		}

		/// <summary>
		/// Right-click menu. With no target and a word under the click that the organizer reports
		/// as misspelled, while the flag that otherwise disables Cut and Copy is false, a spelling
		/// menu is shown. Otherwise a custom click handler runs if set, or a Cut, Copy and Paste
		/// menu is shown. With a target only the custom handler is used.
		/// </summary>
		public void _xx__x_x_x_x_____xx_xxx_(float				 						 x,
		                                   	 float				 						 y,
		                                   	 _xx___x_xx_x_x__xxxxxxx 									 index,
		                                   	 _xx_x____x__xx___xxx__ target,
		                                   	 string 											 text)
		{
			bool		noWord = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxx_xxx_x__xxxxxx(index, index, false, false);

			if ( target == null ) {
				string					word = null;
				_xx___x_xx_x_x__xxxxxxx			 wordStart = null;
				_xx___x_xx_x_x__xxxxxxx			 wordEnd = null;
				
				if ( !noWord ) {
					word = _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__xx_xxx_xxx_xxxxxxx__x_(index, ref wordStart, ref wordEnd);		
				}

				if ( word != null
				     && _xxx_x__x____xxxx_xx_xx_.____x_x__x___xxxx_xx_( word )
				     && !_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ) {
					List<string>		spellingSuggestions = spellChecker.GetGuesses(word);
					NSMenu				suggestionsMenu = new NSMenu();

					if ( spellingSuggestions.Count > 0 ) {
						foreach ( string suggestion in spellingSuggestions ) {
							// Each foreach iteration has its own suggestion variable, so every
							// item replaces the word span between wordStart and wordEnd with its
							// own suggestion.
							NSMenuItem suggestionItem = new NSMenuItem( suggestion, (object sender, EventArgs e) => {
								                                                               bool	 changed;
								                                                               _xxx_x__x____xxxx_xx_xx_._xx__xxxx___xx_xxx_x_x(suggestion, wordStart, wordEnd, out changed, false );
							                                                               } );
							suggestionsMenu.AddItem( suggestionItem );
						}
					}
					else {
						// Clearing Action greys the item out, so the "no suggestions" entry can't
						// be chosen.
						NSMenuItem noSuggestionsItem = new NSMenuItem( Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x._xxx_x_xx_x______x__xx_,
						                                               (object sender, EventArgs e) => {
						                                               }) {Action = null};
						suggestionsMenu.AddItem( noSuggestionsItem );
					}

					suggestionsMenu.AddItem( NSMenuItem.SeparatorItem );

					// This first item tells the checker to ignore the word and then has the
					// organizer refresh.
					NSMenuItem learnItem = new NSMenuItem( Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x.__x_xxx_xxxx___x_x_x,
					                                       (object sender, EventArgs e) => {
						                                       spellChecker.IgnoreWord(word);
						                                       _xxx_x__x____xxxx_xx_xx_._x___x__xx____xx_xx___x_();
					                                       } );
					
					// This second item adds the word to the checker's learned words and then
					// rechecks the word around the clicked position.
					NSMenuItem ignoreItem = new NSMenuItem( Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x._xx___x__xxxx_x_____xx__,
					                                        (object sender, EventArgs e) => {
						                                        spellChecker.LearnWord(word);
						                                        _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x_____xx_x_xxxxxx_xxx(index.__x_x_xxx_x_xxxxx__x_xx, __x_xxxx_____xx_xx__xxxx.Word, _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx);
					                                        } );
					
					suggestionsMenu.AddItem( learnItem );
					suggestionsMenu.AddItem( ignoreItem );
					
					// The point is in this view's flipped coordinates, which PopUpMenu accepts
					// because the view is passed as the positioning view.
					suggestionsMenu.PopUpMenu( null, new CGPoint(x, y), this );
				}
				else {
					if (__x_xx__xxx___x_____xx_x != null) {
						__x_xx__xxx___x_____xx_x(x, y, index);
					} else {
						NSMenu contextMenu = new NSMenu();
						var contextMenu_cut = new NSMenuItem(Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x.__x___xxxx_xx_x_xxxxxx_x, (object sender, EventArgs e) => {
							_xxxxx__x____x__x_xx( IntPtr.Zero );
						} );
						
						var contextMenu_copy = new NSMenuItem( Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x._xxxxxxxx_____x__x_xxx__, (object sender, EventArgs e) => {
							_xxx_x_xxx_x__x__x_x___x( IntPtr.Zero );
						} );
						
						var contextMenu_paste = new NSMenuItem( Ixlerio._____xxxxx_xxx_x__xx_xxx._____xx______x__x__x_x_x._x_x______x_xx_xxx___x, (object sender, EventArgs e) => {
							_x_xx_xx__xxx_______x__( IntPtr.Zero );
						} );
						
						// When this flag is false, Cut and Copy appear greyed out and Paste stays
						// enabled.
						if ( !_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ) {
							contextMenu_cut.Action = null;
							contextMenu_copy.Action = null;
						}
						
						contextMenu.AddItem( contextMenu_cut );
						contextMenu.AddItem( contextMenu_copy );
						contextMenu.AddItem( contextMenu_paste );
						
						contextMenu.PopUpMenu( null, new CGPoint(x, y), this );
					}
				}
			}
			else {
				if (__x_xx__xxx___x_____xx_x != null) {
					__x_xx__xxx___x_____xx_x(x, y, index);
				}
			}
		}

		/// <summary>
		/// Starts printing: it builds a paging object from the organizer's text and, when given
		/// one, copies settings from the previous picker, which must be of the concrete type the
		/// cast names. Rendering goes to the file named by pickerId, progress is logged per page as
		/// a percentage, and the completion callback prints that file.
		/// </summary>
		public void __x__xxxxx_x_____x_x_(_x__xx_x__xxxx_x__xxx___ 			previousPicker ) {
			_xx_x____x_x____x__xxxx_	colors = _xx_x____x_x____x__xxxx_.___x_xx____xx__xxx_x( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x );
			if ( previousPicker != null ) {
				( (__x_xx_xxxxxxxx_xxxxxxx) colors ).____x__xx__xx___x__x__x( previousPicker, true );
			}

 			string	pickerId = Decode(
				"ýõúî\u0088ÜÁÓ¯¼¦¸ºÊ\u009B\u0096\u009F",
				"c££ÞìþÖ\u00AD0Ýt"
			);
				
			colors.__xx______xx_x__x___x_(
				pickerId, null, null,
				_x_x_____xx__xx_x____x_x.__x__xxx_x_x___xx__x_x_x,
				_x_x_____xx__xx_x____x_x._x_x___xx______xxxxxx_,
				75, false,
				(int page,
				 float progress) => {
					 log._xxxxxxx__xxxxxxx____xx( ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
						 Decode(
						 "",
						 "")
					               + string.Format( "{0}", page )
					               + Decode(
						               "æ½µ¼\u0087\u009AÐß",
						               "·\u001B»8HÃv")
					               + (progress * 100).ToString( Decode( "õó", "\"îì½D RoiîÁ\u00127x" ) ) + Decode( "ÖÓ", "\u0014Æ¨p¥" ) ) );
				 },
				() => {
					_x_x_x_x_x_x_____xx_xx_x(pickerId);
				});
		}
		
		/// <summary>
		/// Loads the PDF into a temporary PdfView that is added as a subview so it has a window.
		/// Print is called with auto-rotation on, then the view is removed and disposed and the
		/// file is deleted, so the path must not be needed after this call.
		/// </summary>
		public void _x_x_x_x_x_x_____xx_xx_x(string	path)
		{
			BeginInvokeOnMainThread((() => {
					var	pdfView = new PdfView();
					var	fullPath = Path.GetFullPath(path);
					var		url = new NSUrl(fullPath, false);
					pdfView.Document = new PdfDocument(url);

					pdfView.AutoScales         = true;
					pdfView.DisplaysPageBreaks = false;

					AddSubview(pdfView);
					var	printInfo = new NSPrintInfo();
					pdfView.Print(printInfo, true);

					pdfView.RemoveFromSuperview();
					pdfView.Dispose();

					File.Delete(fullPath);
				}));
		}

		/// <summary>
		/// Registers a per-frame callback with the shared frame timer; the method below unregisters
		/// it.
		/// </summary>
		public void _xx_xx_x_xxxx__x__xx__(EventHandler handler) {
			LorroTo.FrameTimer.Register(handler, null);
		}

		public void _xx_xx__x___x___xxx_x___(EventHandler handler) {
			LorroTo.FrameTimer.Unregister(handler, null);
		}

		/// <summary>
		/// Only count and a static constant feed the result, so count 3 gives three times that
		/// constant whatever the size argument is.
		/// </summary>
		public float ___xx__xx____xxx_xxx_x(float size, int count) {
			return count * _x_x_____xx__xx_x____x_x._x___xxxx_____x___x__x_x;
		}

		public void _x_xxxx__xx_________x(string text) {
			ClipboardHelper.SetText(text);
		}

		/// <summary>
		/// These clipboard methods pass null where the drag accessors above pass the dragging
		/// pasteboard.
		/// </summary>
		public void ______x___x__xxxxxx___xx(List<EditorClipboardItem> 	 styles, string plainText, string richText, string html, SKBitmap bitmap) {
			ClipboardHelper.SetContent(styles, plainText, richText, html, bitmap);
		}

		public bool __xx_x__xxx_x_xx_x_x_xx_() {
			return ClipboardHelper.HasItems();
		}

		public bool __xx_x_xx___xxxx__x_____() {
			return ClipboardHelper.HasFiles(null, null);
		}

		public bool _xx__x____x_xxx_xxxxxx_() {
			return ClipboardHelper.HasImage(null);
		}

		public bool _xxxx_x_x_x_xxx__x_x() {
			return ClipboardHelper.HasText(null);
		}

		public bool __x___x__x_x___xxx_x_xxx() {
			return ClipboardHelper.HasHtml(null);
		}

		public string __xx_x__x___xxx___xxxxx_() {
			return ClipboardHelper.GetHtml(null);
		}

		public string _xx_x__x__xx___x__x__xxx() {
			return ClipboardHelper.GetText(null);
		}

		public string[] __x_xxx__x___xxxx_x_xxx() {
			bool		isSingle;
			return ClipboardHelper.GetFiles(out isSingle, null, null);
		}
		
		public List<EditorClipboardItem> _x_xxx_xx_x__xxxx_x_x_() {
			return ClipboardHelper.GetItems();
		}
		
		public SKBitmap __x_xxx_x_x___x__xxx_xx_() {
			return ClipboardHelper.GetImage(null);
		}

		/// <summary>
		/// Menu action for paste; it passes false and true to the clipboard's paste routine, the
		/// same call used for pasting elsewhere.
		/// </summary>
		[global::Foundation.Action( "paste:" )]
		public void _x_xx_xx__xxx_______x__(IntPtr		s) {
			___x__xx_xxxxxx___xxxx( false, true );
		}

		[global::Foundation.Action( "copy:" )]
		public void _xxx_x_xxx_x__x__x_x___x(IntPtr		s) {
			// Copies to the system clipboard kind, the default of the copy method below.
			_xx__x_x_xxxxx__x_xx_xx( _x_xx____x_x_xx_xxx__x_.System );
		}

		[global::Foundation.Action( "cut:" )]
		public void _xxxxx__x____x__x_xx(IntPtr		s) {
			_x__x_xx__x__xxx__x();
		}
		
		// Select All:
		[global::Foundation.Action( "selectAll:" )]
		public void _xx__x_x____x_x_xxx_____(IntPtr		s)
		{
			_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___( _x_xxx___x___x_x_x_xx_x_.Home, false, false );
			_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___( _x_xxx___x___x_x_x_xx_x_.End, true, false );
		}

		[global::Foundation.Action("undo:")]
		public void __xx__xx_xx_x_x____x__x_(IntPtr s) {
			_xxx_x__x____xxxx_xx_xx_.__x_xxx_x_x___xx_xx_xx_x();
		}
		
		[global::Foundation.Action( "redo:" )]
		public void __x_xxxx_xx___x_xx___xxx(IntPtr			s)
		{
			_xxx_x__x____xxxx_xx_xx_._x_x__x__x__x_xxx__x_x_x();
		}
		
		/// <summary>
		/// Command takes the left and right arrows to line edges and the up and down arrows to
		/// document edges, while Option moves by word or paragraph. Page Up and Page Down count as
		/// navigation only with Shift or Option; otherwise they return Invalid so KeyDown scrolls a
		/// page instead.
		/// </summary>
		private _x_xxx___x___x_x_x_xx_x_ GetNavigationKey( NSEvent		theEvent )
		{
			GetModifiers(theEvent, out bool	shift, out bool	control, out bool	option, out bool	command);
			switch ((MacKeyCode)theEvent.KeyCode)
			{
				case MacKeyCode.LeftArrow:

					if ( command )
						return _x_xxx___x___x_x_x_xx_x_.MoveToBeginningOfLine;
					if ( option )
						return _x_xxx___x___x_x_x_xx_x_.MoveWordLeft;
					return _x_xxx___x___x_x_x_xx_x_.MoveLeft;

				case MacKeyCode.RightArrow:

					if ( command )
						return _x_xxx___x___x_x_x_xx_x_.MoveToEndOfLine;
					if ( option )
						return _x_xxx___x___x_x_x_xx_x_.MoveWordRight;
					return _x_xxx___x___x_x_x_xx_x_.MoveRight;

				case MacKeyCode.DownArrow:

					if ( command )
						return _x_xxx___x___x_x_x_xx_x_.End;
					if ( option )
						return _x_xxx___x___x_x_x_xx_x_.MoveToEndOfParagraph;
					return _x_xxx___x___x_x_x_xx_x_.MoveDown;

				case MacKeyCode.UpArrow:

					if ( command )
						return _x_xxx___x___x_x_x_xx_x_.Home;
					if ( option )
						return _x_xxx___x___x_x_x_xx_x_.MoveToBeginningOfParagraph;
					return _x_xxx___x___x_x_x_xx_x_.MoveUp;

				case MacKeyCode.Home:
					return _x_xxx___x___x_x_x_xx_x_.MoveToBeginningOfLine;
				case MacKeyCode.End:
					return _x_xxx___x___x_x_x_xx_x_.MoveToEndOfLine;
				case MacKeyCode.PageUp:
					if ( shift || option )
						return _x_xxx___x___x_x_x_xx_x_.MoveUpAndModifySelection;
					break;
				case MacKeyCode.PageDown:
					if ( shift || option )
						return _x_xxx___x___x_x_x_xx_x_.MoveDownAndModifySelection;
					break;
			}

			return _x_xxx___x___x_x_x_xx_x_.Invalid;
		}

		public override bool AcceptsFirstResponder()
		{
			return true;
		}

		/// <summary>
		/// The organizer counts as focused only while the view is first responder and its window is
		/// key at the same time.
		/// </summary>
		private void UpdateFocusState() {
			_xxx_x__x____xxxx_xx_xx_._xxxxx____xx_xx_xxxx__x_ = isFirstResponder && isWindowKey;
		}
		
		private void OnWindowBecameKey(object sender, EventArgs  e)
		{
			isWindowKey = true;
			UpdateFocusState();
		}

		private void OnWindowResignedKey(object sender, EventArgs  e)
		{
			isWindowKey = false;
			UpdateFocusState();
		}
		
		/// <summary>
		/// When the view's window changes, the key and resign-key handlers move from the old window
		/// to the new one. Afterwards the cached key state is brought in line with the window's
		/// real state; for example, joining a key window while the cache says false runs the
		/// became-key handler.
		/// </summary>
		public override bool BecomeFirstResponder()
		{
			if ( Window != null && observedWindow != Window ) {
				try {
					if ( observedWindow != null ) {
						observedWindow.DidBecomeKey -= OnWindowBecameKey;
						observedWindow.DidResignKey -= OnWindowResignedKey;
					}

					observedWindow = Window;
					observedWindow.DidBecomeKey += OnWindowBecameKey;
					observedWindow.DidResignKey += OnWindowResignedKey;
				}
				catch ( Exception ex ) {
					log._____xx___xx_x_x_xx_x_x_( ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
						Decode(
							"ºn}cr=JDF\u0019!#*u9\u0015\u000F\u001F\u000C_êäçïÇÇÕÅÍåª¼¨Á¬\u0086\u0092¿`o|wD\u0007}SN-,<\u0012\u0005\u001E@U9ûéôèëÏÂÚ\u0081â",
							"*\u0085ª\u009Fx÷OwÎÏ:(") + string.Format("{0}",ex) ) );
				}
			}
			
			isFirstResponder = true;
			if ( Window != null && Window.IsKeyWindow != isWindowKey ) {
				if ( !isWindowKey ) {
					OnWindowBecameKey( null, null );
				}
				else {
					OnWindowResignedKey( null, null );
				}
			}

			UpdateFocusState();	
			return true;
		}
		
		/// <summary>
		/// Always gives up first-responder status, and the organizer loses focus at once.
		/// </summary>
		public override bool ResignFirstResponder() {
			isFirstResponder = false;
			UpdateFocusState();	
			return true;
		}



		public bool ___x____xx__xx_xxxx__xxx {
			get { return isFirstResponder; }
		}

		public bool _xxxx__x__x_x__x__xx_ {
			get { return isWindowKey && isFirstResponder; }
		}

		/// <summary>
		/// The view is expected to be the document view of a scroll view, with the clip view as
		/// parent and the scroll view as grandparent; anything else gives null.
		/// </summary>
		private NSScrollView ScrollView {
			get {
				if ( Superview != null ) {
					return Superview.Superview as NSScrollView;
				}
				return null;
			}
		}

		/// <summary>
		/// The clip view's bounds origin is the scroll offset, and because the view is flipped it
		/// grows as the user scrolls down.
		/// </summary>
		public float _x_x_xxxx__xxxxxx_x_xx_ {
			get {
				if ( ScrollView == null ) {
					return 0;
				}
				return (float) ScrollView.ContentView.Bounds.Y;
			}
		}

		/// <summary>
		/// Runs on clip-view bounds or frame changes. After refreshing the visible rect it passes
		/// the current pointer position to the organizer, so hover state follows content moving
		/// under a pointer that has not moved.
		/// </summary>
		public void _xx_xx_x__x_xx___xx_xxx( NSNotification notification) {
			_xxx___x_x_xxx__x_x();
			CGPoint mouseLocation =
				Window == null ? new CGPoint( 0, 0 ) :
				Window.MouseLocationOutsideOfEventStream;
			mouseLocation = ConvertPointFromView( mouseLocation, null );
			_xxx_x__x____xxxx_xx_xx_._xx_xx___x_xx_xxx______( (float) mouseLocation.X, (float) mouseLocation.Y );
		}
		
		public void _xxx___x_x_xxx__x_x() {
			CGRect		visible = VisibleRect();
			visibleRect = RectExtensions.GetSKRect( visible );
		}

		/// <summary>
		/// Queued on the main thread; the rect is scaled by the organizer's zoom before scrolling.
		/// The cache then holds the requested rect, not the area AppKit actually shows, and
		/// failures are only logged.
		/// </summary>
		public void _x_xx_xx_xx___x_x___(SKRect rect)
		{
			this.BeginInvokeOnMainThread( () => {
				try {
					rect = _xxx_____xx_x_xxx_x___.Scale( rect, _xxx_x__x____xxxx_xx_xx_._xxxxxx____xx_x_xxxx_x__ );
					this.ScrollRectToVisible( RectExtensions.GetCGRect( rect ) );
					visibleRect = rect;
				}
				catch ( Exception ) {
					log.__x_xx____xx__xx____x_xx( ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
						Decode("QxHBFR,.p2&\u0006\t\u0003\u000Eèçá¶ôÊ\u008BùÜº¦\u0099§½\u0093\u009A\u0094\u008AVnkb2fDBMM#\u001B=(\u000B\u000B\u001C\u0012P¥ÞöùÕ\u0092\u008F",
						                  "") + string.Format("{0}",rect) ) );
				}
			} );
		}
		
		public SKRect _xx__x_x_x_x_x_xx__x__() {
			return visibleRect;
		}

		public float _xxxx_x_xx______xx___xx {
			get { return (float) this.Bounds.Height; }
		}

		/// <summary>
		/// The height of the visible viewport: the scroll view's height when embedded, otherwise
		/// the view's own height.
		/// </summary>
		public float ___x__xxx_xxxxx_____xx_x {
			get {
				if ( ScrollView != null ) 
					return (float) ScrollView.Bounds.Height;
				return (float) Bounds.Height;
			}
		}

		/// <summary>
		/// These masks are the standard AppKit modifier bits: Shift is 1&lt;&lt;17, Control
		/// 1&lt;&lt;18, Option 1&lt;&lt;19 and Command 1&lt;&lt;20.
		/// </summary>
		private void GetModifiers( NSEvent theEvent,
		                                       out bool shift,
		                                       out bool control,
		                                       out bool option,
		                                       out bool command )
		{
			shift = ((long) theEvent.ModifierFlags & 0x20000) != 0;
			control = ((long) theEvent.ModifierFlags & 0x40000) != 0;
			option = ((long) theEvent.ModifierFlags & 0x80000) != 0;
			command = ((long) theEvent.ModifierFlags & 0x100000) != 0;
		}

		/// <summary>
		/// Key order: an active composition goes straight to the input context, then key-down
		/// subscribers can consume the key, then navigation keys move the caret with Shift
		/// extending. Next the organizer may claim the typed characters, then a check on the
		/// selection start can swallow the key, then special keys are handled. Anything left goes
		/// to the input context, which calls back into insertText or doCommandBySelector.
		/// </summary>
		public override void KeyDown(NSEvent theEvent) {
			if ( _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx.____xxxx_xx__x__x__xxxx ) {
				InputContext.HandleEvent( theEvent );
				return;
			}

			__xxxx_xxx____xxx_xx__x_		keyArgs = new __xxxx_xxx____xxx_xx__x_( theEvent );
			_xx_xx_xx__xxx_xxx____xx?.Invoke( this, keyArgs );
			if ( keyArgs._____x_xxx___xx__x__x___ )
			{
				return;
			}

			bool shift, control, option, command;

			GetModifiers(theEvent, out shift, out control, out option, out command);
			var navigationKey = GetNavigationKey(theEvent);
            if ( navigationKey != _x_xxx___x___x_x_x_xx_x_.Invalid )
			{
				_xxx_x__x____xxxx_xx_xx_._xx_x_xxx_x_x_xxxx__x___( navigationKey, shift, true );
				return;
			}

			if ( _xxx_x__x____xxxx_xx_xx_.__x_xx_x_x_xx__xxx___x( theEvent.Characters ) ) {
				return;
			}

			// Reads a number from the selection start; if the text object accepts it and
			// classifies it as one particular kind, every key except Return (virtual key code 36)
			// is swallowed.
			int res = _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx;
			if ( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx____xx__x_x_x_xxx_xxx( res ) &&
				 _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__x__x_____x_x_xx___xxx( res ) == Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._xxxx_x_xxxx_xx__x_x__xx &&
			     theEvent.KeyCode != 36 ) {
				return;
			}

			switch ( (MacKeyCode) theEvent.KeyCode ) {
				case MacKeyCode.PageUp:
					// Negative scrolls one page up and positive one page down.
					_xxx_x__x____xxxx_xx_xx_.______x_x___xx_xxxx_x( -1 );
					break;

				case MacKeyCode.PageDown:
					_xxx_x__x____xxxx_xx_xx_.______x_x___xx_xxxx_x( 1 );
					break;

				case MacKeyCode.Delete:	// Here's the Mac Delete key!
					// Option or Command turns on the organizer's wider delete mode, and the same
					// holds for Forward Delete below.
					_xxx_x__x____xxxx_xx_xx_.___x__x__x__x___x_xx( true, option || command, false );					
					break;
					
				case MacKeyCode.ForwardDelete:	// Here's the Mac Forward Delete key!
					_xxx_x__x____xxxx_xx_xx_.___x__x__x__x___x_xx( false, option || command, false );					
					break;
					
				case MacKeyCode.Tab:
					// When this text-object flag is set, Tab moves keyboard focus to the next
					// view, or the previous one with Shift, and nothing is inserted; the same flag
					// makes Return do nothing.
					if (_xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__xxx_xx_xx_____x_____x) {
						if ( !shift )
						{
							Window.SelectNextKeyView( this );
						}
						else
						{
							Window.SelectPreviousKeyView( this );
						}

						return;
					}

					_xxx_x__x____xxxx_xx_xx_.__xxx__xxxxx_xxxx_xx___x( shift );
					break;


				case MacKeyCode.Return: {
					if (_xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__xxx_xx_xx_____x_____x) {
						break;
					}

					bool		inserted;
					// When this flag is set, Return tries each case in order: Shift inserts one
					// fixed break, a check on the selection inserts a second kind, a navigation
					// check inserts a third, and a link at the selection is followed as if clicked
					// at (-1,-1). Only when none applies are the typed characters inserted.
					if ( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxxxx__xxx_x____xx_xx_x ) {
						if ( shift ) {
							_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___x__xx___xxxxxx__x, out inserted );
							break;
						}

						if ( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx__xx___x__xxx_x___x__(
							                             _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x,
							                             _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____ ) ) {
							_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, out inserted );
							break;
						}

						Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x		navigation;
						if (_xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x_xxxx_x_x_xxxx_xx_x_(
							_xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out navigation)) {
							_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_x__xxxxx____x_x___x, out inserted );
							break;
						}

						string	url;
						if ( _xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xxxxxx_x__xx__x__xxxxxx( _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx, out url ) ) {
							_xx____xx____xxx____x_xx( url, -1, -1, _xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xxx__x_xx__xx______x_x, false );
							break;
						}

						// Just insert the text as per usual
						_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( theEvent.Characters, out inserted );
						break;
					}

					// Just insert the text as per usual
					_xxx_x__x____xxxx_xx_xx_.____xx_xx___xxx_x__xx_xx( theEvent.Characters, out inserted );
					break;
				}

				case MacKeyCode.Escape:
					_xxx_x__x____xxxx_xx_xx_.___x_xxx_xxxxxxxx__xxxx_();
					break;

				default:
					InputContext.HandleEvent( theEvent );
					break;
			}
		}

		/// <summary>
		/// These three pass straight to the clipboard helper built in the constructor.
		/// </summary>
		public void ___x__xx_xxxxxx___xxxx( bool isLeft, bool doWords ) {
			clipboard._x_x_x_x_x___x__x_x___x( isLeft, doWords );
		}

		public bool _x__x_xx__x__xxx__x() {
			return clipboard._x_x__xxx__x___xx_xxxxxx();
		}

		public bool _xx__x_x_xxxxx__x_xx_xx( _x_xx____x_x_xx_xxx__x_ clipKind = _x_xx____x_x_xx_xxx__x_.System )
		{
			return clipboard.__x__x_____x__x_xxx__x_( clipKind );
		}

		/// <summary>
		/// Created and initialised on first request and reused afterwards.
		/// </summary>
		public PlatformSpellChecker _xxxxx___xxx_xxx_x_x_xxx() {
			if ( spellChecker == null ) {
				spellChecker = new MacSpellChecker();
				spellChecker.Initialize( null, null, null, null );
			}
			return spellChecker;
		}

		/// <summary>
		/// Works only when the view is in a window. It resigns the previously focused instance
		/// directly, records this one in the static field and asks the window to make it first
		/// responder.
		/// </summary>
		public void _x__xx_xx__xx__x_____x_() {
			if ( Window != null ) {
				if ( focusedView != null && focusedView != this ) {
					focusedView.ResignFirstResponder();
				}
				focusedView = this;
				Window.MakeFirstResponder( this );
				isFirstResponder = true;
			}
		}

		public override void RightMouseDown(NSEvent theEvent)
		{
			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );
			GetModifiers( theEvent, out bool shift,
			                         out bool control,
			                         out bool option,
			                         out bool command );
			// Right clicks pass 1 as the button argument; the handled result is not used.
			_xxx_x__x____xxxx_xx_xx_._xxxx______xx__x__xx__( (float) p.X, (float) p.Y, (int) theEvent.ClickCount, 1,
			                                                 shift, control,
			                                                 option, command, false,
			                                                 new SKPoint( (float) p.X, (float) p.Y ), out bool handled );
		}

		public bool __x___xx___x_x_xxx___ { get; private set; }

		public bool ___xxx_x__x___x_x__xx_x_ {
			get { return true; }
		}

		public override void MouseDown(NSEvent theEvent) {
			// The pressed flag stays true until MouseUp.
			__x___xx___x_x_xxx___ = true;

			_x__xx_xx__xx__x_____x_();
			
			// The input context sees the click first, before the organizer acts on it.
			InputContext.HandleEvent( theEvent );

			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );

			GetModifiers( theEvent, out bool shift,
			                         out bool control,
			                         out bool option,
			                         out bool command );
			// A Control-click is reported as button 1, the same as a right click, and the
			// mouse-down event carries the same value.
			_xxx_x__x____xxxx_xx_xx_._xxxx______xx__x__xx__( (float) p.X, (float) p.Y, (int) theEvent.ClickCount, control ? 1 : 0,
			                                                 shift, control,
			                                                 option, command, false,
			                                                 new SKPoint( (float) p.X, (float) p.Y ), out bool handled );

			___x__x______x_xx_xxxxxx?.Invoke( this, new ____x__x_x_x__xx_xxxx_x_((float) p.X, (float) p.Y, control ? 1 : 0) );
		}

		public override void MouseDragged(NSEvent theEvent)
		{
			InputContext.HandleEvent( theEvent );

			// The visible rect is refreshed on every drag because dragging can scroll the view.
			_xxx___x_x_xxx__x_x();

			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );
			GetModifiers( theEvent, out bool shift,
			                         out bool control,
			                         out bool option,
			                         out bool command );
			_xxx_x__x____xxxx_xx_xx_._x__xx__x__xx_x__xx_xx_x( (float) p.X, (float) p.Y, shift, control,
			                                                   option, command, false );

			// Drag events carry 0 in their last argument while plain moves carry -1, so both can
			// share one event.
			______x_xx_xxx_xxx___x__?.Invoke( this, new ____x__x_x_x__xx_xxxx_x_((float) p.X, (float) p.Y, 0) );
		}

		public override void MouseMoved(NSEvent theEvent)
		{
			WelreLio.___x_xxx_x__x_x_____xxx.___xxx_x___xx__xx_xxx_x_._xxxx_xx_____x_xx___xxx_();

			InputContext.HandleEvent( theEvent );

			_xxx___x_x_xxx__x_x();

			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );
			GetModifiers( theEvent, out bool shift,
			                         out bool control,
			                         out bool option,
			                         out bool command );
			_xxx_x__x____xxxx_xx_xx_._x__xx__x__xx_x__xx_xx_x( (float) p.X, (float) p.Y, shift, control,
			                                                   option, command, false );

			______x_xx_xxx_xxx___x__?.Invoke( this, new ____x__x_x_x__xx_xxxx_x_((float) p.X, (float) p.Y, -1) );


		}

		public override void MouseUp(NSEvent theEvent)
		{
			// The input context sees the release as well before the organizer gets the view
			// coordinates.
			__x___xx___x_x_xxx___ = false;
			InputContext.HandleEvent( theEvent );
			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );
			_xxx_x__x____xxxx_xx_xx_.______x_xx______x_xx_x_( (float) p.X, (float) p.Y );

			_x_xxx___xx__x_______?.Invoke( this, new ____x__x_x_x__xx_xxxx_x_((float) p.X, (float) p.Y, 0) );
		}

		/// <summary>
		/// Modifier changes resend the pointer position so that hover effects can react to keys
		/// pressed while the mouse stands still.
		/// </summary>
		public override void FlagsChanged(NSEvent theEvent)
		{
			CGPoint		p = theEvent.LocationInWindow;
			p = ConvertPointFromView( p, null );
			GetModifiers( theEvent, out bool shift,
			                         out bool control,
			                         out bool option,
			                         out bool command );
			_xxx_x__x____xxxx_xx_xx_._x__xx__x__xx_x__xx_xx_x( (float) p.X, (float) p.Y, shift, control,
			                                                   option, command, false );

			_xx_x__x___x___x_x__xx_?.Invoke(this, new _x_x____x_______x____x__(shift, control, option, command));
		}

		/// <summary>
		/// Replaces every tracking area with one covering the current bounds; ActiveAlways delivers
		/// mouse-moved events even when the window is not key.
		/// </summary>
		public override void UpdateTrackingAreas()
		{
			base.UpdateTrackingAreas();

			var	trackingAreas = this.TrackingAreas();
			foreach ( var		t in trackingAreas ) {
				this.RemoveTrackingArea( t );
			}

			var	trackingArea = new NSTrackingArea( Bounds, NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved | NSTrackingAreaOptions.ActiveAlways, this, null );
			this.AddTrackingArea( trackingArea );
		}

		/// <summary>
		/// Restores the arrow cursor and tells the organizer the pointer has left.
		/// </summary>
		public override void MouseExited(NSEvent theEvent) {
			_xxx_x__x____xxx___xx__x( CursorKind.Arrow );
			_xxx_x__x____xxxx_xx_xx_._xxx___xxx_x___xxx_xx();
		}

		/// <summary>
		/// A flipped view puts the origin at the top left with y growing downward, matching Skia,
		/// so no coordinate in this class is inverted.
		/// </summary>
		public override bool IsFlipped {
			get { return true; }
		}

		/// <summary>
		/// Only three cursor kinds are mapped; any other kind leaves the current cursor as it is.
		/// </summary>
		public void _xxx_x__x____xxx___xx__x(CursorKind cursor) {
			switch ( cursor ) {
				case CursorKind.Arrow:
					NSCursor.ArrowCursor.Set();
					break;
				case CursorKind.IBeam:
					NSCursor.IBeamCursor.Set();
					break;
				case CursorKind.Hand:
					NSCursor.PointingHandCursor.Set();
					break;
			}
		}

		public void _____x_x__x_____xx_x(CursorKind cursor) { }

		/// <summary>
		/// Skipping an unchanged size avoids resizing the organizer again; the size is truncated to
		/// whole numbers, so 100.7 by 50.2 becomes 100 by 50.
		/// </summary>
		public override void SetFrameSize(CGSize newSize) {
			if ( newSize == this.Frame.Size ) {
				return;
			}

			base.SetFrameSize(newSize);
			_xxx_x__x____xxxx_xx_xx_._____xx___x_xxxxx___x( (int)newSize.Width, (int)newSize.Height );
		}

		internal void __________xxx_x(CGSize size) {
			_xxx_x__x____xxxx_xx_xx_._x_x_x_xxxx_x_x_x_xx_xx( (int)size.Width, (int)size.Height );
		}

		/// <summary>
		/// Takes a pooled canvas bound to this host and sheet and adds it as a subview.
		/// </summary>
		public Ixlerio.Views.IIxlerioCanvasView ____x___xxx__x____x( IIxlerioSheet	sheet )
		{
			IMacIxlerioCanvasView canvasView = TakeFromPool( sheet );

			AddSubview( (NSView) canvasView );
			return canvasView;
		}

		/// <summary>
		/// The view must implement IMacIxlerioCanvasView; it is detached before going back to the
		/// shared pool.
		/// </summary>
		public void __xx_x_xx___xxx__x__xxx(Ixlerio.Views.IIxlerioCanvasView view) {
			IMacIxlerioCanvasView canvasView = view as IMacIxlerioCanvasView;
			canvasView.RemoveFromSuperview();
			ReturnToPool( canvasView );
		}

		public float __x__x_xx_____x_xx_x_xxx {
			get; set;
		}

		/// <summary>
		/// Fits a canvas into its area. Whenever zoom isn't 1 the rect grows by one unit at the
		/// bottom, and a positive border width clips it to the bounds inset by that width. When the
		/// result differs from the canvas bounds, the viewport is replaced and whatever the old
		/// viewport covered that the new one does not is marked for redraw.
		/// </summary>
		public void _x____x_xx_x__xx__xxx_x_(Ixlerio.Views.IIxlerioCanvasView			canvasView,
		                                     SKRect   rect)
		{
			if ( _xxx_x__x____xxxx_xx_xx_._xxxxxx____xx_x_xxxx_x__ != 1.0f ) {
				rect.Bottom += 1.0f;
			}
			if ( __x__x_xx_____x_xx_x_xxx > 0 ) {
				var		bounds = RectExtensions.GetSKRect( Bounds );
				bounds.Inflate( -__x__x_xx_____x_xx_x_xxx, -__x__x_xx_____x_xx_x_xxx );
				rect.Intersect( bounds );
			}
			if ( canvasView.Bounds != rect )
			{
				var		previousValue = canvasView.Viewport;
				canvasView.Viewport = rect;

				// Example: an old viewport of 0,0,100,100 and a new one of 0,0,100,60 leave the
				// strip from y 60 to 100 to be redrawn by this view.
				foreach ( var changedRect in RectOperations.Subtract( previousValue, rect ) ) {
					SetNeedsDisplayInRect( RectExtensions.GetCGRect( changedRect ) );
				}
			}
		}

		/// <summary>
		/// Paints behind the canvases: an optional border first, then the organizer's selection
		/// rects, each scaled by zoom and clipped to the dirty area. Theme colour channels run from
		/// 0 to 255 and are divided by 255 for Core Graphics.
		/// </summary>
		public override void DrawRect(CGRect dirtyRect) {
			var contextBuffer = NSGraphicsContext.CurrentContext.CGContext;

			if ( __x__x_xx_____x_xx_x_xxx > 0 )
			{
				contextBuffer.SetStrokeColor(
					_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._xxx_____xx_xx_xxx_xxx.Red / 255.0f,
					_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._xxx_____xx_xx_xxx_xxx.Green / 255.0f,
					_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._xxx_____xx_xx_xxx_xxx.Blue / 255.0f,
					_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx._xxx_____xx_xx_xxx_xxx.Alpha / 255.0f );
				var		r = Bounds;
				// The stroke is centred on the rect's edge, so insetting by half the width keeps
				// the whole line inside the bounds; a width of 4 gives a 2-unit inset and a line
				// covering 0 to 4.
				r.Inflate( -__x__x_xx_____x_xx_x_xxx / 2, -__x__x_xx_____x_xx_x_xxx / 2 );
				contextBuffer.StrokeRectWithWidth( r, __x__x_xx_____x_xx_x_xxx );
			}

			List<SKRect> selectionRects =  _xxx_x__x____xxxx_xx_xx_.__x_x_xxxx____x_xxx_xx_();
			var dirty = RectExtensions.GetSKRect( dirtyRect );
			contextBuffer.SetFillColor(
				_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx.Red / 255.0f,
				_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx.Green / 255.0f,
				_xxx_x__x____xxxx_xx_xx_._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx.Blue / 255.0f,
				1.0f );
			foreach ( var	 selectionRect in  selectionRects ) {
				selectionRect.Inflate((-_xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____), (-_xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____));
				var	scaled = _xxx_____xx_x_xxx_x___.Scale( selectionRect, _xxx_x__x____xxxx_xx_xx_._xxxxxx____xx_x_xxxx_x__ );
				if ( scaled.IntersectsWith(dirty) ) {
					scaled.Intersect( dirty );
					contextBuffer.FillRect( RectExtensions.GetCGRect( scaled ) );
				}
			}
		}
	}
}
