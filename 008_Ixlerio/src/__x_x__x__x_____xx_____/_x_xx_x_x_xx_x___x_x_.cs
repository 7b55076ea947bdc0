/*
 * Renders a document's layout as PDF pages, numbered PNG files, a recorded SKPicture or a single
 * SKImage. The static factory builds the view and binds the document. Every export goes through
 * RenderLayout: it configures a renderer, optionally preloads block content, polls until layout
 * finishes, then passes the renderer to an export-specific callback. The PDF and PNG exporters cut
 * the laid-out content into page-sized vertical slices with clip rectangles, advancing by the y
 * the renderer returns. The async variants run on the thread pool and log failures instead of
 * throwing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.___x_x__x_____x_xxxxx;
using Ixlerio.___x_x____xxx__x__x;
using Ixlerio.____x_xx____xxxxxx___x;
using Ixlerio.____x_xx____xxxxxx___x.__x_xxx_x__x_xxx;
using SkiaSharp;
using WelreLio;
using WelreLio._x_______xx____xxxx_xxxx_;
using WelreLio._x_______xxx_xxx__x_x_._x___xxxx______xx_x_xx_x_;
using WelreLio._x_______xxx_xxx__x_x_._x___xxxx______xx_x_xx_x_._xx______x______x;
using WelreLio._x_______xxx_xxx__x_x_._x_x___xxxx__xxx_x____xx;
using WelreLio._x_______xxx_xxx__x_x_._xxxx__xxx__xx_x_x_x_;
using WelreLio._x_______xxx_xxx__x_x_._x_______xx__x___xx_x_;
using WelreLio._____x___xxxx_xxx_xx_xx;
using WelreLio.__x___x__xx_x__xxx__x___x;
using WelreLio.__x___x__xx_x__xxx__x___x.__________x__;
using WelreLio.__x___x__xx_x__xxx__x___x.__________x__.__x______xxx;
using WelreLio.__x___x__xx_x__xxx__x___x.__________x__.__x______xxx.__x___x___x_xx___xxx____;
using WelreLio.__x___x__xx_x__xxx__x___x.__________x__.__xxxx__xxx_x___xx__;
using WelreLio.__x___x__xx_x__xxx__x___x.____x___xxx__x_x__;
using WelreLio.__x___x__xx_x__xxx__x___x.__x___xxx____x;
using WelreLio.__x___x__xx_x__xxx__x___x.__x_xxx___xx_;
using WelreLio.__x___x__xx_x__xxx__x___x.__xxxx__xxxx___xx_;
using WelreLio.__x___x__xx_x__xxx__x___x.__xxxxx_____xxx_x__x_x_x;
using WelreLio.__x____x_______x_xxxx____.__xxxxxx____x_xxx_x;
using WelreLio.__x____x_______x_xxxx____.__xxxxxx_x_x__xx__;

namespace Ixlerio.__x_x__x__x_____xx_____
{
	public class _x_xx_x_x_xx_x___x_x_ : _xx_____x__x_xx____x
	{
		/// <summary>
		/// Gets the instance from the factory, casts it to this type and assigns the document
		/// before making the final call. The cast throws if the factory returns some other view
		/// type.
		/// </summary>
		public static _x_xx_x_x_xx_x___x_x_ __xx__x__xxx___x_x__x_x(__________x____x__xx__x document)
		{
			_xxx_x_xxxxxxxx_x_x__x_x factory = new _xxx_x_xxxxxxxx_x_x__x_x();
			_x_xx_x_x_xx_x___x_x_ view = (_x_xx_x_x_xx_x___x_x_)factory._x___x_x_x__xxxxx__xx__x;
			view.___xxx__xx_xx_x__xx_xx = document;
			view._xx___xx_xxxxx__xxxx_x_(___x_xx____xx___xxx____x._x__x______xx__xxx__);
			return view;
		}

		public _x_xx_x_x_xx_x___x_x_(IIxlerioWrapperView wrapperView) : base(wrapperView)
		{
			_x_xx_xx_____xx____xx_();
			// Runs after the initialisation call above, so this value replaces anything that call
			// set.
			_x_xx__x_x__xx___xx_._xx__x_______xx_xx___ = 99999;
		}

		/// <summary>
		/// Always true for this view.
		/// </summary>
		public override bool _x_x_x_x___xxx_x__xx___x
		{
			get
			{
				return true;
			}
		}

		public virtual void ______xx__xx_____xxxxxx()
		{
			_xx_xxxx__xx_xxx____._x__x_x___x__xx___x__x(false, DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_);
		}

		/// <summary>
		/// Creates a renderer scoped to this call. It is disposed as soon as render returns, so
		/// callers copy out results (picture, image, height) through captured variables inside the
		/// callback rather than keeping the renderer.
		/// </summary>
		private void RenderLayout(int marginX, int marginY, int width, int preloadBlockCount, Action<_xxxxx_xxxx___x_xx_xx_x> render)
		{
			using (_xxxxx_xxxx___x_xx_xx_x renderer = new _xxxxx_xxxx___x_xx_xx_x(this, _____xxxx_x__xxx_xxx_x_x, ___xxx__xx_xx_x__xx_xx, null, _xx__xx_xxx_____x_x__x, true))
			{
				// This flag is held true while margins, width and styling are applied and is
				// cleared at the end of setup.
				renderer.__x__x_x___x__xx_xx_ = true;
				// Half of the renderer's spacing value, truncated. For example, 13.0 gives 6.
				int halfSpacing = (int)(renderer._xxx___x__x__x_xxx__x___ * 0.5f);
				renderer.__x_x____x_x__xxx____(marginX, marginY, halfSpacing, 0);
				renderer._xx___x_x___xx_xxxx_x_xx(width);
				renderer.____x_____x_xx__xx___xx();
				renderer._xx_x_x___x_xx_____x_ = _x_xx__x_xx_xx_____xx___;
				renderer.____x__x________xx_xxx__ = _xx_x__x____x_xx___xx_xx;
				renderer._x_x_xx_x_xx__xx__xxxxxx = _xx__xx_xxx_____x_x__x;
				renderer._xxxxx_x__xxxx___xx_xxx = __xxxx__xx_xxxx___x___;
				renderer._xx_xxx_xx__xxxxxx_xxxx_(0);
				renderer._xxxxxxx__xx____x_xxxxxx = true;
				renderer._xx_xx__x_xxx___x__x_ = true;
				renderer.______x_____xxxx_xxx____ = true;
				renderer.__x__x_x___x__xx_xx_ = false;
				DateTime start;
				int ticks;
				if (preloadBlockCount > 0)
				{
					// Preloads at most preloadBlockCount blocks and never goes past the document's
					// block count. A zero or negative count skips preloading entirely.
					for (int blockIndex = 0; blockIndex < preloadBlockCount && blockIndex < ___xxx__xx_xx_x__xx_xx._x_x_xx_x_x__x__x_xx_x; blockIndex++)
					{
						foreach (__xx_xxx_x_xxxx_x_x_xx_<__xx____x___xx____x_x> line in renderer.__xxxxxxxx___x_____xx_x(blockIndex, true, -1))
						{
							foreach (__xx____x___xx____x_x item in line)
							{
								foreach (_____xxx_____xxxx___x___ current in item.__x_x_x__x_xx_xx______x())
								{
									// Only content that passes all three checks is loaded.
									// RunSynchronously makes the load body run on this thread, so
									// it has finished before the layout wait starts.
									if (current.________x_xx_xx_x_xx___ && !current.__xx__xx_x____x_x_xx__xx.__xx_x_x_x__xxx_xx_xx_x_ && !__xxxxx___xxxx__xx_x_x_x._x___xx_xx_xxxx__xxx__x_(current.__xx__xx_x____x_x_xx__xx._xx_xx____xxx__x_xx__x))
									{
										Task task = current.__xx__xx_x____x_x_xx__xx.__x_x_xx____x__xxxx__xx_(() =>
										{
											___xxx__xx_xx_x__xx_xx.____x_xx___xx__xx____x_x(current.__xx__xx_x____x_x_xx__xx);
										});
										if (!task.IsCompleted)
										{
											task.RunSynchronously();
										}
									}
								}
							}
							// Called on each line only after all of its items have been handled.
							line._xx__x_____x___xxx_x_();
						}
					}
				}
				// Waits for layout to finish by polling the renderer's busy flag. Because this is
				// a do-while loop, there is always at least one 10 ms sleep.
				start = DateTime.UtcNow;
				ticks = 0;
				do
				{
					Thread.Sleep(10);
					ticks++;
					// Twenty 10 ms sleeps mean roughly 200 ms pass between progress log entries.
					// The entry shows the total seconds since start.
					if (ticks > 19)
					{
						ticks = 0;
						double elapsedSeconds = (DateTime.UtcNow - start).TotalSeconds;
						Log._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[]
						{
							Unscramble("", ""),
							elapsedSeconds.ToString(Unscramble("ã\u0085", "")),
							Unscramble("I\u0003\u0012\u001Dêâ÷é\u0081ÍÃÚÜ´¸·½ÉÉ", "")
						}), Array.Empty<object>()), 101);
					}
				}
				while (renderer._xx_____xx_xx_x_______x_);
				renderer.__xxx_____xxxxxx_x___xxx(_x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);
				renderer._____x_x__x____x__xxxxxx(_x_x_xx__x_x_x_xxxx____, false);
				// The callback runs only after the busy flag has cleared, so it sees a complete
				// layout.
				render(renderer);
			}
		}

		/// <summary>
		/// Returns immediately and discards the task. Callers learn that the export finished only
		/// through completed. On an exception it logs instead, and completed is not called. All
		/// blocks are preloaded, and the same page setting is used as both the horizontal and
		/// vertical margin.
		/// </summary>
		public void __x__x__xx_xx__xx___xxx(string path, string title, string creator, _x__x_x__x___x__x_xx_xx pageSettings, int fontSize, bool drawPageNumbers, Action<int, float> progress, Action completed)
		{
			Task task = Task.Run(delegate()
			{
				try
				{
					RenderLayout(pageSettings.___x_x____x_xxxx_x_____, pageSettings.___x_x____x_xxxx_x_____, pageSettings._xxxxx_x__xx_x__x__xx__, ___xxx__xx_xx_x__xx_xx._x_x_xx_x_x__x__x_xx_x, delegate(_xxxxx_xxxx___x_xx_xx_x renderer)
					{
						// Applied after layout inside the callback. It affects what the renderer
						// draws from here on and the page-number text below.
						renderer.____x__x________xx_xxx__ = fontSize;
						SKDocumentPdfMetadata metadata = new SKDocumentPdfMetadata(_______xxx___xxxx_x_x_.____xxxx___xxxx_x_xxx__x)
						{
							Title = title,
							Creator = creator
						};
						using (SKDocument document = SKDocument.CreatePdf(path, metadata))
						{
							float y = 0f;
							int pageCount = 0;
							SKPaint backgroundPaint = new SKPaint();
							SKPaint numberPaint = new SKPaint();
							backgroundPaint.Color = __x__x___xxxxxxxxx___x_.____xxxx___x_xxx______xx;
							// Stops when y passes the content height or when the page cap is
							// reached.
							while (y < renderer._xxx_xxxxx_______x_x___ && pageCount < __xxxx___xx_xx___x___xx._x__x____xxxx_xxx_x_xxx_)
							{
								float startY = y;
								bool? done;
								using (SKCanvas canvas = document.BeginPage((float)pageSettings._xxxxx_x__xx_x__x__xx__, (float)pageSettings._x_xx_xx__x_x___x_x_x_xx))
								{
									canvas.DrawRect(0f, 0f, (float)pageSettings._xxxxx_x__xx_x__x__xx__, (float)pageSettings._x_xx_xx__x_x___x_x_x_xx, backgroundPaint);
									WelreLio._____x___xxxx_xxx_xx_xx.__xxx___x_xxx__xxxxx__xx.__x_x_x_____xxx___xxxxx_(canvas, __xxxx___xx_xx___x___xx._x_xxxxxxxx_x_xxx_x_____, Unscramble("~cmz", "Ý7\u0091c\u009C%Îêø"));
									// Shifts the canvas so content at y appears at the top margin.
									// Example: y = 700 with a margin of 36 gives an offset of
									// -664, so content at y 700 is drawn at 36.
									float offsetY = -y + pageSettings.___x_x____x_xxxx_x_____;
									canvas.Translate(0f, offsetY);
									// The slice runs from y down by the page height minus twice
									// the setting. Example: a height of 842 and a setting of 36
									// give a slice from y to y + 770.
									SKRect clip = new SKRect(0f, y, (float)pageSettings._xxxxx_x__xx_x__x__xx__, y + pageSettings._x_xx_xx__x_x___x_x_x_xx - (pageSettings.____xxxxx_x_xxxxxx_x__xx + pageSettings.____xxxxx_x_xxxxxx_x__xx));
									// Draws the slice and returns the y where the next page
									// starts. It also reports done: true at the end, false if
									// there is more, null on failure.
									y = renderer.__x_x__xx_xxxx_x_x_x__(canvas, clip, true, _______xxx___xxxx_x_x_._x_x___xxxx__xxx_x____xx, _______xxx___xxxx_x_x_.__xxxx__xxx__xx_x_x_x_, out done, false);
									// Undoes the shift so the page number is placed in page
									// coordinates.
									canvas.Translate(0f, -offsetY);
									if (drawPageNumbers)
									{
										// pageCount is zero-based here, so the first page shows 1.
										string text = (pageCount + 1).ToString(Unscramble("m\u001A", ""));
										_____xxx_____xxxx___x___ textSequence = new _____xxx_____xxxx___x___(text, new _x_x_x__xx_xx__xx_____x_(), _x__x__xxx_xx___.Normal, ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x, null, null, fontSize, null, 0, ___x_x___xxx_x__xxxx_x__, renderer._x_x_xx_x_xx__xx__xxxxxx, ___xxx__xx_xx_x__xx_xx, 1f);
										bool usedFallback;
										float textWidth = renderer.___x_xxxx_xxx_x___xxxx(text, textSequence, out usedFallback, -1);
										bool bold;
										bool italic;
										numberPaint.Typeface = Ixlerio.__x___x_xxx__xx_xxxxxx._x_xx_x_______x__x_xxxx_._x___xx__xxxxxxxx_x__xxx.__x__xxx___x_xxx_x_xx__(textSequence, false, out usedFallback, out bold, out italic);
										numberPaint.TextSize = textSequence._xx_x_x_xxx_xx___x_x_x;
										numberPaint.Color = textSequence._xxx_xx_xx_x_xxxxxxx___;
										// Centres the number horizontally: a width of 595 and a
										// text width of 20 give x = 287.5. The baseline sits half
										// the bottom setting, and then half the text size, above
										// the page bottom.
										canvas.DrawText(text, pageSettings._xxxxx_x__xx_x__x__xx__ * 0.5f - textWidth * 0.5f, pageSettings._x_xx_xx__x_x___x_x_x_xx - pageSettings.____xxxxx_x_xxxxxx_x__xx * 0.5f - textSequence._xx_x_x_xxx_xx___x_x_x * 0.5f, numberPaint);
									}
									document.EndPage();
								}
								pageCount++;
								// A null done is treated as an error. The throw leaves
								// RenderLayout and is caught and logged by the outer catch, so
								// completed is not invoked.
								if (!done.HasValue)
								{
									throw new Exception(Unscramble("", "Ü£ú\u0019\u008Cý¦\u0008«\rÕ\u0014©¸&ÐV°"));
								}
								// The finished case reports full progress and always ends the
								// loop, whether or not progress is null.
								if (done.Value)
								{
									Action<int, float> action = progress;
									if (action == null)
									{
										break;
									}
									action(pageCount, 1f);
									break;
								}
								else
								{
									Action<int, float> action2 = progress;
									if (action2 != null)
									{
										// Progress is the fraction of content height consumed. For
										// example, y = 1500 of 3000 gives 0.5.
										action2(pageCount, y / renderer._xxx_xxxxx_______x_x___);
									}
									// If a page advanced less than 10 units, the loop logs the
									// positions and stops rather than emitting more near-empty
									// pages. completed is still called afterwards.
									if (y < startY + 10f)
									{
										Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[]
										{
											Unscramble("ÑýÿçîÌÂÔ\u009A®½»¦¨\u0090Ë\u0093\u008D!", ""),
											string.Format("{0}", pageCount),
											Unscramble("G\n\0\u0019£þþ¸ùÇÄØÎ°¬ð£±Å\u008D\u0097\u008Ccgsr>|\u000C\u001B", "ÁpñC$"),
											string.Format("{0}", y),
											Unscramble("", "ã´ø:@B&<*\u0098"),
											string.Format("{0}", startY),
											Unscramble("\u009E", "\\Ãw ö#ÌvÉ>ÚÕ")
										}), Array.Empty<object>()), 166);
										break;
									}
								}
							}
							// Closing the document writes out the finished PDF before completed is
							// invoked.
							document.Close();
						}
						completed?.Invoke();
					});
				}
				catch (Exception ex)
				{
					Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Unscramble("¯\u0089\u009Bewz|sM\nFPV*(t:\u0016\u001D\u0015\u001A\u000Eñåýý\u0081ÜÀ\u0096Ø¼»½«\u0094Ç¾±º>+", "\u00A0ë\u0091ÌvÎí\u0002\"") + string.Format("{0}", ex), Array.Empty<object>()), 175);
				}
			});
		}

		/// <summary>
		/// Runs the synchronous PNG export on the thread pool. The rendered height is discarded,
		/// and an exception is logged instead of reaching the caller.
		/// </summary>
		public void _x____x____xxx_x___xx__x(string path, int width, int height, int margin, int maxPages, byte backgroundAlpha, Action<int, float> progress, Action completed)
		{
			Task task = Task.Run(delegate()
			{
				try
				{
					int renderedHeight;
					this._x____x____xxx_x___xx__x(path, width, height, margin, maxPages, backgroundAlpha, out renderedHeight, progress);
					Action action = completed;
					if (action != null)
					{
						action();
					}
				}
				catch (Exception ex)
				{
					Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Unscramble("ÂööùÓÞØ×Ñæº¼²\u008E\u008CÐ\u0096\u008ArhykV@^P\u001E1#s)\0\u001E\nV\të«Â×ç\u009D\u008E", "9]óü,\u008Bz\u001F*XÍ\r\u008C") + string.Format("{0}", ex), Array.Empty<object>()), 186);
				}
			});
		}

		/// <summary>
		/// Preloads blocks in proportion to the page budget: the per-page count (height divided by
		/// a field) times maxPages. If that quotient is 3 and maxPages is 4, then 12 blocks are
		/// preloaded.
		/// </summary>
		public void _x____x____xxx_x___xx__x(string path, int width, int height, int margin, int maxPages, byte backgroundAlpha, out int renderedHeight, Action<int, float> progress = null)
		{
			RenderLayout(margin, margin, width, (int)(height / ____xxx___xxxxxxx__x_x_) * maxPages, delegate(_xxxxx_xxxx___x_xx_xx_x renderer)
			{
				float y = 0f;
				// The first slice starts 2 units above the content top.
				y -= 2f;
				int pageCount = 0;
				SKPaint backgroundPaint = new SKPaint();
				backgroundPaint.Color = __x__x___xxxxxxxxx___x_.____xxxx___x_xxx______xx.WithAlpha(backgroundAlpha);
				SKPaint borderPaint = new SKPaint();
				borderPaint.Color = __x__x___xxxxxxxxx___x_._x___x__xxxx_x_x_xxxxxx_;
				borderPaint.Style = SKPaintStyle.Stroke;
				borderPaint.StrokeWidth = 2f;
				// Shrinks each page to fit short content. Example: a content height of 300 with
				// margin 10 turns a requested height of 1000 into 320.
				if (height > renderer._xxx_xxxxx_______x_x___ + margin * 2)
				{
					height = (int)renderer._xxx_xxxxx_______x_x___ + margin * 2;
				}
				while (y < renderer._xxx_xxxxx_______x_x___ && pageCount < maxPages)
				{
					float startY = y;
					bool? done;
					using (SKBitmap bitmap = new SKBitmap(width, height, false))
					{
						using (SKCanvas canvas = new SKCanvas(bitmap))
						{
							// With alpha 0, the background and the border are both skipped.
							if (backgroundAlpha != 0)
							{
								canvas.DrawRect(0f, 0f, (float)width, (float)height, backgroundPaint);
								canvas.DrawRect(0f, 0f, (float)width, (float)height, borderPaint);
							}
							canvas.Translate(0f, -y + margin);
							// The slice height is the page height minus both margins. Example:
							// height 320 with margin 10 renders y to y + 300.
							SKRect clip = new SKRect(0f, y, (float)width, y + height - margin * 2);
							y = renderer.__x_x__xx_xxxx_x_x_x__(canvas, clip, true, false, false, out done, true);
							using (SKImage image = SKImage.FromBitmap(bitmap))
							{
								using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
								{
									// The first page is written to path as given. Later pages
									// insert a separator and the 1-based page number before the
									// extension. For example, page 3 of "out.png" becomes "out" +
									// separator + "3.png".
									string extension = Path.GetExtension(path);
									string basePath = path.Remove(path.Length - extension.Length);
									string pagePath;
									if (pageCount > 0)
									{
										pagePath = basePath + Unscramble("\u0094", "") + string.Format("{0}{1}", pageCount + 1, extension);
									}
									else
									{
										pagePath = basePath + extension;
									}
									using (FileStream fileStream = File.OpenWrite(pagePath))
									{
										data.SaveTo(fileStream);
									}
								}
							}
						}
					}
					pageCount++;
					if (!done.HasValue)
					{
						// Thrown out of RenderLayout to the caller. The async wrapper catches and
						// logs it.
						throw new Exception(Unscramble("´\u0091sap;LFD\u0017Z 86(\u000C\u0001\u0001\u0013]íí²ýÏÄÛØÙ\u00AD¾ñ½±\u0082Í\u009C\u009Ap*s}zH\rF^#*82:K", "\u009Fî I*v"));
					}
					if (done.Value)
					{
						Action<int, float> action = progress;
						if (action != null)
						{
							action(pageCount, 1f);
						}
						// Returning ends the callback, and therefore the page loop.
						return;
					}
					Action<int, float> action2 = progress;
					if (action2 != null)
					{
						action2(pageCount, y / renderer._xxx_xxxxx_______x_x___);
					}
					// Same stall guard as the PDF export: an advance of under 10 units stops
					// further pages.
					if (y < startY + 10f)
					{
						Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[]
						{
							Unscramble("&\u0008ìúáññÁ\u008DÛÎ¶¹¥£þ\u0084\u0098Ó", "pODqÐÏ7\u0094çêwì»¬"),
							string.Format("{0}", pageCount),
							Unscramble("\u0094ß·¬ð£±Å\u008A\u0092\u0093n|br>QC\u0013[%>.8>\u0001K+Y¨", ""),
							string.Format("{0}", y),
							Unscramble("½ÍØ\u0092Í¯¨î¶°\u008C\u0099\u0094Øth.", "\u0080®-AþÖ"),
							string.Format("{0}", startY),
							Unscramble("õ", "")
						}), Array.Empty<object>()), 258);
						return;
					}
				}
			});
			// height is captured by the callback, so this reports the clamped value when it was
			// clamped.
			renderedHeight = height;
		}

		/// <summary>
		/// Returns null only if the callback never assigns picture. The picture is captured before
		/// the renderer is disposed.
		/// </summary>
		public SKPicture __x_xx_xxxx__xx______(int width, int height, int margin, float startY, byte backgroundAlpha, bool fitToContent)
		{
			SKPicture picture = null;
			RenderLayout(margin, margin, width, (int)(height / ____xxx___xxxxxxx__x_x_), delegate(_xxxxx_xxxx___x_xx_xx_x renderer)
			{
				// With fitToContent, the height is clamped to the content below startY, and the
				// width is replaced by the widest content measured from startY onward.
				if (fitToContent)
				{
					if (height > renderer._xxx_xxxxx_______x_x___ - startY + margin * 2)
					{
						height = (int)(renderer._xxx_xxxxx_______x_x___ - startY + margin * 2);
					}
					float y = startY;
					float blockHeight = 0f;
					float maxWidth = 0f;
					while (blockHeight < height)
					{
						float blockOffset;
						// Finds the block containing y. An index at or past the block count ends
						// the scan.
						int blockIndex = renderer._xx_xxx_x__xx___x____xx.__xxxx____x_x_x___xxxxx_(y, out blockOffset, true);
						if (blockIndex >= ___xxx__xx_xx_x__xx_xx._x_x_xx_x_x__x__x_xx_x)
						{
							break;
						}
						blockHeight = renderer._xx_xxx_x__xx___x____xx.__xxx_xxxx___xx_x___xxx_(blockIndex);
						y += blockHeight;
						// Tables report their own width. Other blocks are measured by the items on
						// their first line only.
						if (___xxx__xx_xx_x__xx_xx._x_xxx_x_xx_x__x(blockIndex))
						{
							___xxxxxx_x__xxx__x____x table = renderer._xx_xxx_x__xx___x____xx._x__x_____x__xx______x__(blockIndex);
							maxWidth = Math.Max(maxWidth, (float)table._xx___xx___xx_________x());
						}
						else
						{
							List<__xx_xxx_x_xxxx_x_x_xx_<__xx____x___xx____x_x>> lines = renderer.__xxxxxxxx___x_____xx_x(blockIndex, false, -1);
							if (lines.Count > 0)
							{
								foreach (__xx____x___xx____x_x item in lines[0])
								{
									float itemWidth = renderer.__x_x_x__x_xxxxx_x__xx_(item);
									maxWidth = Math.Max(maxWidth, itemWidth);
								}
							}
						}
						// Stops after the document's last block.
						if (blockIndex >= ___xxx__xx_xx_x__xx_xx._x_x_xx_x_x__x__x_xx_x - 1)
						{
							break;
						}
					}
					// Rounds the measured width: 123.4 gives 123 and 123.6 gives 124.
					width = (int)(maxWidth + 0.5f);
				}
				using (SKPictureRecorder recorder = new SKPictureRecorder())
				{
					// The recording bounds are the content width plus both margins, at the
					// (possibly clamped) height.
					using (SKCanvas canvas = recorder.BeginRecording(new SKRect(0f, 0f, (float)(margin * 2 + width), (float)height)))
					{
						float top = startY;
						SKPaint backgroundPaint = new SKPaint();
						backgroundPaint.Color = __x__x___xxxxxxxxx___x_.____xxxx___x_xxx______xx.WithAlpha(backgroundAlpha);
						SKPaint borderPaint = new SKPaint
						{
							IsAntialias = true
						};
						borderPaint.Color = __x__x___xxxxxxxxx___x_._x___x__xxxx_x_x_xxxxxx_;
						borderPaint.Style = SKPaintStyle.Stroke;
						borderPaint.StrokeWidth = 2f;
						if (backgroundAlpha != 0)
						{
							canvas.DrawRect(0f, 0f, (float)width, (float)height, backgroundPaint);
							canvas.DrawRect(0f, 0f, (float)width, (float)height, borderPaint);
						}
						canvas.Translate(0f, -top + margin);
						SKRect clip = new SKRect(0f, top, (float)width, top + height - margin * 2);
						bool? done;
						top = renderer.__x_x__xx_xxxx_x_x_x__(canvas, clip, false, false, false, out done, true);
						picture = recorder.EndRecording();
						return;
					}
				}
			});
			return picture;
		}

		/// <summary>
		/// Like the picture export, but draws into a bitmap. Here fitToContent clamps only the
		/// height and leaves the width unchanged.
		/// </summary>
		public SKImage __xx______x__xx_____x__(int width, int height, int margin, float startY, byte backgroundAlpha, bool fitToContent)
		{
			SKImage image = null;
			RenderLayout(margin, margin, width, (int)(height / ____xxx___xxxxxxx__x_x_), delegate(_xxxxx_xxxx___x_xx_xx_x renderer)
			{
				float top = startY;
				SKPaint backgroundPaint = new SKPaint();
				backgroundPaint.Color = __x__x___xxxxxxxxx___x_.____xxxx___x_xxx______xx.WithAlpha(backgroundAlpha);
				SKPaint borderPaint = new SKPaint();
				borderPaint.Color = __x__x___xxxxxxxxx___x_._x___x__xxxx_x_x_xxxxxx_;
				borderPaint.Style = SKPaintStyle.Stroke;
				borderPaint.StrokeWidth = 2f;
				// Example: a content height of 500, startY 200 and margin 10 clamp the height to
				// 320.
				if (fitToContent && height > renderer._xxx_xxxxx_______x_x___ - startY + margin * 2)
				{
					height = (int)(renderer._xxx_xxxxx_______x_x___ - startY + margin * 2);
				}
				using (SKBitmap bitmap = new SKBitmap(width, height, false))
				{
					using (SKCanvas canvas = new SKCanvas(bitmap))
					{
						if (backgroundAlpha != 0)
						{
							canvas.DrawRect(0f, 0f, (float)width, (float)height, backgroundPaint);
							canvas.DrawRect(0f, 0f, (float)width, (float)height, borderPaint);
						}
						canvas.Translate(0f, -top + margin);
						SKRect clip = new SKRect(0f, top, (float)width, top + height - margin * 2);
						bool? done;
						top = renderer.__x_x__xx_xxxx_x_x_x__(canvas, clip, true, false, false, out done, true);
						image = SKImage.FromBitmap(bitmap);
						return;
					}
				}
			});
			return image;
		}

		protected override void _x___xxxxxx__x_xxxxxx_()
		{
		}

		public override void _xxx___________x_x__xx_x()
		{
		}

		/// <summary>
		/// Sums the first four key characters into c, then XORs character i of value with (c + 7·i)
		/// % 255. For example, with c = 100, index 0 is XORed with 100 and index 1 with 107.
		/// Applying it twice with the same key restores the input.
		/// </summary>
		private static string Unscramble(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Created once per type when the class is first used.
		/// </summary>
		private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Unscramble("", "[àZ¾Lk\u001E"));
	}
}
