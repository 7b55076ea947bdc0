/*
 * Hosts an editor surface as a WPF Canvas and turns mouse, keyboard, text, drag-and-drop and
 * clipboard-command input into calls on Organizer. Several inputs first raise a public event whose
 * arguments let a subscriber claim or cancel the input before the organizer sees it. In the other
 * direction, the organizer drives the view through its public members: it adds and removes pooled
 * child canvas views and sets their bounds, scrolls the caret into view, changes the cursor, opens
 * context menus and links, and prints. Child canvas views move between a per-instance active list
 * and a process-wide idle pool under one static lock. The one-time setup method must run before
 * size, scroll and focus changes reach the organizer, and the teardown method hands every active
 * view back to the pool.
 */
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._xxxxx____x_x____xxxxx;
using Ixlerio.WpfEditor.__xx_xxx_x___xx______;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.Wpf;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Cursors = System.Windows.Input.Cursors;
using Point = System.Windows.Point;

namespace Ixlerio.WpfEditor
{
	using Canvas = System.Windows.Controls.Canvas; // the namespace Ixlerio.Canvas would hide it here
	public partial class IxlerioView : Canvas, IIxlerioWrapperView
	{
		/// <summary>
		/// Shared by every instance; scroll, link, dispatch, print and export failures and export
		/// progress are written through it.
		/// </summary>
		private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log;


		/// <summary>
		/// Views this instance has handed out. It changes only under the static poolLock, together
		/// with the shared pool, so a view is never in both lists at once.
		/// </summary>
		private List<___x_xxx__x___xxxx_xxxxx> activeCanvasViews = new List<___x_xxx__x___xxxx_xxxxx>();

		internal bool ___xxxx________x__x__x = true;

		/// <summary>
		/// Carries out the cut, copy and paste operations exposed by the three public clipboard
		/// methods; it is constructed with a reference back to this view.
		/// </summary>
		private _xxx_x_xx__x__xx__xx____ editCommands;

		/// <summary>
		/// Second argument to the spell checker's Initialize call; if it is still null when the
		/// spell checker is first created, it is set to the entry assembly's directory.
		/// </summary>
		public static string _xx__xxx_x_x_x________xx;

		/// <summary>
		/// First argument to the spell checker's Initialize call; the static constructor resets it
		/// to null, so it holds a value only if it is assigned before the spell checker is first
		/// created.
		/// </summary>
		public static string _xxx_x_x_xx__x__x__x__;

		/// <summary>
		/// Created at most once per process, by _xxx_xxx_x_xx_____xxx; the spelling context menu
		/// reads this field directly.
		/// </summary>
		private static ___x____xxxxxxxxx_x_x__x spellChecker;

		/// <summary>
		/// The five format identifiers are set once by the static constructor. Data in this format
		/// is read as a byte array and decoded by the organizer; bitmapFormat data is read as
		/// System.Drawing.Bitmap, fileDropFormat as a string array, textFormat as a string, and
		/// linkFormat is only tested for presence, with its payload read through textFormat.
		/// </summary>
		private static string encodedFileListFormat;

		private static string bitmapFormat;

		private static string linkFormat;

		private static string fileDropFormat;

		private static string textFormat;

		/// <summary>
		/// Idle canvas views shared by all IxlerioView instances. Both this list and each
		/// instance's activeCanvasViews are changed only while poolLock is held.
		/// </summary>
		private static List<___x_xxx__x___xxxx_xxxxx> pooledCanvasViews;

		private static object poolLock;

		/// <summary>
		/// Viewport in content coordinates: left and top are the scroll viewer's content offsets
		/// and the size is the viewport size. UpdateVisibleRect refreshes it, and the
		/// caret-scrolling method compares against it.
		/// </summary>
		private SKRect visibleRect;

		public EventHandler _xxx_xxx_x__x__x__x_xx;

		private ViewFocusTracker focusTracker;

		/// <summary>
		/// A width of 0 means no border rectangle exists; any positive width keeps one rectangle in
		/// Children.
		/// </summary>
		private float borderWidth;

		private ScrollViewer scrollViewer;

		private Rectangle borderRectangle;

		/// <summary>
		/// Set by DragLeave and cleared by DragEnter. A thread-pool continuation reads it 10 ms
		/// after a leave to decide whether the drag really left.
		/// </summary>
		private bool dragLeavePending;

		/// <summary>
		/// Holds the first half of a surrogate pair between two TextInput events until the second
		/// half arrives.
		/// </summary>
		private char? pendingHighSurrogate;

		public EventHandler __xxx_xx____xx____x__x_x;
		static IxlerioView()
		{
			Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("ÅðæÂ\u0084æÑÑ¢¢£¨Ì¢\u0095\u008D\u009FQ\u007FukRLBaW ;", ""));
			_xx__xxx_x_x_x________xx = null;
			_xxx_x_x_xx__x__x__x__ = null;
			encodedFileListFormat = DecodeString("", "");
			bitmapFormat = DecodeString("l?> >\u000FG4\u0005\u001Fòåýý\u008FêÆÂÐ¥»", " \u0088=Y\u000BôX");
			linkFormat = DecodeString("\u0012 <:\u000C\u0018\u001C*\u001AõâáéÁÌüØÝ¤¸¼¨", "\u0007ïcìý¸,u²*úî");
			fileDropFormat = DecodeString("", "õ4r*ùÙï\u0019e");
			textFormat = DecodeString("'\u0002ñýõú°öØÁÓ¯¯", "\u0001Út$Ä¢\u0080ºv¸h{");
			pooledCanvasViews = new List<___x_xxx__x___xxxx_xxxxx>();
			poolLock = new object();
			// Replaces the fallback image loader delegate on EditorImageLoading for the whole
			// process the first time IxlerioView is touched, so the delegate below applies outside
			// this view too.
			WelreLio.__xxxxxxx_xx_x_x_xxx_x__.EditorImageLoading._xxxxx__x_xxx__xx____x_ = new WelreLio.__xxxxxxx_xx_x_x_xxx_x__.EditorImageLoading.FallbackImageLoaderDelegate(LoadFallbackImage);
		}
		/// <summary>
		/// Decodes the stream with System.Drawing.Bitmap (GDI+) and converts the result to an
		/// SKBitmap. If GDI+ cannot read the stream, the Bitmap constructor throws and the
		/// exception reaches the caller.
		/// </summary>
		private static SKBitmap LoadFallbackImage(Stream stream)
		{
			return (new System.Drawing.Bitmap(stream)).ToSKBitmap();
		}
		/// <summary>
		/// Moves one view from the active list to the shared pool without touching Children;
		/// __x___xxxxx_x__x_x___x_ removes it from Children first.
		/// </summary>
		private void ReleaseCanvasView(___x_xxx__x___xxxx_xxxxx view)
		{
			lock (poolLock)
			{
				activeCanvasViews.Remove(view);
				pooledCanvasViews.Add(view);
			}
		}
		/// <summary>
		/// Always takes index 0 until the active list is empty. Each view is removed from Children
		/// synchronously on the dispatcher while poolLock is held, and is then pooled so another
		/// instance can reuse it.
		/// </summary>
		private void ReleaseAllCanvasViews()
		{
			lock (poolLock)
			{
				while (activeCanvasViews.Count > 0)
				{
					___x_xxx__x___xxxx_xxxxx view = activeCanvasViews[0];
					_____xx_xxx_xxxx__xx_(delegate
					{
						this.Children.Remove(view);
					});
					activeCanvasViews.Remove(view);
					pooledCanvasViews.Add(view);
				}
			}
		}
		/// <summary>
		/// Reuses the first idle view if there is one; otherwise it builds a new one with this
		/// instance's scroll viewer. Either way the view is recorded as active and its sheet is set
		/// before it is returned. The caller must add it to Children.
		/// </summary>
		private ___x_xxx__x___xxxx_xxxxx AcquireCanvasView(IIxlerioSheet sheet)
		{
			lock (poolLock)
			{
				___x_xxx__x___xxxx_xxxxx view;
				if (pooledCanvasViews.Count == 0)
				{
					view = new ___x_xxx__x___xxxx_xxxxx(this.scrollViewer);
				}
				else
				{
					view = pooledCanvasViews[0];
					pooledCanvasViews.Remove(view);
				}
				activeCanvasViews.Add(view);
				view.__x__x____x___x___x____ = sheet;
				return view;
			}
		}
		public IIxlerioOrganizer Organizer
		{
			get;
			private set;
		}
		public float __xxx__xxxxx__x___xx__x
		{
			get
			{
				return borderWidth;
			}
			set
			{
				// When the width is unchanged, the border rectangle is not rebuilt; any other
				// value redraws it at once.
				if (value == borderWidth)
				{
					return;
				}
				borderWidth = value;
				UpdateBorder();
			}
		}
		public IxlerioView(__xxxx_xx_xxx__xx_xxx__ columnKind, ScrollViewer hostScrollViewer)
		{
			editCommands = new _xxx_x_xx__x__xx__xx____(this);
			_xx__x_xx_xx__x_xx_x_x__._x___x____xxxx___x_xxxx = true;
			scrollViewer = hostScrollViewer;
			switch (columnKind)
			{
			// The organizers of the five kinds (_x___xxx___x__xx_____xxx, _x_xxx__xx______________, ___xxxxx___x__x_x_____,
			// __x__x_x__x__xx__x_x_xxx, ___xxx_x____xxxxxx_x_xx_) are the editor engine, which stands nowhere.
			case __xxxx_xx_xxx__xx_xxx__.WriteableColumn:
			case __xxxx_xx_xxx__xx_xxx__.HeadColumn:
			case __xxxx_xx_xxx__xx_xxx__.FootColumn:
			case __xxxx_xx_xxx__xx_xxx__.MarginColumn:
			case __xxxx_xx_xxx__xx_xxx__.BackdropColumn:
				throw new NotSupportedException("editor organizer " + columnKind + ": the editor engine is not built");
			default:
				throw new Exception(DecodeString("", "<·\u007Fó°\u001C\u0097c±ÎräÜã") + string.Format("{0}", columnKind));
			}
			// Focusable lets the canvas take keyboard focus, and with it the key and text events
			// handled below. FocusVisualStyle null drops WPF's dashed focus rectangle, and
			// ClipToBounds hides any part of a child drawn outside the canvas.
			base.Cursor = Cursors.IBeam;
			base.FocusVisualStyle = null;
			base.Focusable = true;
			base.ClipToBounds = true;
			base.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			UpdateBorder();
			RegisterCommandBindings();
			// WPF raises the drag events registered below only on elements whose AllowDrop is
			// true.
			base.AllowDrop = true;
			DragDrop.AddDropHandler(this, new System.Windows.DragEventHandler(OnDrop));
			DragDrop.AddDragEnterHandler(this, new System.Windows.DragEventHandler(OnDragEnter));
			DragDrop.AddDragLeaveHandler(this, new System.Windows.DragEventHandler(OnDragLeave));
			DragDrop.AddDragOverHandler(this, new System.Windows.DragEventHandler(OnDragOver));
		}
		/// <summary>
		/// Cancels any leave still waiting in its 10 ms window, so a leave followed quickly by an
		/// enter, as when the pointer crosses a child element, does not count as leaving.
		/// </summary>
		private void OnDragEnter(object sender, System.Windows.DragEventArgs e)
		{
			dragLeavePending = false;
			_x_xxx_xx_xx__xxx_x____ = true;
		}
		private void OnDragLeave(object sender, System.Windows.DragEventArgs e)
		{
			dragLeavePending = true;
			// The check runs on a thread-pool thread 10 ms later. If no DragEnter has cleared
			// dragLeavePending by then, the drag is treated as gone: the drag flag is cleared and
			// the organizer call is posted back to the UI thread.
			System.Threading.Tasks.Task.Delay(10).ContinueWith(delegate(System.Threading.Tasks.Task _)
			{
				if (dragLeavePending)
				{
					dragLeavePending = false;
					_x_xxx_xx_xx__xxx_x____ = false;
					BeginRunOnMainThread(delegate
					{
						Organizer.______x____x__x_x_x_____();
					});
				}
			});
		}
		private void OnDragOver(object sender, System.Windows.DragEventArgs e)
		{
			UpdateDragEffects(e);
		}
		/// <summary>
		/// Converts the pointer to view coordinates, then lets the organizer decide first. Its
		/// delegate receives the data, a hit result for the point and the coordinates, and fills
		/// dropEffect by ref. Only a true return uses that effect, and an effect outside Copy, Move
		/// and Link becomes None.
		/// </summary>
		private void UpdateDragEffects(System.Windows.DragEventArgs e)
		{
			Point point = e.GetPosition(this);
			__x___xxxxx_xxxxxx__xxx dropEffect = default(__x___xxxxx_xxxxxx__xxx);
			if (Organizer._x__x_xx______x_xx_xx__ != null && Organizer._x__x_xx______x_xx_xx__(e.Data, Organizer.__x_xx_xxxxx_xx___xx____(new SKPoint((float)point.X, (float)point.Y), true), (float)point.X, (float)point.Y, ref dropEffect))
			{
				switch (dropEffect)
				{
				case __x___xxxxx_xxxxxx__xxx.Copy:
					e.Effects = System.Windows.DragDropEffects.Copy;
					return;
				case __x___xxxxx_xxxxxx__xxx.Move:
					e.Effects = System.Windows.DragDropEffects.Move;
					return;
				case __x___xxxxx_xxxxxx__xxx.Link:
					e.Effects = System.Windows.DragDropEffects.Link;
					return;
				default:
					e.Effects = System.Windows.DragDropEffects.None;
					return;
				}
			}
			else
			{
				// When the organizer does not decide, it still receives the pointer position, and
				// the effect falls back to a choice based only on the formats offered.
				Organizer._____x_xx__xx___xxxxx_x_((float)point.X, (float)point.Y);
				e.Effects = this.GetDefaultDragEffects(e);
			}
		}
		/// <summary>
		/// The checks run in a fixed order, and the first matching format decides. For example,
		/// data offering both a bitmap and text returns None when Organizer._x__xxxxxx_x_x_x__xx__
		/// is false, because the bitmap check wins before text is considered. Link and file formats
		/// give Link, and text alone gives Copy.
		/// </summary>
		private System.Windows.DragDropEffects GetDefaultDragEffects(System.Windows.DragEventArgs e)
		{
			string[] formats = e.Data.GetFormats();
			if (formats.Contains(bitmapFormat))
			{
				if (Organizer._x__xxxxxx_x_x_x__xx__)
				{
					return System.Windows.DragDropEffects.Copy;
				}
				return System.Windows.DragDropEffects.None;
			}
			else if (formats.Contains(linkFormat))
			{
				return System.Windows.DragDropEffects.Link;
			}
			else
			{
				if (formats.Contains(fileDropFormat) || formats.Contains(encodedFileListFormat))
				{
					return System.Windows.DragDropEffects.Link;
				}
				if (formats.Contains(textFormat))
				{
					return System.Windows.DragDropEffects.Copy;
				}
				return System.Windows.DragDropEffects.None;
			}
		}
		private void OnDrop(object sender, System.Windows.DragEventArgs e)
		{
			_x_xxx_xx_xx__xxx_x____ = false;
			// An organizer drop handler, if set, gets the raw data first; a true return means it
			// consumed the drop.
			System.Func<object, bool> dropHandler = Organizer._____xx_x_____xxx___x__;
			if (dropHandler != null && dropHandler(e.Data))
			{
				return;
			}
			// A second organizer check that can end the drop before any format-based insertion.
			if (Organizer._xxxx___xx__x_x_____())
			{
				return;
			}
			string[] formats = e.Data.GetFormats();
			// Bitmaps are inserted only when Organizer._x__xxxxxx_x_x_x__xx__ allows it; otherwise
			// the drop falls through to the link, file and text checks.
			if (formats.Contains(bitmapFormat) && Organizer._x__xxxxxx_x_x_x__xx__)
			{
				System.Drawing.Bitmap bitmap = e.Data.GetData(bitmapFormat) as System.Drawing.Bitmap;
				SKBitmap bitmap2 = bitmap.ToSKBitmap();
				Organizer._x____x____x________xx_x(bitmap2);
				return;
			}
			if (formats.Contains(linkFormat))
			{
				// For a link drop, the inserted string comes from the text format, not from
				// linkFormat itself.
				Organizer._x____x____x________xx_x(e.Data.GetData(textFormat) as string, false);
				return;
			}
			if (formats.Contains(fileDropFormat) || formats.Contains(encodedFileListFormat))
			{
				bool decoded;
				string[] array = this.GetDraggedFiles(e.Data, out decoded);
				if (array != null)
				{
					string[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						string str = array2[i];
						Organizer._x____x____x________xx_x(str, false);
						// With more than one file, a separator string follows each path, including
						// the last. Two files give four insert calls: path one, separator, path
						// two, separator.
						if (array.Length > 1)
						{
							Organizer._x____x____x________xx_x(DecodeString("ª", ""), false);
						}
					}
					// The method returns only when a file list was obtained. A null list falls out
					// with nothing inserted, because the text branch is an else-if of the file
					// check.
					return;
				}
			}
			else if (formats.Contains(textFormat))
			{
				Organizer._x____x____x________xx_x(e.Data.GetData(textFormat) as string, false);
			}
		}
		/// <summary>
		/// data must be a WPF IDataObject. With anything else, the as-cast leaves dataObject null
		/// and the next call throws; the same holds for the data helpers below.
		/// </summary>
		public bool _x_x_x__xx___x_xxx___x_(object data)
		{
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			string[] formats = dataObject.GetFormats();
			return formats.Contains(bitmapFormat);
		}
		public SKBitmap _x_x__xxx_xxxxx_x_xx_x(object data)
		{
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			return (dataObject.GetData(bitmapFormat) as System.Drawing.Bitmap).ToSKBitmap();
		}
		public bool HasDraggedFiles(object data)
		{
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			string[] formats = dataObject.GetFormats();
			return formats.Contains(fileDropFormat) || formats.Contains(encodedFileListFormat);
		}
		/// <summary>
		/// The encoded byte-array format is preferred whenever the organizer supplies a decoder and
		/// that decoder returns non-null; only then is decoded true. Otherwise the plain file-drop
		/// list is returned, which is null when that format is absent.
		/// </summary>
		public string[] GetDraggedFiles(object data, out bool decoded)
		{
			decoded = false;
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			byte[] array = dataObject.GetData(encodedFileListFormat) as byte[];
			if (array != null && Organizer.__xx_xx____xx____xx_xx_ != null)
			{
				string[] array2 = Organizer.__xx_xx____xx____xx_xx_(array);
				if (array2 != null)
				{
					decoded = true;
					return array2;
				}
			}
			return dataObject.GetData(fileDropFormat) as string[];
		}
		public bool HasDraggedText(object data)
		{
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			string[] formats = dataObject.GetFormats();
			return formats.Contains(textFormat);
		}
		public string GetDraggedText(object data)
		{
			System.Windows.IDataObject dataObject = data as System.Windows.IDataObject;
			return dataObject.GetData(textFormat) as string;
		}
		/// <summary>
		/// Binds the six standard application commands to this element, so menu items, key gestures
		/// or buttons that target this view with them reach the editor.
		/// </summary>
		private void RegisterCommandBindings()
		{
			ExecutedRoutedEventHandler executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				__xx__xxx_x_x__x__xx__xx();
			};
			CommandBinding item = new CommandBinding(System.Windows.Input.ApplicationCommands.Cut, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
			executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				_x_xxx__xx__xxxx__xx_xx_(___x__xx_x__xx__xxxx_.Copy);
			};
			item = new CommandBinding(System.Windows.Input.ApplicationCommands.Copy, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
			executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				_____xx___xx__x____xxx_x(false, true);
			};
			item = new CommandBinding(System.Windows.Input.ApplicationCommands.Paste, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
			executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				Organizer.__xxxx_xx_x_xxx____xx__x();
			};
			item = new CommandBinding(System.Windows.Input.ApplicationCommands.Undo, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
			executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				Organizer.__xx_x__xxx__xx__x___x();
			};
			item = new CommandBinding(System.Windows.Input.ApplicationCommands.Redo, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
			executedRoutedEventHandler = delegate(object sender, ExecutedRoutedEventArgs args)
			{
				// Select-all is done as two caret moves: jump to the document start without
				// extending, then to the document end with extend set (the same second argument
				// that carries Shift in OnKeyDown). The selection built from the resulting state
				// is then applied.
				Organizer._____xxx_x_x_xxx_xx__x__(_x__x_x_xxx_x_xxxx__x_xx.DocHome, false, false);
				Organizer._____xxx_x_x_xxx_xx__x__(_x__x_x_xxx_x_xxxx__x_xx.DocEnd, true, false);
				Ixlerio._xxxxx_____x_x_x_xx_____._____xx__xx_xx__xx_x__x_ selection = new Ixlerio._xxxxx_____x_x_x_xx_____._____xx__xx_xx__xx_x__x_();
				selection._xxxx__x_____x___xx_x__x(Organizer.___xxxx_x_x___x___xx);
				selection._xx______x_xx_xx__x__xx_();
				Organizer._x__xxxx__xxxx___xxxx_x(new Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx(selection), false);
			};
			item = new CommandBinding(System.Windows.Input.ApplicationCommands.SelectAll, executedRoutedEventHandler);
			this.CommandBindings.Add(item);
		}
		private void UpdateBorder()
		{
			// Before layout ActualWidth is 0, so any positive border width returns here and the
			// rectangle is drawn on a later size change.
			if (base.ActualWidth < this.__xxx__xxxxx__x___xx__x)
			{
				return;
			}
			if (this.__xxx__xxxxx__x___xx__x == 0f)
			{
				// A zero width removes an existing rectangle; if none exists, nothing happens.
				if (this.borderRectangle != null)
				{
					this.Children.Remove(this.borderRectangle);
					this.borderRectangle = null;
					return;
				}
			}
			else
			{
				if (this.borderRectangle == null)
				{
					this.borderRectangle = new Rectangle();
					this.Children.Add(this.borderRectangle);
				}
				// The stroke colour is read from the organizer on every call, so calling
				// UpdateBorder again after a colour change repaints the border.
				this.borderRectangle.Stroke = new SolidColorBrush(Color.FromRgb(Organizer._x______xxxx_xx_x__x___._xxxxx_x___x__x_x_x___x.Red, Organizer._x______xxxx_xx_x__x___._xxxxx_x___x__x_x_x___x.Green, Organizer._x______xxxx_xx_x__x___._xxxxx_x___x__x_x_x___x.Blue));
				this.borderRectangle.StrokeThickness = (double)this.__xxx__xxxxx__x___xx__x;
				this.borderRectangle.Width = base.ActualWidth;
				this.borderRectangle.Height = base.ActualHeight;
			}
		}
		/// <summary>
		/// Setup runs once; the flag is set only at the end. Later calls only take focus when
		/// ____xx__x_x__x_x___xxxx is set.
		/// </summary>
		public void ______x__x____x_xx__x_x_()
		{
			if (_xx_xx____x___x___x_x_x)
			{
				if (____xx__x_x__x_x___xxxx)
				{
					base.Focus();
				}
				return;
			}
			this.focusTracker = new ViewFocusTracker(this);
			if (this.scrollViewer != null)
			{
				this.scrollViewer.ScrollChanged += new ScrollChangedEventHandler(this.OnScrollChanged);
				this.scrollViewer.MouseLeftButtonDown += new MouseButtonEventHandler(this.OnScrollViewerMouseLeftButtonDown);
			}
			this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChangedHandler);
			// The organizer receives the current size, truncated to whole units, before the
			// visible rect and colours are applied, so its layout exists when they arrive.
			Organizer._xxxx_xxx___xx__x___x_((int)base.ActualWidth, (int)base.ActualHeight);
			UpdateVisibleRect();
			_xxx_____x_x_x___xxxx__();
			Organizer._x__xxx_xx_xx______xxx_x = this.HasFocus;
			base.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.OnGotKeyboardFocusHandler);
			base.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.OnLostKeyboardFocusHandler);
			base.MouseWheel += new MouseWheelEventHandler(this.OnMouseWheelScroll);
			_xx_xx____x___x___x_x_x = true;
			if (____xx__x_x__x_x___xxxx)
			{
				base.Focus();
			}
		}
		private void OnMouseWheelScroll(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			if (this.scrollViewer != null)
			{
				// A standard wheel notch (Delta 120) moves the offset by 60: half the delta,
				// rounded, and upward for positive deltas. Marking the event handled stops the
				// ScrollViewer from scrolling again by its own amount.
				this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - System.Math.Round(e.Delta * 0.5));
				e.Handled = true;
			}
		}
		private void OnLostKeyboardFocusHandler(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			// The organizer's focus flag follows WPF keyboard focus, and the tracker receives the
			// raw event.
			Organizer._x__xxx_xx_xx______xxx_x = false;
			this.focusTracker.____x_x___xxx_xxxxx_x_x_(e);
		}
		private void OnGotKeyboardFocusHandler(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			Organizer._x__xxx_xx_xx______xxx_x = true;
			this.focusTracker.__x_xx___xxx__xxxxx_xx__(e);
		}
		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			// Ends the capture taken in OnMouseDown, so the release arrives here even when the
			// pointer is outside the view.
			base.ReleaseMouseCapture();
			Point point = e.GetPosition(this);
			Organizer._xxxx_x_xxxx__x____xxx_((float)point.X, (float)point.Y);
			EventHandler<_x_x__x_x__xx_xxxx__x_xx> eventHandler = this.EditorMouseUp;
			if (eventHandler != null)
			{
				eventHandler(this, new _x_x__x_x__xx_xxxx__x_xx((float)point.X, (float)point.Y, (int)e.ChangedButton));
			}
		}
		protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			Point point = e.GetPosition(this);
			// Hover and drag tracking receive the position plus the live state of all four
			// modifier keys on each move.
			Organizer.__x__x__xxxxxxxx___xx_x((float)point.X, (float)point.Y, System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LWin) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RWin), false);
			EventHandler<_x_x__x_x__xx_xxxx__x_xx> eventHandler = this.EditorMouseMoved;
			if (eventHandler != null)
			{
				// Moves carry -1 as the button value because no button changed.
				eventHandler(this, new _x_x__x_x__xx_xxxx__x_xx((float)point.X, (float)point.Y, -1));
			}
		}
		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
		{
			Organizer._xxxx_x_x__x__xxx__x__x_();
		}
		public void TakeKeyboardFocus()
		{
			System.Windows.Input.Keyboard.Focus(this);
		}
		private void OnScrollViewerMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A left click in the scroll viewer below the view's height, in the empty area under
			// the content, is handled as a mouse-down on the view itself.
			if (e.GetPosition(this).Y > base.Height)
			{
				this.OnMouseDown(e);
			}
		}
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// Focus and capture come first, so the following key events and the matching mouse-up
			// are routed here.
			this.TakeKeyboardFocus();
			base.CaptureMouse();
			Point point = e.GetPosition(this);
			int clickedButtonIndex;
			// The index reflects held buttons, not the changed button, and left wins. For example,
			// pressing right while left is held still gives 0. The event args instead carry
			// ChangedButton.
			if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				clickedButtonIndex = 0;
			}
			else if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				clickedButtonIndex = 1;
			}
			else
			{
				clickedButtonIndex = 2;
			}
			_x_x__x_x__xx_xxxx__x_xx mouseArgs = new _x_x__x_x__xx_xxxx__x_xx((float)point.X, (float)point.Y, (int)e.ChangedButton);
			EventHandler<_x_x__x_x__xx_xxxx__x_xx> eventHandler = this.EditorMouseDown;
			if (eventHandler != null)
			{
				eventHandler(this, mouseArgs);
			}
			// EditorMouseDown subscribers can set this flag to keep the organizer from handling
			// the press. Otherwise the flag is set here and the organizer gets position, click
			// count (for double and triple clicks), button index and modifiers.
			if (!mouseArgs.____x_x_____xx_x__x_xxx_)
			{
				mouseArgs.____x_x_____xx_x__x_xxx_ = true;
				SKPoint clickedPoint = new SKPoint((float)point.X, (float)point.Y);
				bool handled;
				Organizer.____x__x_x_xx___xxx___xx((float)point.X, (float)point.Y, e.ClickCount, clickedButtonIndex, System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt), System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LWin) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RWin), false, clickedPoint, out handled);
			}
		}
		protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
		{
			// Only modifier releases are handled. The organizer gets a refreshed pointer position
			// with the new modifier state, so hover feedback that depends on Ctrl or Shift updates
			// without mouse movement.
			if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift || e.Key == System.Windows.Input.Key.LeftAlt || e.Key == System.Windows.Input.Key.RightAlt || e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl || e.Key == System.Windows.Input.Key.LWin || e.Key == System.Windows.Input.Key.RWin)
			{
				Point point = System.Windows.Input.Mouse.GetPosition(this);
				bool isShiftDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);
				bool isCtrlDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
				bool isAltDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt);
				bool isWinDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LWin) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RWin);
				Organizer.__x__x__xxxxxxxx___xx_x((float)point.X, (float)point.Y, isShiftDown, isCtrlDown, isAltDown, isWinDown, false);
				EventHandler<_xxxx___x_xxxxxxx__> eventHandler = this._______x_x_xxx_x__x__x_x;
				if (eventHandler != null)
				{
					eventHandler(this, new _xxxx___x_xxxxxxx__(isShiftDown, isCtrlDown, isAltDown, isWinDown));
				}
				e.Handled = true;
				return;
			}
		}
		protected override void OnTextInput(System.Windows.Input.TextCompositionEventArgs e)
		{
			// The organizer gets the raw text first and can swallow it entirely.
			if (Organizer.__xxx__x_x___xx_xx_xxx_(e.Text))
			{
				e.Handled = true;
				return;
			}
			base.OnTextInput(e);
			if (!e.Handled)
			{
				// Empty text and two specific single-character inputs are left unhandled and never
				// reach the editor.
				if (string.IsNullOrEmpty(e.Text) || e.Text == DecodeString("m", "«cjüÝr'».(Å'") || e.Text == DecodeString("¶", "g\u0090èÝ\u00A0Ô\u0098Ø"))
				{
					return;
				}
				string input;
				// A character outside the Basic Multilingual Plane can arrive as two TextInput
				// events carrying one surrogate each. The first is held and marked handled; the
				// second is joined to it, giving a two-char string inserted as one unit.
				if (e.Text.Length == 1 && char.IsSurrogate(e.Text[0]))
				{
					if (!this.pendingHighSurrogate.HasValue)
					{
						this.pendingHighSurrogate = new char?(e.Text[0]);
						e.Handled = true;
						return;
					}
					char? c = this.pendingHighSurrogate;
					input = c.ToString() + e.Text;
					this.pendingHighSurrogate = null;
				}
				else
				{
					input = e.Text;
				}
				string text = input;
				bool consumed;
				// The organizer may transform the text or consume it; only unconsumed text is
				// inserted, using the string it returned.
				string text2 = Organizer._xx_____xxx___xxxx_xx(text, out consumed);
				if (!consumed)
				{
					bool inserted;
					Organizer._x___x____xxxx_x__xx_x(text2, out inserted);
				}
				e.Handled = true;
			}
		}
		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			__xx____xxx__xx___xxx___ keyDownEventArgs = new __xx____xxx__xx___xxx___(e);
			EventHandler<__xx____xxx__xx___xxx___> eventHandler = this.EditorKeyDown;
			if (eventHandler != null)
			{
				eventHandler(this, keyDownEventArgs);
			}
			// An EditorKeyDown subscriber can cancel the key by setting this flag, which also
			// marks the WPF event handled.
			if (keyDownEventArgs._xxx___x___xxxx__x_xx__)
			{
				e.Handled = true;
				return;
			}
			// Modifier presses update the organizer the same way modifier releases do in OnKeyUp,
			// then stop.
			if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift || e.Key == System.Windows.Input.Key.LeftAlt || e.Key == System.Windows.Input.Key.RightAlt || e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl || e.Key == System.Windows.Input.Key.LWin || e.Key == System.Windows.Input.Key.RWin)
			{
				e.Handled = true;
				Point point = System.Windows.Input.Mouse.GetPosition(this);
				bool isShiftDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);
				bool isCtrlDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
				bool isAltDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt);
				bool isWinDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LWin) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RWin);
				Organizer.__x__x__xxxxxxxx___xx_x((float)point.X, (float)point.Y, isShiftDown, isCtrlDown, isAltDown, isWinDown, false);
				EventHandler<_xxxx___x_xxxxxxx__> modifierHandler = this._______x_x_xxx_x__x__x_x;
				if (modifierHandler != null)
				{
					modifierHandler(this, new _xxxx___x_xxxxxxx__(isShiftDown, isCtrlDown, isAltDown, isWinDown));
				}
				return;
			}
			bool shift = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);
			bool ctrl = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
			// Navigation keys are resolved first. Shift extends the selection, and any navigation
			// key ends processing here.
			_x__x_x_xxx_x_xxxx__x_xx scrollMoveMode = this.GetScrollMoveMode(e);
			if (scrollMoveMode != _x__x_x_xxx_x_xxxx__x_xx.NoScroll)
			{
				e.Handled = true;
				Organizer._____xxx_x_x_xxx_xx__x__(scrollMoveMode, shift, true);
				return;
			}
			int caretPosition = Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__;
			// At certain caret positions, every key except Return is swallowed without effect, as
			// decided by the two organizer checks on the caret index.
			if (Organizer.__xxx_x_____xx__xx___x_._xxxxxx__xxxx_x___xxx_(caretPosition) && Organizer.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(caretPosition) == Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx._x_xxx_xx__xx_x_x____x_ && e.Key != System.Windows.Input.Key.Return)
			{
				e.Handled = true;
				return;
			}
			System.Windows.Input.Key key = e.Key;
			switch (key)
			{
			// The first argument separates Backspace (true) from Delete (false), and Ctrl is
			// passed along so word-wise deletion can apply.
			case System.Windows.Input.Key.Back:
				e.Handled = true;
				Organizer._xx__xx_x__xxx_x_xxx_xxx(true, ctrl, false);
				return;
			case System.Windows.Input.Key.Delete:
				e.Handled = true;
				Organizer._xx__xx_x__xxx_x_xxx_xxx(false, ctrl, false);
				return;
			case System.Windows.Input.Key.Tab:
				e.Handled = true;
				// When this organizer flag is set, Tab moves WPF keyboard focus to the next
				// element, or the previous one with Shift, instead of editing.
				if (Organizer.__xxx_x_____xx__xx___x_._x_xxx_xx_x_xxx_x___)
				{
					if (!shift)
					{
						base.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
						return;
					}
					base.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Previous));
					return;
				}
				Organizer._x_xxx_xxx___xx_x__xx___(shift);
				return;
			case System.Windows.Input.Key.Return:
				{
					// Return does nothing, and is left unhandled, when the same organizer flag is
					// set or __x_____xx_x___x is false.
					if (Organizer.__xxx_x_____xx__xx___x_._x_xxx_xx_x_xxx_x___ || !Organizer.__xxx_x_____xx__xx___x_.__x_____xx_x___x)
					{
						return;
					}
					bool inserted;
					if (shift)
					{
						// Shift+Return inserts one fixed break string; otherwise the replacement,
						// break and list checks below are tried in turn.
						Organizer._x___x____xxxx_x__xx_x(Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.____xx_xx_____xx_xx_xxxx, out inserted);
						e.Handled = true;
						return;
					}
					string replacement = null;
					if (Organizer.__xxx_x_____xx__xx___x_.____xx__x__xxx____xx_x__(Organizer.___xxxx_x_x___x___xx, ref replacement))
					{
						// A replacement found at the caret is routed through the link method with
						// -1 coordinates and fromMouse false, so LinkClicked subscribers see it
						// like a clicked link.
						this.___xx_xxxx___xx____xx_x_(replacement, -1f, -1f, Organizer.___xxxx_x_x___x___xx.____xx__x_xx____xx_xx___, false);
						return;
					}
					if (Organizer.__xxx_x_____xx__xx___x_._x_xxx__xxxxx__x___x_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_))
					{
						Organizer._x___x____xxxx_x__xx_x(Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.________x_x__xx___x___x, out inserted);
						e.Handled = true;
						return;
					}
					Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx listItem = default(Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx);
					// If the list check fails, the key is left unhandled and no text is inserted.
					if (!Organizer.__xxx_x_____xx__xx___x_._xx___xx_x___xxx_x_x_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, ref listItem))
					{
						return;
					}
					Organizer._x___x____xxxx_x__xx_x(Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xx___xxx__x____x______, out inserted);
					e.Handled = true;
					return;
				}
			case System.Windows.Input.Key.Escape:
				// Escape calls the same organizer method that a finished drag-leave calls.
				Organizer.______x____x__x_x_x_____();
				return;
			case System.Windows.Input.Key.LineFeed:
			case System.Windows.Input.Key.Clear:
				return;
			}
		}
		/// <summary>
		/// IsFocused is logical focus within the focus scope, while HasFocus below is WPF keyboard
		/// focus; the two can differ.
		/// </summary>
		public bool _x__x__xx_xxx_x_x_xx_xxx
		{
			get
			{
				return base.IsFocused;
			}
		}
		public bool HasFocus
		{
			get
			{
				return base.IsKeyboardFocused;
			}
		}
		public void _____xx___xx__x____xxx_x(bool plainText, bool atCaret)
		{
			this.editCommands._____xx__x______x_x_x_x(plainText, atCaret);
		}
		public bool __xx__xxx_x_x__x__xx__xx()
		{
			return this.editCommands._x__x___x_x_xx_xx__x_xxx();
		}
		public bool _x_xxx__xx__xxxx__xx_xx_(___x__xx_x__xx__xxxx_ copyMode = ___x__xx_x__xx__xxxx_.Copy)
		{
			return this.editCommands._xx___x____xx__x_xxxxx_(copyMode);
		}
		/// <summary>
		/// The method has side effects as well as returning a mode. Page Up/Down without Shift
		/// first tell the organizer a direction (-1 or 1), and Ctrl+Up/Down scroll the viewer by
		/// the organizer's step size while still returning the plain cursor move. Home/End with
		/// Ctrl target the document, otherwise the column.
		/// </summary>
		private _x__x_x_xxx_x_xxxx__x_xx GetScrollMoveMode(System.Windows.Input.KeyEventArgs e)
		{
			bool shift = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);
			bool ctrl = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
			bool alt = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt);
			bool win = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LWin) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RWin);
			switch (e.Key)
			{
			case System.Windows.Input.Key.Prior:
				if (!shift)
				{
					Organizer.___x__x__xxxxx___xx__xx(-1f);
				}
				return _x__x_x_xxx_x_xxxx__x_xx.PageUp;
			case System.Windows.Input.Key.Next:
				if (!shift)
				{
					Organizer.___x__x__xxxxx___xx__xx(1f);
				}
				return _x__x_x_xxx_x_xxxx__x_xx.PageDown;
			case System.Windows.Input.Key.Home:
				if (ctrl)
				{
					return _x__x_x_xxx_x_xxxx__x_xx.DocHome;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.ColumnHome;
			case System.Windows.Input.Key.End:
				if (ctrl)
				{
					return _x__x_x_xxx_x_xxxx__x_xx.DocEnd;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.ColumnEnd;
			case System.Windows.Input.Key.Up:
				if (ctrl)
				{
					this.scrollViewer?.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - Organizer.___x___x_x______x_xx__xx);
					return _x__x_x_xxx_x_xxxx__x_xx.CursorUp;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.CursorUp;
			case System.Windows.Input.Key.Down:
				if (ctrl)
				{
					this.scrollViewer?.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset + Organizer.___x___x_x______x_xx__xx);
					return _x__x_x_xxx_x_xxxx__x_xx.CursorDown;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.CursorDown;
			case System.Windows.Input.Key.Left:
				if (ctrl)
				{
					return _x__x_x_xxx_x_xxxx__x_xx.WordLeft;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.CursorLeft;
			case System.Windows.Input.Key.Right:
				if (ctrl)
				{
					return _x__x_x_xxx_x_xxxx__x_xx.WordRight;
				}
				return _x__x_x_xxx_x_xxxx__x_xx.CursorRight;
			default:
				return _x__x_x_xxx_x_xxxx__x_xx.NoScroll;
			}
		}
		/// <summary>
		/// After the viewport moves, the pointer may be over different content without moving. Its
		/// position is sent to the organizer again, converted from window to screen to view
		/// coordinates. The window and visibility check keeps PointToScreen from running while the
		/// view is not shown.
		/// </summary>
		private void OnScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
		{
			this.UpdateVisibleRect();
			Window window = Window.GetWindow(this);
			if (window != null && base.IsVisible)
			{
				Point screen = System.Windows.Input.Mouse.GetPosition(window);
				screen = window.PointToScreen(screen);
				screen = this.PointFromScreen(screen);
				Organizer.___xxxxx_xxx_xxxxxx_x_x_((float)screen.X, (float)screen.Y);
			}
		}
		private void OnSizeChangedHandler(object sender, System.Windows.SizeChangedEventArgs e)
		{
			// Sizes are truncated to whole units; 300.6 by 120.9 becomes 300 by 120.
			Organizer._xxxx_xxx___xx__x___x_((int)e.NewSize.Width, (int)e.NewSize.Height);
			this.UpdateBorder();
		}
		/// <summary>
		/// Pairs with __x___xxxxx_x__x_x___x_: this takes a view from the pool and adds it to
		/// Children, and that removes it from Children and returns it to the pool.
		/// </summary>
		public IIxlerioCanvasView ____x__x____xxx_xx____x_(IIxlerioSheet sheet)
		{
			___x_xxx__x___xxxx_xxxxx canvasView = this.AcquireCanvasView(sheet);
			this.Children.Add(canvasView);
			return canvasView;
		}
		public void _x_xx_x____xxxxxx__xxxxx(IIxlerioCanvasView canvasView, SKRect bounds)
		{
			// With a border, the bounds are first clipped to the area inside it. Border 2 on a
			// 100×50 view clips to (2,2,98,48).
			if (this.__xxx__xxxxx__x___xx__x > 0f)
			{
				SKRect rect = new SKRect(0f, 0f, (float)base.ActualWidth, (float)base.ActualHeight);
				rect.Inflate(-this.__xxx__xxxxx__x___xx__x, -this.__xxx__xxxxx__x___xx__x);
				bounds.Intersect(rect);
			}
			// The net effect grows the rect by one unit at top and bottom, because Height is read
			// after Top moves. Example: (10,20,60,40) becomes Top 19, Height 21, Bottom
			// 19+21+1=41, giving (10,19,60,41). A negative width or height collapses to zero
			// instead.
			bounds.Top -= 1f;
			bounds.Right = System.Math.Max(bounds.Left, bounds.Left + bounds.Width);
			bounds.Bottom = System.Math.Max(bounds.Top, bounds.Top + bounds.Height + 1f);
			// The assignment is skipped when canvasView.___x_xx_xx_x_______x_x__ already equals
			// the adjusted bounds.
			if (canvasView.___x_xx_xx_x_______x_x__ != bounds)
			{
				canvasView.___xxx____x__xxx_____x_ = bounds;
			}
		}
		/// <summary>
		/// Unlike the SizeChanged path, this sets the canvas Width itself and also refreshes the
		/// visible rect before redrawing the border.
		/// </summary>
		internal void _x__x_xx__xxx_xx__xx__x_(System.Windows.Size size)
		{
			Organizer._xx_x__xx_xxxxx__x((int)size.Width, (int)size.Height);
			base.Width = size.Width;
			UpdateVisibleRect();
			UpdateBorder();
		}
		/// <summary>
		/// The view must have come from ____x__x____xxx_xx____x_, because the cast assumes this
		/// view's own canvas view type.
		/// </summary>
		public void __x___xxxxx_x__x_x___x_(IIxlerioCanvasView canvasView)
		{
			___x_xxx__x___xxxx_xxxxx view = (object)canvasView as ___x_xxx__x___xxxx_xxxxx;
			this.Children.Remove(view);
			ReleaseCanvasView(view);
		}
		public void __x_xx____x_x____x_x_xxx(SKRect caretRect)
		{
			// Posted to the dispatcher so it runs after pending layout and can be called from any
			// thread.
			base.Dispatcher.BeginInvoke(new System.Action(delegate
			{
				if (!float.IsNaN(caretRect.Height))
				{
					if (!float.IsNaN(this.visibleRect.Height))
					{
						// The caret rect is scaled by the organizer factor into the scroll
						// viewer's coordinates before the containment test.
						caretRect = WelreLio.__xxxxxxx_xx_x_x_xxx_x__._xxx__xx_x_x__xxx______.Scale(caretRect, this.Organizer._x____x_x_xxxxx_xxxx_x_x);
						if (!this.visibleRect.Contains(caretRect))
						{
							try
							{
								// Only vertical scrolling happens. A caret above the viewport is
								// aligned to the top, and otherwise its bottom is aligned to the
								// viewport bottom. Viewport height 500 and scaled caret 600–620
								// give offset 620-500=120.
								if (caretRect.Top < this.visibleRect.Top)
								{
									this.scrollViewer?.ScrollToVerticalOffset((double)caretRect.Top);
								}
								else
								{
									this.scrollViewer?.ScrollToVerticalOffset((double)(caretRect.Bottom - this.visibleRect.Height));
								}
							}
							catch (ArgumentOutOfRangeException)
							{
								Log.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", ""), new object[0]), 914);
							}
						}
					}
				}
			}), new object[0]);
		}
		/// <summary>
		/// Created lazily once per process, and only when an entry assembly exists; without one,
		/// the field stays null and null is returned. Its data directories come from the two static
		/// strings, with the entry assembly directory as the default.
		/// </summary>
		public ___x____xxxxxxxxx_x_x__x _xxx_xxx_x_xx_____xxx()
		{
			if (spellChecker == null)
			{
				Assembly entryAssembly = Assembly.GetEntryAssembly();
				if (entryAssembly != null)
				{
					string directoryName = System.IO.Path.GetDirectoryName(entryAssembly.Location);
					spellChecker = new WindowsSpellChecker();
					if (_xx__xxx_x_x_x________xx == null)
					{
						_xx__xxx_x_x_x________xx = directoryName;
					}
					spellChecker.Initialize(_xxx_x_x_xx__x__x__x__, _xx__xxx_x_x_x________xx, directoryName, null);
				}
			}
			return spellChecker;
		}
		/// <summary>
		/// EditorMouseDown, EditorKeyDown and LinkClicked subscribers can pre-empt the default
		/// behaviour through flags on their argument objects.
		/// </summary>
		public event EventHandler<_x__xxxxxxx_xxxx_x_xx_x_> EditorResized;
		public event EventHandler<_x_x__x_x__xx_xxxx__x_xx> EditorMouseDown;
		public event EventHandler<_x_x__x_x__xx_xxxx__x_xx> EditorMouseUp;
		public event EventHandler<_x_x__x_x__xx_xxxx__x_xx> EditorMouseMoved;
		public event EventHandler<__xx____xxx__xx___xxx___> EditorKeyDown;
		public event EventHandler<_____xxx_x___x___x______> LinkClicked;
		public event EventHandler<_xxxx___x_xxxxxxx__> _______x_x_xxx_x__x__x_x;
		public event EventHandler<___xx___x__x_xx_xxxx____> _xx__xx__x_x___x_xx_x;
		public event EventHandler<_xxxx___x_xx__xx______x_> _x_xxxxxxxx___x_xxx__;
		public bool __x____xx_xx_x_x_xx__xx()
		{
			return false;
		}
		/// <summary>
		/// Without a scroll viewer the rect keeps its last value; it starts as an empty rect.
		/// </summary>
		public void UpdateVisibleRect()
		{
			if (this.scrollViewer != null)
			{
				this.visibleRect = new SKRect((float)this.scrollViewer.ContentHorizontalOffset, (float)this.scrollViewer.ContentVerticalOffset, (float)this.scrollViewer.ContentHorizontalOffset + (float)this.scrollViewer.ViewportWidth, (float)this.scrollViewer.ContentVerticalOffset + (float)this.scrollViewer.ViewportHeight);
			}
		}
		public SKRect __x_x_x_x__x_x_x_____xx_()
		{
			return this.visibleRect;
		}
		/// <summary>
		/// Posted to the dispatcher, so the new height and the EditorResized event apply later on
		/// the UI thread, not during the call.
		/// </summary>
		public void SetHeight(float height)
		{
			base.Dispatcher.BeginInvoke(new System.Action(delegate
			{
				base.Height = (double)height;
				this.EditorResized?.Invoke(this, new _x__xxxxxxx_xxxx_x_xx_x_((float)base.Width, height));
			}), new object[0]);
		}
		float IIxlerioWrapperView.Height
		{
			get
			{
				return (float)base.Height;
			}
		}
		public float __x___xx______x_x__x_x_x
		{
			get
			{
				// When hosted directly in a ScrollContentPresenter, the viewport height is
				// reported rather than the content height.
				if (base.VisualParent != null && base.VisualParent is ScrollContentPresenter)
				{
					return (float)((ScrollContentPresenter)base.VisualParent).ActualHeight;
				}
				return (float)base.Height;
			}
		}
		public bool _xxxx_xxxx_x_xxx_xx_xxxx
		{
			get
			{
				// Reads the global mouse state, so a left button held over another element also
				// counts.
				return System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed;
			}
		}
		public bool _x__x_x_xxxx_xxxx__x___
		{
			get
			{
				return false;
			}
		}
		public bool ___xx_xxxx___xx____xx_x_(string link, float x, float y, Ixlerio.TextModel.TextPosition position, bool fromMouse)
		{
			// LinkClicked subscribers see the link first and can claim it with the args flag,
			// which skips the default handling below.
			_____xxx_x___x___x______ linkArgs = new _____xxx_x___x___x______(link, x, y, position, fromMouse);
			EventHandler<_____xxx_x___x___x______> eventHandler = this.LinkClicked;
			if (eventHandler != null)
			{
				eventHandler(this, linkArgs);
			}
			if (linkArgs._xx___x__x_x_____xx_x__x)
			{
				return true;
			}
			if (string.IsNullOrEmpty(link))
			{
				return true;
			}
			Uri linkUri;
			// Only absolute http, https and mailto URIs are opened. A relative path or a file: URI
			// is ignored, and the method still returns true.
			if (!Uri.TryCreate(link, UriKind.Absolute, out linkUri) || (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps && linkUri.Scheme != Uri.UriSchemeMailto))
			{
				return true;
			}
			try
			{
				// The link is handed to the operating system to open. A failure is logged with the
				// link and the exception and does not propagate; every path returns true.
				Process.Start(linkUri.AbsoluteUri);
			}
			catch (Exception ex)
			{
				Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", "gdDE\u009BJ¶\u00ADðfKDÚ") + link + DecodeString("±µ¿", "ó|¿a£¦4") + string.Format("{0}", ex), new object[0]), 1007);
			}
			return true;
		}
		public void BeginRunOnMainThread(System.Action action)
		{
			// Queues the action asynchronously on the UI thread and returns at once.
			base.Dispatcher.BeginInvoke(action, new object[0]);
		}
		public void _____xx_xxx_xxxx__xx_(System.Action action)
		{
			try
			{
				// Runs the action synchronously on the UI thread. The cancellation exception the
				// dispatcher raises during shutdown is logged rather than propagated.
				base.Dispatcher.Invoke(action);
			}
			catch (System.Threading.Tasks.TaskCanceledException ex)
			{
				Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("ÓöëÂÄÇ\u009A¤°¬³\u00AD\u0090\u0082\u009D\u0097!aa6VAQSp.1!>9,\u0004<\u0019\u0016èÙüéÇÈÔöÐ¡\u009B²³\u0095ÈÂÖ\u0089me`:BIA\u0016_!k;>\u000E\u0008\u001C\u0010\u0018£ã÷¸þÖÝ\u0094Ì£ºð²¦\u008C\u0098\u009A\u0094e'0RfFICN('!l}", "") + string.Format("{0}", ex), new object[0]), 1020);
			}
		}
		public float _x__xxxx__x_x___xxx_xx_x
		{
			get
			{
				// The scale must be the same on both axes, otherwise an exception is thrown. At
				// 150% display scaling it returns 1.5.
				System.Windows.DpiScale dpi = VisualTreeHelper.GetDpi(this);
				if (dpi.DpiScaleX != dpi.DpiScaleY)
				{
					throw new Exception(DecodeString("", "") + string.Format("{0}", dpi.DpiScaleX) + DecodeString(")TgwvORV$\u0011uv", "") + string.Format("{0}", dpi.DpiScaleY));
				}
				return (float)dpi.DpiScaleX;
			}
		}
		public float __x_xxx_x_x_xxxx___x_xx_
		{
			get
			{
				return 1f;
			}
		}
		public bool _xx_xx____x___x___x_x_x
		{
			// Set only by the one-time setup method, and used as its guard.
			get;
			private set;
		}
		public bool ____xx__x_x__x_x___xxxx
		{
			get;
			set;
		}
		/// <summary>
		/// When set, right-click menus are not built here; the handler gets the position and text
		/// position instead.
		/// </summary>
		public ClickHandler _x_xxxx__xx_xxxxx_xxxxxx
		{
			get;
			set;
		}
		/// <summary>
		/// True while a drag is over the view: set on enter, and cleared on drop or after a
		/// confirmed leave.
		/// </summary>
		public bool _x_xxx_xx_xx__xxx_x____
		{
			get;
			set;
		}
		public float _x_xxxx__x__xx__x_xx__xx
		{
			get
			{
				if (this.scrollViewer == null)
				{
					return 0f;
				}
				return (float)this.scrollViewer.VerticalOffset;
			}
		}
		public void _x_xx_xxxx_xx_xx__x_xxx_(__x_xxxxxx_x__x_______xx cursor)
		{
			// Cursor kinds without a case here leave the current cursor unchanged.
			switch (cursor)
			{
			default:
				return;
			case __x_xxxxxx_x__x_______xx.Default:
				base.Cursor = Cursors.Arrow;
				return;
			case __x_xxxxxx_x__x_______xx.IBeam:
				base.Cursor = Cursors.IBeam;
				return;
			case __x_xxxxxx_x__x_______xx.Finger:
				base.Cursor = Cursors.Hand;
				return;
			}
		}
		public void ___xx_xx_x__x_x_x_x_xxxx(__x_xxxxxx_x__x_______xx cursor)
		{
			// Uses the same mapping as the method above, so the two calls currently behave
			// identically.
			switch (cursor)
			{
			default:
				return;
			case __x_xxxxxx_x__x_______xx.Default:
				base.Cursor = Cursors.Arrow;
				return;
			case __x_xxxxxx_x__x_______xx.IBeam:
				base.Cursor = Cursors.IBeam;
				return;
			case __x_xxxxxx_x__x_______xx.Finger:
				base.Cursor = Cursors.Hand;
				return;
			}
		}
		public void _xxx____x___x_x_x__x_x_x()
		{
			// Returns every active canvas view to the shared pool and drops the scroll and size
			// subscriptions. The listed events lose their subscribers, so a reused view does not
			// notify old listeners.
			this.ReleaseAllCanvasViews();
			if (this.scrollViewer != null)
			{
				this.scrollViewer.ScrollChanged -= new ScrollChangedEventHandler(this.OnScrollChanged);
			}
			this.SizeChanged -= new SizeChangedEventHandler(this.OnSizeChangedHandler);
			this.EditorResized = null;
			this.EditorMouseDown = null;
			this.EditorKeyDown = null;
			this.LinkClicked = null;
			this.EditorMouseMoved = null;
		}
		public void _xxx_____x_x_x___xxxx__()
		{
			if (this.scrollViewer != null && Organizer != null)
			{
				// The background is posted to the UI thread, and the border is redrawn so its
				// organizer-supplied colour is refreshed too.
				this.BeginRunOnMainThread(delegate
				{
					scrollViewer.Background = new SolidColorBrush(Color.FromRgb(Organizer._x______xxxx_xx_x__x___._x___xxxx___x__xx.Red, Organizer._x______xxxx_xx_x__x___._x___xxxx___x__xx.Green, Organizer._x______xxxx_xx_x__x___._x___xxxx___x__xx.Blue));
				});
			}
			this.UpdateBorder();
		}
		public bool _xxxx_x____x_x_x___x_x_(string link, float x, float y, Ixlerio.TextModel.TextPosition position, int button)
		{
			_xxxx___x_xx__xx______x_ hoverArgs = new _xxxx___x_xx__xx______x_(link, x, y, position, button);
			EventHandler<_xxxx___x_xx__xx______x_> eventHandler = this._x_xxxxxxxx___x_xxx__;
			if (eventHandler != null)
			{
				eventHandler(this, hoverArgs);
			}
			// Returns the subscriber's answer, or false when nobody handles the event.
			return hoverArgs._xx_x_xxx__x_x_xxxxx_x_;
		}
		public void ____xxxx__xxxx__xxxxx__x(float x, float y, Ixlerio.TextModel.TextPosition position, ___xx__x_____xxx__x hitObject, string hint)
		{
			if (this._x_xxxx__xx_xxxxx_xxxxxx != null)
			{
				this._x_xxxx__xx_xxxxx_xxxxxx(x, y, position);
				return;
			}
			System.Windows.Controls.ContextMenu cm;
			Ixlerio.TextModel.TextPosition start;
			Ixlerio.TextModel.TextPosition end;
			string word = this.Organizer.__xxx_x_____xx__xx___x_._x_xxxx_x_x__x_xxx____(position, out start, out end);
			// The spelling menu appears only when the organizer check at the position is false,
			// nothing was hit, the organizer flags the word, and the selection property is false.
			// In every other case the generic cut/copy/paste menu is shown.
			if (!this.Organizer.__xxx_x_____xx__xx___x_._xx___xxxxxxxx_xx__xxx_(position, position, true, false) && hitObject == null && this.Organizer.___xxxxxxxxxxxx__xxx_x_x(word) && !this.Organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_)
			{
				List<string> suggestions = spellChecker.GetGuesses(word);
				System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu
				{
					Placement = System.Windows.Controls.Primitives.PlacementMode.Relative,
					PlacementTarget = this,
					HorizontalOffset = (double)x,
					VerticalOffset = (double)y
				};
				if (suggestions.Count > 0)
				{
					// Each foreach iteration captures its own suggestion, so each item replaces
					// the start–end range of the word with its own text.
					foreach (string suggestion in suggestions)
					{
						System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem
						{
							Header = suggestion
						};
						item.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
						{
							bool replaced;
							this.Organizer.___xxx__x_xxxx_xxxx__xx_(suggestion, start, end, out replaced, false);
						};
						contextMenu.Items.Add(item);
					}
				}
				else
				{
					// With no suggestions, a disabled placeholder item is shown instead.
					System.Windows.Controls.MenuItem item2 = new System.Windows.Controls.MenuItem
					{
						Header = EditorMenuTexts.__xx_xx____xxxxx_xxxxx_
					};
					item2.IsEnabled = false;
					contextMenu.Items.Add(item2);
				}
				contextMenu.Items.Add(new System.Windows.Controls.Separator());
				System.Windows.Controls.MenuItem item3 = new System.Windows.Controls.MenuItem
				{
					Header = EditorMenuTexts._x___x_x__xx_xx_xx___xx
				};
				// After the spell checker is told about the word, the organizer re-checks spelling
				// at the clicked position so the marking updates.
				item3.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
				{
					spellChecker.__x_x___x_xx___x_x____xx(word);
					this.Organizer.__xxx_x_____xx__xx___x_.__x_x__x__xx__________x_(position.___xxxxxxxx__xx__xx__x__, __xx_x___xxxxxxxxxxx___.Spelling, this.Organizer.___xxxx_x_x___x___xx);
				};
				System.Windows.Controls.MenuItem item4 = new System.Windows.Controls.MenuItem
				{
					Header = EditorMenuTexts._x__xxxxxxxx_xx_____xxxx
				};
				item4.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
				{
					spellChecker.__xxxxx__xxxxx_xx__xx_xx(word);
					this.Organizer.__xxx_x_____xx__xx___x_.__x_x__x__xx__________x_(position.___xxxxxxxx__xx__xx__x__, __xx_x___xxxxxxxxxxx___.Spelling, this.Organizer.___xxxx_x_x___x___xx);
				};
				contextMenu.Items.Add(item3);
				contextMenu.Items.Add(item4);
				contextMenu.IsOpen = true;
				return;
			}
			System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem
			{
				Header = EditorMenuTexts._____xx______x__xx___x_
			};
			menuItem.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
			{
				this.__xx__xxx_x_x__x__xx__xx();
			};
			System.Windows.Controls.MenuItem menuItem2 = new System.Windows.Controls.MenuItem
			{
				Header = EditorMenuTexts._x__x_x_x_xx__x_xx__xxxx
			};
			menuItem2.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
			{
				this._x_xxx__xx__xxxx__xx_xx_(___x__xx_x__xx__xxxx_.Copy);
			};
			System.Windows.Controls.MenuItem menuItem3 = new System.Windows.Controls.MenuItem
			{
				Header = EditorMenuTexts._x__x_xxxxxxx_xxx_x_
			};
			menuItem3.Click += delegate(object sender, System.Windows.RoutedEventArgs args)
			{
				this._____xx___xx__x____xxx_x(false, true);
			};
			// Cut and copy are disabled when the selection property is false; paste stays enabled.
			if (!this.Organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_)
			{
				menuItem.IsEnabled = false;
				menuItem2.IsEnabled = false;
			}
			cm = new System.Windows.Controls.ContextMenu();
			cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
			cm.PlacementTarget = this;
			cm.HorizontalOffset = (double)x;
			cm.VerticalOffset = (double)y;
			cm.Items.Add(menuItem);
			cm.Items.Add(menuItem2);
			cm.Items.Add(menuItem3);
			cm.IsOpen = true;
		}
		public void __x__x_xxxxx_xx_xxxxx(_x_xx_____xxx___x__xx_x_ pageSelection)
		{
			// The exporter receives the organizer's document, and an optional page selection
			// narrows it.
			__x_x__xx___x____xx_xx__ exporter = __x_x__xx___x____xx_xx__._xxx_x___x____x__x____x(this.Organizer.__xxx_x_____xx__xx___x_);
			((_x___xxx___x__xx_____xxx)exporter).__x___x___x__xxx__xxxx__ = this.Organizer.__x___x___x__xxx__xxxx__;
			if (pageSelection != null)
			{
				((_x___xxx___x__xx_____xxx)exporter).__x_xxxx_xxx___x__xx___(pageSelection, true);
			}
			string text = System.IO.Path.Combine(_xx__x_xx_xx__x_xx_x_x__.__xxx_xx_xx_x__xx__xx___, DecodeString("êÀÁÃ\u0097±º¦¸©\u008D\u0085\u0095×qli", "áfñd"));
			// Progress is logged per page with the fraction shown as a percentage; 0.42 is logged
			// as 42.
			exporter._x_x__xxxxx_xxx_x_xx_xx(text, null, null, _xx__x_xx_xx__x_xx_x_x__._xxxxx_x_x___xx_x___xx_, _xx__x_xx_xx__x_xx_x_x__.__x_xxx_x_x_x___x_x__, 75, false, delegate(int page, float progress)
			{
				Log.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("Éäá\u008EÐÄ³¥£¬º\u0082Í", "fûUáð\u0004\u0082ä \u001BÒ&y\nÞ~") + string.Format("{0}", page) + DecodeString("", "U'j\u0003ê@É") + (progress * 100f).ToString(DecodeString("^&", "ÚÓwé")) + DecodeString(".;", "Ôv¨\u0017\u0004L"), new object[0]), 1245);
			}, delegate
			{
				// When export finishes, the written file is printed and then deleted after
				// printing.
				IxlerioView._x___xxx___xxxxxxxx_xx__(this.Dispatcher, text, true);
			});
		}
		/// <summary>
		/// The file at pdfPath is deleted once printing ends, so callers must not pass a file they
		/// need to keep.
		/// </summary>
		public void _x___xxx___xxxxxxxx_xx__(string pdfPath)
		{
			IxlerioView._x___xxx___xxxxxxxx_xx__(this.Dispatcher, pdfPath, true);
		}
		public static void _x___xxx___xxxxxxxx_xx__(System.Windows.Threading.Dispatcher dispatcher, string pdfPath, bool deleteAfterPrint = false)
		{
			// Posted to the dispatcher because the print dialog must be shown on the UI thread.
			dispatcher.BeginInvoke(new System.Action(delegate
			{
				try
				{
					System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
					printDialog.UserPageRangeEnabled = true;
					bool? flag = printDialog.ShowDialog();
					bool flag2 = true;
					// Printing starts only when the user confirms the dialog. On cancel, the file
					// is neither printed nor deleted.
					if (flag.GetValueOrDefault() == flag2 & flag.HasValue)
					{
						PdfCommon.Initialize(WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._x_x__xxxx__xx_xx_xxxx_, null, null);
						string fullPath = System.IO.Path.GetFullPath(pdfPath);
						PdfDocument pdfDocument = PdfDocument.Load(fullPath, null, null);
						PdfPrintDocument pdfPrintDocument = new PdfPrintDocument(pdfDocument, 0);
						pdfPrintDocument.PrinterSettings.PrinterName = printDialog.PrintQueue.FullName;
						// The dialog's page range is copied only when the user chose specific
						// pages; otherwise all pages print.
						if (printDialog.PageRangeSelection == System.Windows.Controls.PageRangeSelection.UserPages)
						{
							pdfPrintDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
							pdfPrintDocument.PrinterSettings.FromPage = printDialog.PageRange.PageFrom;
							pdfPrintDocument.PrinterSettings.ToPage = printDialog.PageRange.PageTo;
						}
						// Copy count and collation are copied only when the print ticket specifies
						// them.
						if (printDialog.PrintTicket.CopyCount != null)
						{
							pdfPrintDocument.PrinterSettings.Copies = (short)printDialog.PrintTicket.CopyCount.Value;
						}
						System.Printing.Collation? collation = printDialog.PrintTicket.Collation;
						System.Printing.Collation collation2 = System.Printing.Collation.Collated;
						if (collation.GetValueOrDefault() == collation2 && collation != null)
						{
							pdfPrintDocument.PrinterSettings.Collate = true;
						}
						// The document is disposed, and the file is optionally deleted, only after
						// printing ends, because the print job still reads pages until then.
						pdfPrintDocument.EndPrint += delegate(object sender, System.Drawing.Printing.PrintEventArgs args)
						{
							pdfDocument.Dispose();
							if (deleteAfterPrint)
							{
								System.IO.File.Delete(fullPath);
							}
						};
						pdfPrintDocument.Print();
					}
				}
				catch (System.Exception ex)
				{
					Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", "") + string.Format("{0}", ex) + DecodeString("\u009A", "\u000F\u0007\\A"), new object[0]), 1289);
				}
			}), new object[0]);
		}
		public void _____xxxxxx_x_xx_x_xx__x(System.EventHandler handler)
		{
			// The handler runs once per rendered WPF frame until removed. Pass the same delegate
			// to the removal method, or the static event keeps the handler and its target alive.
			CompositionTarget.Rendering += handler;
		}
		public void __xx_xx_xxxxx__x___x_xx_(System.EventHandler handler)
		{
			CompositionTarget.Rendering -= handler;
		}
		public float ____xx_x_x_x_x_xx_____x_(float size, int level)
		{
			// The result is size times a static factor; 12 with a factor of 1.5 gives 18.
			return size * _xx__x_xx_xx__x_xx_x_x__.___xx_x__xx__x_x__x__x_;
		}
		public void CopyTextToClipboard(string text)
		{
			// This and the remaining clipboard members forward directly to _x_xx___x___x_x__xxx__
			// without adding any logic.
			_x_xx___x___x_x__xxx__.SetText(text);
		}
		public void SetClipboardContent(List<_____xx__x__xx__xxxxxx> items, string plainText, string html, string rtf, SKBitmap bitmap)
		{
			_x_xx___x___x_x__xxx__.SetClipboardData(items, plainText, html, rtf, bitmap);
		}
		public List<_____xx__x__xx__xxxxxx> GetClipboardRetrievers()
		{
			return _x_xx___x___x_x__xxx__.GetRetrievers();
		}
		public string GetClipboardHtml()
		{
			return _x_xx___x___x_x__xxx__.GetHtml();
		}
		public string ReadClipboardText()
		{
			return _x_xx___x___x_x__xxx__.GetText();
		}
		public string[] GetClipboardFileDropList()
		{
			return _x_xx___x___x_x__xxx__.GetFileDropList();
		}
		public SKBitmap GetClipboardImage()
		{
			return _x_xx___x___x_x__xxx__.GetImage();
		}
		public bool ClipboardContainsRetrievers()
		{
			return _x_xx___x___x_x__xxx__.ContainsRetrievers();
		}
		public bool ClipboardContainsFileDropList()
		{
			return _x_xx___x___x_x__xxx__.ContainsFileDropList();
		}
		public bool ClipboardContainsImage()
		{
			return _x_xx___x___x_x__xxx__.ContainsImage();
		}
		public bool ClipboardHasText()
		{
			return _x_xx___x___x_x__xxx__.HasText();
		}
		public bool ClipboardContainsHtml()
		{
			return _x_xx___x___x_x__xxx__.ContainsHtml();
		}
		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, so key needs at least four
			// characters or indexing throws. Each character is XORed with (seed + 7·i) % 255. For
			// a seed of 100, the first three characters use 100, 107 and 114. Since XOR undoes
			// itself, the same call with the same key reverses the transform.
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (((int)c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
