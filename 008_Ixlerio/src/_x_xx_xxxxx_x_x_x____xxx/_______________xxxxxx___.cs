/*
 * Renders a laid-out text source through SkiaSharp into a paged PDF, one or more PNG files, a
 * recorded SKPicture or a single SKImage. Every output goes through RenderWithLayout, which builds
 * and configures a layout object, optionally preloads content for a number of lines, sleeps until
 * a layout flag turns false, and then hands the layout to a callback before disposing it. Each
 * callback draws vertical slices by translating the canvas and calling the layout's draw method,
 * which returns the next offset and a nullable finished flag. The PDF and asynchronous PNG entry
 * points run on a thread-pool task and log exceptions instead of rethrowing them.
 */
using SkiaSharp;
using System.Threading.Tasks;
using System.Collections.Generic;
using WelreLio;
using System;
using System.IO;

namespace Ixlerio._x_xx_xxxxx_x_x_x____xxx
{
	public class _______________xxxxxx___ : __xxx_x___x______xx_xx_x
	{
		/// <summary>
		/// Takes its instance from a new host object's property and casts it, so a host that
		/// exposes a different type makes this throw InvalidCastException; the source is assigned
		/// before the mode call that follows.
		/// </summary>
		public static _______________xxxxxx___ __xxxx__xxxx__x_xx__x__x(_x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx source)
		{
			____x_x__xxxx__xxxx_x_ host = new ____x_x__xxxx__xxxx_x_();
			_______________xxxxxx___ renderer = (_______________xxxxxx___)host.__xxxx_xxx__xxx___xx_x__;
			renderer._xxxxx_x__x__xxx__x___x_ = source;
			renderer.______x_x__x__xx__x_____(____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x);
			return renderer;
		}

		/// <summary>
		/// Runs the base setup with the view, then a local initialisation call, then sets a shared
		/// field to a fixed value.
		/// </summary>
		public _______________xxxxxx___(IIxlerioWrapperView view) : base(view)
		{
			__x_________x__xx_xxx_x_();
			_xx__xxxx_x_x_xx_x_x_x_x._x_xx_____xx__xxx__xxx_ = 99999;
		}

		public override bool _xx_x_xxx_xxx_xx__x_xxx_
		{
			get
			{
				return true;
			}
		}

		public virtual void __xxxx_x__x_xx_x___xx__x()
		{
			____xxxxx__x_x___x____._xxx__xx__x___xx_xx_xxx(false, _xxxx_xx_xx__x_x_x_x_xxx.__xxxx_____xx_xx_x_xx_);
		}

		/// <summary>
		/// Every public renderer calls this, so the layout is fully configured, preloaded and idle
		/// before any drawing; the callback runs synchronously inside the using block, so the
		/// layout must not be kept after it returns.
		/// </summary>
		private void RenderWithLayout(int marginX, int marginY, int width, int preloadCount, Action<___x_xx_x___xxxx_x_xx_> onLaidOut)
		{
			using (___x_xx_x___xxxx_x_xx_ layout = new ___x_xx_x___xxxx_x_xx_(this, _xxxxx_xxxxxx_______xx_x, _xxxxx_x__x__xxx__x___x_, null, ___x_xx_xxxx_x_x____x_x, true))
			{
				// This flag is set true while the layout is configured and cleared again just
				// before preloading.
				layout.____xxxxx__x_xx_xx_x__x = true;
				// The third spacing argument is half of a layout measurement, truncated to int; a
				// value of 25 gives 12.
				int halfExtent = (int)(layout._x__xx__x_x_xx_x_xxxx__x * 0.5f);
				layout._x___xx__xx_x___xx_xx__(marginX, marginY, halfExtent, 0);
				layout.__x_xx_xxxxx__x__xx_xxxx(width);
				layout.____________x__x__x_xx();
				layout._xx_x____xx_x_x__x__xx = _x___xx__x_x____x___x_x_;
				layout.___x_x____x___xxx_x_x_xx = __xx_x_x_x_x_xxxx_x_xxx_;
				layout.___xxxx____x_x_x_x_x__x = ___x_xx_xxxx_x_x____x_x;
				layout._______xxx_x_xxxxxxxxx__ = __x_xxx_x_x_xx_xxxxxx_;
				layout.___x__x_x_xx_x_xxxx_x(0);
				layout._x_________xx__x__xx_xx = true;
				layout._xx___x_x__xx__x___xxx_ = true;
				layout._xx_____xxx_x_x_xxxxxxxx = true;
				layout.____xxxxx__x_xx_xx_x__x = false;
				// Zero or a negative count skips preloading; otherwise lines are visited from 0 up
				// to the smaller of the count and the source's line total.
				if (preloadCount > 0)
				{
					for (int lineIndex = 0; lineIndex < preloadCount && lineIndex < _xxxxx_x__x__xxx__x___x_._____xx__xx_____xx_x; lineIndex++)
					{
						foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> runs in layout._x___xxx__xx_xx_xx_xxxx(lineIndex, true, -1))
						{
							foreach (object item in runs)
							{
								using (IEnumerator<_xx__x_____x__x__x__x> sequences = ((_xx_x________xx_xxxx___)item).____x___x__x_xxx_xxxx_xx().GetEnumerator())
								{
									while (sequences.MoveNext())
									{
										_xx__x_____x__x__x__x textSequence = sequences.Current;
										// Only sequences that pass the first check, fail the
										// second, and whose referenced item is not already known
										// to the static lookup start a load.
										if (textSequence._x_xxx_xxxx_xxx_x__x____ && !textSequence.__xx___x__xx__x_xxx____x._x_x___x___x_x_x_____ && !__xx_xx_x___xxx__xx_x__._xxx___x_xx_x_xxxxx___(textSequence.__xx___x__xx__x_xxx____x.____xxx_xx_xx_x_xxxx_xx))
										{
											// The callback passes the loaded item back to the
											// source; a task that hasn't completed is run on this
											// thread so the load ends before the wait loop.
											Task task = textSequence.__xx___x__xx__x_xxx____x._x_x_xx___xxxx_xxxxxx___(delegate
											{
												_xxxxx_x__x__xxx__x___x_.______xxx_x__x_x_xxx_xxx(textSequence.__xx___x__xx__x_xxx____x);
											});
											if (!task.IsCompleted)
											{
												task.RunSynchronously();
											}
										}
									}
								}
							}
							// Called for each run group once all of its items have been visited.
							runs._x_x__xx___x_xxx__xxx__();
						}
					}
				}
				DateTime start = DateTime.UtcNow;
				int ticks = 0;
				// Polls every 10 ms while the layout flag is set; after 20 polls (about 200 ms)
				// the counter resets and the elapsed seconds are logged, so a wait that never ends
				// logs forever.
				do
				{
					System.Threading.Thread.Sleep(10);
					ticks++;
					if (ticks > 19)
					{
						ticks = 0;
						double seconds = (DateTime.UtcNow - start).TotalSeconds;
						Log._x_x__xx___x_x___x__xx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(DecodeText("ßîÿéÍÅÕ\u0099¦¨¼õ\u009E\u0082\u0089\u009A\u009Frh{{xkOX_W2\u000E58\n\0\u001E\u0010^ñã³üÈÆÆÅÕäã", "") + seconds.ToString(DecodeText(")_", "¿¿©>:")) + DecodeText("¢úõôñËÈÀ\u009A¤¤£·\u00AD\u0097\u008E\u0096Ð/", "\u008A:\u0091,Æ"), Array.Empty<object>()), 101);
					}
				}
				while (layout.___xx__xxx_xxx____xxxxxx);
				// These two calls run after the wait and before the callback, so the callback
				// always sees a layout prepared with this object's settings.
				layout._____xxx_xxx_xx____(__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x);
				layout._xx_x_xx___x__xxxx_xx(__x_xx_____x_x__x_x____, false);
				onLaidOut(layout);
			}
		}

		/// <summary>
		/// Starts on the thread pool and returns at once; completed runs only after the PDF is
		/// closed, and any exception, including the null-flag one below, is logged and completed is
		/// skipped.
		/// </summary>
		public void __xxx__xx__xx_x_xxxxx_(string path, string title, string creator, _x__xxxxxx__x__x_xxxx__._xx___x__x__xx_x_x__x_ pageFormat, int fontSize, bool showPageNumbers, Action<int, float> progress, Action completed)
		{
			Task.Run(delegate
			{
				try
				{
					// The same margin property is used for both the horizontal and vertical
					// margin, and every source line is preloaded.
					RenderWithLayout(pageFormat._xxx_x__xxx_xxx_x__xx_x_, pageFormat._xxx_x__xxx_xxx_x__xx_x_, pageFormat.___xxxxx_x__xx_x_x__x__x, _xxxxx_x__x__xxx__x___x_._____xx__xx_____xx_x, delegate(___x_xx_x___xxxx_x_xx_ layout)
					{
						// The font size is assigned to the layout only after preloading and
						// waiting, just before pages are drawn.
						layout.___x_x____x___xxx_x_x_xx = fontSize;
						SKDocumentPdfMetadata metadata = new SKDocumentPdfMetadata(_x_xxx__xx__xxx_xxx_xxx_._xxx___xxxxx_____xxxx__)
						{
							Title = title,
							Creator = creator
						};
						using (SKDocument document = SKDocument.CreatePdf(path, metadata))
						{
							float offset = 0f;
							int pageIndex = 0;
							SKPaint backgroundPaint = new SKPaint();
							SKPaint textPaint = new SKPaint();
							backgroundPaint.Color = _____xxx____xx_x_x__xxx_._x__x___xx__xxxx_____xx_;
							// Pages stop when the offset reaches the layout's total height, when
							// the page limit is hit, or on the break conditions below.
							while (offset < layout.___xxxx____x_x__x__x_x && pageIndex < _xxx_____x_x____x_x___.__x_x____x_____xxxx_x_xx)
							{
								float pageStart = offset;
								bool? finished;
								using (SKCanvas canvas = document.BeginPage((float)pageFormat.___xxxxx_x__xx_x_x__x__x, (float)pageFormat._x_xxxxx_xx_xx__x_x_xxx))
								{
									canvas.DrawRect(0f, 0f, (float)pageFormat.___xxxxx_x__xx_x_x__x__x, (float)pageFormat._x_xxxxx_xx_xx__x_x_xxx, backgroundPaint);
									WelreLio._x_x___xxx_xxx___x_xxx_x.__x_____x___x_x_x______.__x_x________x___x__x_xx(canvas, _xxx_____x_x____x_x___._xxxxx___xx__xx_x_xxx___, DecodeText("±¾¦¿", "êæà\u0013\u000B/ñcêÒ\u009E\\"));
									// Shifting by the top margin minus the offset puts content at
									// offset on the page's top margin; the shift is undone
									// afterwards so the page number is drawn in page coordinates.
									float shift = -offset + pageFormat._xxx_x__xxx_xxx_x__xx_x_;
									canvas.Translate(0f, shift);
									// The slice height is the page height minus twice the margin,
									// e.g. 842 − (36 + 36) = 770, starting at the current offset.
									SKRect area = new SKRect(0f, offset, (float)pageFormat.___xxxxx_x__xx_x_x__x__x, offset + pageFormat._x_xxxxx_xx_xx__x_x_xxx - (pageFormat._x_xxx_xxxxx__xxxx______ + pageFormat._x_xxx_xxxxx__xxxx______));
									offset = layout._xxx__x___x_x_x_x_xxx___(canvas, area, true, _x_xxx__xx__xxx_xxx_xxx_._x__xxx__xxxx___x____xx, _x_xxx__xx__xxx_xxx_xxx_._x__x_x_x_x_x_x__x__xx__, out finished, false);
									canvas.Translate(0f, -shift);
									if (showPageNumbers)
									{
										string pageText = (pageIndex + 1).ToString(DecodeText(":K", "ð¹\u008E;\\ä\r¿"));
										_xx__x_____x__x__x__x pageSequence = new _xx__x_____x__x__x__x(pageText, new _x__xxxxxx__x__x_xxxx__.____x__x__x_xx_x____x___(), ____xx__x__xx__xx_xxx_x_.Normal, _x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__, null, null, fontSize, null, 0, ______x____x_x__xx_x____, layout.___xxxx____x_x_x_x_x__x, _xxxxx_x__x__xxx__x___x_, 1f);
										float textWidth = layout._x____x_x_x___x__xx___x_(pageText, pageSequence, out _, -1);
										textPaint.Typeface = Ixlerio.__x__xxx__x_x___x_xxx_._x___x__xx__xx__xxxxxxx_.__xx_xxx_x_x_x___x___x._x__x_xx__x_x___xxxx___(pageSequence, false, out _, out _, out _);
										textPaint.TextSize = pageSequence._x_x_x__x__________x_x_;
										textPaint.Color = pageSequence._xx___x_x_x_x___x__x_x;
										// Centred horizontally and placed half a margin above the
										// bottom edge, less half the text size; on a 595 × 842
										// page with margin 36, size 10 and width 20 the text
										// starts at x 287.5, y 819.
										canvas.DrawText(pageText, pageFormat.___xxxxx_x__xx_x_x__x__x * 0.5f - textWidth * 0.5f, pageFormat._x_xxxxx_xx_xx__x_x_xxx - pageFormat._x_xxx_xxxxx__xxxx______ * 0.5f - pageSequence._x_x_x__x__________x_x_ * 0.5f, textPaint);
									}
									document.EndPage();
								}
								pageIndex++;
								// A null flag from the draw call is treated as an error and
								// thrown, which ends the whole job through the outer catch.
								if (finished == null)
								{
									throw new Exception(DecodeText("J\u007FbrA\u000C]U5h+3)\u0001\u0019\u001F\u0010îâ®üú\u0083ÎÞÛÊ«¨º¯Â\u008C\u009E\u0093Þnlg;@LUY\u001E7)29\t\r\u000BX", "Ö¤N?\u001Fô"));
								}
								if (finished.Value)
								{
									// On the last page progress reports 1 for the fraction, if a
									// callback was given, and the loop ends.
									Action<int, float> action = progress;
									if (action == null)
									{
										break;
									}
									action(pageIndex, 1f);
									break;
								}
								else
								{
									if (progress != null)
									{
										// For unfinished pages progress gets the page count and
										// the offset as a fraction of the total height.
										progress(pageIndex, offset / layout.___xxxx____x_x__x__x_x);
									}
									// If a page advanced the offset by less than 10 units, the
									// loop logs the positions and stops instead of emitting more
									// pages that barely move.
									if (offset < pageStart + 10f)
									{
										Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(string.Concat(new string[]
										{
											DecodeText("JTH^EU--q7*\u0012\u001D\u0001\u000F¢èä·", "«hÖ.\u001D\\¸8º"),
											string.Format("{0}", pageIndex),
											DecodeText("", "«é\u0005@&1C\u009A'µ"),
											string.Format("{0}", offset),
											DecodeText("Þo~4oMF\u0010TR*?6z\u0015\u0007O", ""),
											string.Format("{0}", pageStart),
											DecodeText("{", "Á6\u0010J¿\u001FGVñ©UÊ")
										}), Array.Empty<object>()), 166);
										break;
									}
								}
							}
							document.Close();
						}
						completed?.Invoke();
					});
				}
				catch (Exception ex)
				{
					Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(DecodeText("âÖÖÙ³¾¸·±Æ\u009A\u009C\u0092oo1ykRHYK6 >0~\u0011\u0003S\u001Fùøàäé\u0084ûöÿúç", "\u0008äxB6\r|@") + string.Format("{0}", ex), Array.Empty<object>()), 175);
				}
			});
		}

		/// <summary>
		/// Runs the synchronous PNG overload on the thread pool, discards the height it reports,
		/// and calls completed only if it returns without throwing.
		/// </summary>
		public void _x____xxxx__xx___xxxxx__(string path, int width, int height, int margin, int maxPages, byte backgroundAlpha, Action<int, float> progress, Action completed)
		{
			Task.Run(delegate
			{
				try
				{
					int usedHeight;
					this._x____xxxx__xx___xxxxx__(path, width, height, margin, maxPages, backgroundAlpha, out usedHeight, progress);
					Action action = completed;
					if (action != null)
					{
						action();
					}
				}
				catch (Exception ex)
				{
					Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(DecodeText("", "³\u0086½%\t") + string.Format("{0}", ex), Array.Empty<object>()), 186);
				}
			});
		}

		/// <summary>
		/// Writes one PNG per page and stops after maxPages; usedHeight receives height after the
		/// callback, and since the lambda captures height, any clamp made there is what the caller
		/// sees.
		/// </summary>
		public void _x____xxxx__xx___xxxxx__(string path, int width, int height, int margin, int maxPages, byte backgroundAlpha, out int usedHeight, Action<int, float> progress = null)
		{
			// The preload count is the page height divided by a shared field, truncated, then
			// multiplied by maxPages.
			this.RenderWithLayout(margin, margin, width, (int)(height / _x_xxxx_x_xxx_x__xxx) * maxPages, delegate(___x_xx_x___xxxx_x_xx_ layout)
			{
				float offset = 0f;
				// Starting at −2 moves all content 2 units further down than the margin alone
				// would.
				offset -= 2f;
				int pageIndex = 0;
				SKPaint backgroundPaint = new SKPaint();
				backgroundPaint.Color = _____xxx____xx_x_x__xxx_._x__x___xx__xxxx_____xx_.WithAlpha(backgroundAlpha);
				SKPaint borderPaint = new SKPaint();
				borderPaint.Color = _____xxx____xx_x_x__xxx_.__x_xx_xxxxxxx_x;
				borderPaint.Style = SKPaintStyle.Stroke;
				borderPaint.StrokeWidth = 2f;
				// When the content plus both margins is shorter than the requested height, the
				// bitmap is shrunk to fit; e.g. content 300 and margin 10 give height 320.
				if (height > layout.___xxxx____x_x__x__x_x + margin * 2)
				{
					height = (int)layout.___xxxx____x_x__x__x_x + margin * 2;
				}
				while (offset < layout.___xxxx____x_x__x__x_x && pageIndex < maxPages)
				{
					float pageStart = offset;
					bool? finished;
					using (SKBitmap bitmap = new SKBitmap(width, height, false))
					{
						using (SKCanvas canvas = new SKCanvas(bitmap))
						{
							// A zero alpha leaves the new bitmap undrawn under the text and also
							// skips the 2-unit border.
							if (backgroundAlpha != 0)
							{
								canvas.DrawRect(0f, 0f, (float)width, (float)height, backgroundPaint);
								canvas.DrawRect(0f, 0f, (float)width, (float)height, borderPaint);
							}
							canvas.Translate(0f, -offset + margin);
							SKRect area = new SKRect(0f, offset, (float)width, offset + height - margin * 2);
							// Offset and finished come from the same draw call as the PDF path,
							// but with different flag arguments.
							offset = layout._xxx__x___x_x_x_x_xxx___(canvas, area, true, false, false, out finished, true);
							using (SKImage image = SKImage.FromBitmap(bitmap))
							{
								using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
								{
									string extension = Path.GetExtension(path);
									// The first page keeps the given path; later pages add an
									// encoded separator and pageIndex + 1 before the extension, so
									// with "out.png" the second page's name ends in "2.png".
									string basePath = path.Remove(path.Length - extension.Length);
									string filePath;
									if (pageIndex > 0)
									{
										filePath = basePath + DecodeText("×", "\u000CÞ-ßý") + string.Format("{0}", pageIndex + 1) + extension;
									}
									else
									{
										filePath = basePath + extension;
									}
									using (FileStream fileStream = File.OpenWrite(filePath))
									{
										data.SaveTo(fileStream);
									}
								}
							}
						}
					}
					pageIndex++;
					// This throw leaves the lambda and the method, so only the asynchronous
					// overload catches it.
					if (finished == null)
					{
						throw new Exception(DecodeText("\u001E\u000B\u001E\u001E\u001D\u00A0éáá¼ÇÏÅÝÍ«¤º¾Â\u0080\u0096×\u009AinavGGD\u0017[+(s2\0\u001BO\u0014\u0018áå²ëÅÆÍÝÙ§ä", "\u0088åO\u009F,T\u0082èDzP¾Úñ"));
					}
					// The returns leave the callback, not the method, so usedHeight is still
					// assigned.
					if (finished.Value)
					{
						Action<int, float> action = progress;
						if (action == null)
						{
							return;
						}
						action(pageIndex, 1f);
						return;
					}
					if (progress != null)
					{
						progress(pageIndex, offset / layout.___xxxx____x_x__x__x_x);
					}
					// The same stall check as the PDF path: under 10 units of progress on a page
					// stops writing files.
					if (offset < pageStart + 10f)
					{
						Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(string.Concat(new string[]
						{
							DecodeText("|BR4;;7\u0007G\u0001\0\u0008óÿå¸þÒ\u008D", ""),
							string.Format("{0}", pageIndex),
							DecodeText("\u0008KCXd?=y\u0006\u0006\u0007\u0019\tñï±ìð\u0086ÌÐÍ£§³²þ¼ÌÛ", ""),
							string.Format("{0}", offset),
							DecodeText("-}h\u0002]_X\u001E& <)\u0004H\u001B\u0019]", "Æ\u000C\u00073&\u0082"),
							string.Format("{0}", pageStart),
							DecodeText("}", "\u007F8/mdøIý|@âÜúò\u0016è")
						}), Array.Empty<object>()), 258);
						return;
					}
				}
			});
			usedHeight = height;
		}

		/// <summary>
		/// Records one slice starting at startOffset into an SKPicture, which stays null only if
		/// the layout callback never ran.
		/// </summary>
		public SKPicture _x_x_x_x_x_x__x_xxx___x_(int width, int height, int margin, float startOffset, byte backgroundAlpha, bool fitWidth)
		{
			SKPicture picture = null;
			this.RenderWithLayout(margin, margin, width, (int)(height / _x_xxxx_x_xxx_x__xxx), delegate(___x_xx_x___xxxx_x_xx_ layout)
			{
				if (fitWidth)
				{
					// With fitWidth the height is clamped to the content remaining below
					// startOffset plus both margins, and width is replaced by the widest line
					// found.
					if (height > layout.___xxxx____x_x__x__x_x - startOffset + margin * 2)
					{
						height = (int)(layout.___xxxx____x_x__x__x_x - startOffset + margin * 2);
					}
					float position = startOffset;
					float lineHeight = 0f;
					float maxWidth = 0f;
					while (lineHeight < height)
					{
						// Finds the line at the current position and advances the position by that
						// line's height.
						int lineIndex = layout.____xx_xx____xxx_x_____x.___x_x__x_xx_x_xx_x_xxxx(position, out float lineTop, true);
						if (lineIndex >= _xxxxx_x__x__xxx__x___x_._____xx__xx_____xx_x)
						{
							break;
						}
						lineHeight = layout.____xx_xx____xxx_x_____x._xxx_x__xxxxxxxx_xx_x___(lineIndex);
						position += lineHeight;
						// Lines that pass this source check are measured by their block's width;
						// other lines by the widths of the runs in their first run group.
						if (_xxxxx_x__x__xxx__x___x_._x_x_xx_xx_xxx_x_x__x_x_(lineIndex))
						{
							_xx___x_x____x____x___xx block = layout.____xx_xx____xxx_x_____x.____xxxx__xx___x_xxx__x_(lineIndex);
							maxWidth = Math.Max(maxWidth, (float)block.___xx_x_x__x___x_x_x());
						}
						else
						{
							List<_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___>> runGroups = layout._x___xxx__xx_xx_xx_xxxx(lineIndex, false, -1);
							if (runGroups.Count > 0)
							{
								foreach (_xx_x________xx_xxxx___ run in runGroups[0])
								{
									float runWidth = layout.____x_x_xx_xxx__x_xxx(run);
									maxWidth = Math.Max(maxWidth, runWidth);
								}
							}
						}
						// Walking stops at the last source line, or earlier if the position maps
						// past the line total.
						if (lineIndex >= _xxxxx_x__x__xxx__x___x_._____xx__xx_____xx_x - 1)
						{
							break;
						}
					}
					// Rounds to the nearest whole unit, e.g. 123.6 becomes 124.
					width = (int)(maxWidth + 0.5f);
				}
				using (SKPictureRecorder recorder = new SKPictureRecorder())
				{
					// The recording bounds include both margins in the width, while the background
					// and border below cover only width by height.
					using (SKCanvas canvas = recorder.BeginRecording(new SKRect(0f, 0f, (float)(margin * 2 + width), (float)height)))
					{
						float offset = startOffset;
						SKPaint backgroundPaint = new SKPaint();
						backgroundPaint.Color = _____xxx____xx_x_x__xxx_._x__x___xx__xxxx_____xx_.WithAlpha(backgroundAlpha);
						SKPaint borderPaint = new SKPaint
						{
							IsAntialias = true
						};
						borderPaint.Color = _____xxx____xx_x_x__xxx_.__x_xx_xxxxxxx_x;
						borderPaint.Style = SKPaintStyle.Stroke;
						borderPaint.StrokeWidth = 2f;
						if (backgroundAlpha != 0)
						{
							canvas.DrawRect(0f, 0f, (float)width, (float)height, backgroundPaint);
							canvas.DrawRect(0f, 0f, (float)width, (float)height, borderPaint);
						}
						canvas.Translate(0f, -offset + margin);
						SKRect area = new SKRect(0f, offset, (float)width, offset + height - margin * 2);
						// Unlike the PNG and image paths, the first flag passed to the draw call
						// is false here.
						offset = layout._xxx__x___x_x_x_x_xxx___(canvas, area, false, false, false, out bool? finished, true);
						picture = recorder.EndRecording();
					}
				}
			});
			return picture;
		}

		/// <summary>
		/// Renders one slice starting at startOffset into a bitmap and returns it as an SKImage;
		/// clampHeight limits the height to the remaining content plus both margins.
		/// </summary>
		public SKImage _xxxxx__x_x_xxx_x_x__x_x(int width, int height, int margin, float startOffset, byte backgroundAlpha, bool clampHeight)
		{
			SKImage image = null;
			this.RenderWithLayout(margin, margin, width, (int)(height / _x_xxxx_x_xxx_x__xxx), delegate(___x_xx_x___xxxx_x_xx_ layout)
			{
				float offset = startOffset;
				SKPaint backgroundPaint = new SKPaint();
				backgroundPaint.Color = _____xxx____xx_x_x__xxx_._x__x___xx__xxxx_____xx_.WithAlpha(backgroundAlpha);
				SKPaint borderPaint = new SKPaint();
				borderPaint.Color = _____xxx____xx_x_x__xxx_.__x_xx_xxxxxxx_x;
				borderPaint.Style = SKPaintStyle.Stroke;
				borderPaint.StrokeWidth = 2f;
				if (clampHeight && height > layout.___xxxx____x_x__x__x_x - startOffset + margin * 2)
				{
					height = (int)(layout.___xxxx____x_x__x__x_x - startOffset + margin * 2);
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
						canvas.Translate(0f, -offset + margin);
						SKRect area = new SKRect(0f, offset, (float)width, offset + height - margin * 2);
						offset = layout._xxx__x___x_x_x_x_xxx___(canvas, area, true, false, false, out bool? finished, true);
						image = SKImage.FromBitmap(bitmap);
					}
				}
			});
			return image;
		}

		protected override void _xxxx_x_xxx_xxx__x_xx__()
		{
		}

		public override void _xx_xxx__xx_x_x____x___()
		{
		}

		/// <summary>
		/// Each character is XORed with (seed + 7 × index) modulo 255, since % binds tighter than
		/// ^, where the seed is the sum of the key's first four characters.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			// The seed uses only key positions 0 to 3, so later key characters never change the
			// result.
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ (int)(seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Shared by all instances and built during static initialisation, so DecodeText must work
		/// before any instance exists.
		/// </summary>
		private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Log = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(DecodeText("¿\u009Eyk?NvCZ\u001At$/#4,\0\t\u001D1äòîÙïÃÊÜÐº¢¼", "¸æÃ\u0091\u000E{¢>"));
	}
}
