/*
 * Renders a text document off-screen into PDF pages, PNG files, an SKPicture or an SKImage. Each
 * export path calls Render, which builds a throwaway TextLayout with export flags set, loads
 * embedded resources, waits until the layout is idle and then hands it to a drawing callback. The
 * callbacks draw in slices: each call to the layout's Draw covers one page-sized rectangle and
 * returns the scroll position at which the next slice starts. ExportPdf and the first ExportPng
 * overload do the work on a thread pool task; RenderPicture and RenderImage block the caller until
 * done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Diagnostics.Logging;
using WelreLio.SkiaCommon.Drawing;
using SkiaSharp;
using IxlerioMap4;
using Ixlerio.Model;
using Ixlerio.Rendering;

namespace Ixlerio.Export
{
	public class ExportView : DocumentViewBase
	{
		#region Methods

		/// <summary>
		/// XORs each character of text with a mask taken from the key, giving a string of the same
		/// length; it is used for the string literals in log messages, number formats and file
		/// suffixes.
		/// </summary>
		static string Decode(string text, string key)
		{
			// The seed is the sum of the key's first four characters, and the cast to char wraps
			// that sum at 65536. For a seed of 400, character 0 is XORed with 400 % 255 = 145 and
			// character 1 with 407 % 255 = 152.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] val = text.ToCharArray();
			for (int i = 0; i < val.Length; i++)
			{
				// The 7L makes the arithmetic long, so i * 7 cannot overflow before the modulo
				// keeps the mask in 0..254.
				val[i] = (char)(val[i] ^ ((seed + i * 7L) % 255L));
			}

			return new string(val);
		}
		/// <summary>
		/// Takes the view a new ViewHost creates and casts it to ExportView; the cast throws if the
		/// host's view is some other type. The document is assigned before the mode is switched to
		/// export.
		/// </summary>
		public static ExportView Create(TextDocument document)
		{
			var host = new ViewHost();
			// The view is obtained from the host rather than constructed here, so the host keeps
			// its wrapper link.
			var result = (ExportView)host.View;
			result.Document = document;
			result.SetMode(ViewMode.Export);

			return result;
		}

		#endregion

		static readonly ILogger Logger = LogManager.GetLogger(Decode("", "_\u007F½(\u008A'Ì"));

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportView"/> class.
		/// </summary>
		/// <param name="wrapperView">The wrapper view.</param>
		public ExportView(IIxlerioWrapperView wrapperView) : base(wrapperView)
		{
			Initialize();
		}
		/// <summary>
		/// The layout exists only for the duration of action and is disposed when action returns,
		/// so callers must copy out anything they need before then. paragraphsToLoad is capped at
		/// the document's paragraph count, and zero or less skips resource loading.
		/// </summary>
		private void Render(int marginLeft,
							int marginRight,
							int width,
							int paragraphsToLoad,
							Action<TextLayout> action)
		{
			using (var layout = new TextLayout(this,
												Context,
												Document,
												null,
												Settings,
												true))
			{
				// Updates stay suppressed while geometry and styling are applied, so the layout is
				// not rebuilt once for each setter.
				layout.SuppressUpdates = true;

				// The top margin is half a line height. For a 20-unit line height this gives 10.
				var verticalMargin = (int)(layout.LineHeight * 0.5f);
				layout.SetMargins(marginLeft, marginRight, verticalMargin, 0);
				layout.SetWidth(width);
				layout.UpdateLayout();

				layout.Theme = Theme;
				layout.Scale =
					Zoom;
				layout.Settings =
					Settings;

				layout.ColorScheme =
					ColorScheme;

				layout.ScrollTo(0);

				layout.IsExporting = true;
				layout.HideCursor = true;
				layout.HideSelection = true;
				layout.SuppressUpdates = false;

				// Walks each run sequence of the first paragraphsToLoad paragraphs and loads any
				// resource that is not yet loaded and has a non-empty source. Otherwise images and
				// similar content would still be missing when drawing begins.
				if (paragraphsToLoad > 0)
				{
					for (int paragraph = 0; (paragraph < paragraphsToLoad) && (paragraph < Document.ParagraphCount); paragraph++)
					{
						foreach (var textLine in layout.GetLines(paragraph, true, -1))
						{
							foreach (TextRun run in textLine)
							{
								foreach (var textSequence in run.GetSequences())
								{
									if (textSequence.HasResource && !textSequence.Resource.IsLoaded && !TextUtils.IsEmpty(textSequence.Resource.Source))
									{
										var loadTask = textSequence.Resource.LoadAsync(() =>
										{
											Document.OnResourceLoaded(textSequence.Resource);
										});
										// A load task that is not yet complete is run on this
										// thread, so the resource is in place before the line is
										// invalidated and re-measured.
										if (!loadTask.IsCompleted)
										{
											loadTask.RunSynchronously();
										}
									}
								}

							}
							// Invalidating the line makes the layout measure it again with the
							// loaded resource sizes.
							textLine.Invalidate();
						}
					}
				}

				// Polls every 10 ms until the layout reports it is no longer busy. The do-while
				// sleeps at least once, and every 20 polls (about 200 ms) it logs the elapsed
				// seconds. There is no timeout.
				var waitStart = DateTime.UtcNow;
				int ticks = 0;
				do
				{
					System.Threading.Thread.Sleep(10);
					ticks++;
					if (ticks > 19)
					{
						ticks = 0;
						var seconds = (DateTime.UtcNow - waitStart).TotalSeconds;
						Logger.Debug(LogText.Format(Decode("ÀÿÌØÚÔ¦è©¹¯Ä©\u0093\u009Ajo}yhJOz\\) &!\u001F\u0002\t\u0019\u0011\u0011á\u00ADàô\u0082ÏÙÙ×¶¤óò", "") + seconds.ToString(Decode("Ü¨", "")) + Decode("£ùôûðÈÉÇ\u009B§¥¼¶®\u0096\u0089\u0097Ó,", ";æbþs\u0013HuÒ- Ñ")));
					}
				} while (layout.IsBusy);


				// Prepare and Attach run only after the layout is idle, immediately before the
				// callback draws.
				layout.Prepare(Content.Root);
				layout.Attach(Content, false);

				action.Invoke(layout);
			}
		}


		/// <summary>
		/// Returns at once and runs the export on the thread pool. Any exception is logged and
		/// swallowed, and completed is then not invoked. All paragraphs are loaded because every
		/// page may be drawn.
		/// </summary>
		public void ExportPdf(string path,
							  string title,
							  string creator,
							  int pageWidth,
							  int pageHeight,
							  int scale,
							  bool showPageNumbers,
							  Action<int, float> progress,
							  Action completed)
		{
			Task.Run(() =>
			{
				try { 

					Render(PageLayout.MarginLeft, 
							PageLayout.MarginRight, 
							pageWidth, 
							Document.ParagraphCount, 
							(TextLayout layout) =>
					{
						// Overrides the zoom applied in Render with the caller's export scale.
						layout.Scale = scale;

						var metadata = new SKDocumentPdfMetadata(PageLayout.RasterDpi)
						{
							Title = title,
							Creator = creator,
						};

	                    using (var pdf = SKDocument.CreatePdf(path, metadata))
	                    {
	                        float scroll = 0;
							int counter = 0;

							SKPaint bgPaint = new SKPaint();
							bgPaint.Color = Palette.White;

							SKPaint lineNumberPaint = new SKPaint();

							// Adds pages until the scroll position passes the content height or
							// the page cap is reached. Inside the loop, a finished flag or a
							// stalled scroll also ends it early.
							while ((scroll < layout.TotalHeight)
								       && (counter < ExportSettings.MaxPdfPages))
							{
								var previousScroll = scroll;
								bool? finished;
	                            using (var canvas = pdf.BeginPage(pageWidth, pageHeight))
	                            {
									canvas.DrawRect(0, 0, 
													pageWidth, pageHeight, 
													bgPaint);

									CanvasTools.AddAnnotation(
										canvas,
										ExportSettings.PdfAnnotationKey,
										Decode("¾£\u00ADº", "ò5\n\u0098Ê·üø\u000FÚ»"));


									// The translation places document coordinate scroll at
									// MarginTop on the page. The clip rectangle spans the page
									// height minus both margins; for example, with scroll 0, page
									// height 842 and margins of 40 it covers 0..762.
									var offset = -scroll + PageLayout.MarginTop;
									canvas.Translate(0, offset);

									var rect = new SKRect(0, scroll,
																		pageWidth,
																		scroll + pageHeight - (PageLayout.MarginBottom + PageLayout.MarginTop));

									// Draw returns the y position where the next page should
									// start, which can be less than the rectangle's bottom when a
									// line would be cut.
									scroll = 
										layout.Draw(canvas,
													rect,
													true,
													PageLayout.PrintImages,
													PageLayout.PrintBackground,
													out finished,
													false);						
									// The translation is undone so the page number is placed in
									// page coordinates.
									canvas.Translate(0, -offset);

									if (showPageNumbers)
									{
										var pageNumber = (counter + 1).ToString(Decode("Ú«", "\u008A\u00A054H\u0094¢oò"));
		                                var sequence = new TextSequence(pageNumber, new FontInfo(), TextStyle.Normal, TextAlignment.Center, null, null, scale, null, 0, DefaultTextColor, layout.Settings, Document, 1f);
										var textWidth = layout.MeasureText(pageNumber, sequence, out _, -1);

		                                lineNumberPaint.Typeface = FontManager.Default.GetTypeface(sequence, false, out _, out _, out _);
		                                lineNumberPaint.TextSize = sequence.FontSize;
		                                lineNumberPaint.Color = sequence.Color;
		                                // Centers the number horizontally using the measured
		                                // width; the baseline sits half the bottom margin and half
		                                // the font size above the page's bottom edge.
		                                canvas.DrawText(pageNumber,
		                                                 pageWidth * 0.5f - textWidth * 0.5f,
		                                                 pageHeight - PageLayout.MarginBottom * 0.5f - sequence.FontSize * 0.5f,
														 lineNumberPaint);
		                            }
		                            pdf.EndPage();
								
								}
								++counter;
								// A null finished flag is treated as a failure; the throw is
								// caught by the outer handler and logged.
								if (!finished.HasValue)
								{
									throw new Exception(Decode("", "Bþ=.ìëÃ\u0018"));
								}
								if (finished.Value)
								{
									progress?.Invoke(counter, 1f);
									break;
								}

								progress?.Invoke(counter, (float) (scroll / layout.TotalHeight));
								// If a page advanced the scroll by less than 10 units, the loop
								// logs and stops. Without this a stuck layout would keep emitting
								// near-empty pages up to the page cap.
								if (scroll < previousScroll + 10)
	                            {
	                                Logger.Error(LogText.Format(Decode("ÜâòÔÛÛ×§ç¡\u00A0¨\u0093\u009F\u0085Øas.", "÷×Èö\u0083ÔÜ»X") + string.Format("{0}", counter) + Decode("", "") + string.Format("{0}", scroll) + Decode("", "") + string.Format("{0}", previousScroll) + Decode("2", "Îß\u009FÌß\u000BÇÔ¤&çMj3")));
		                            break;
		                        }
		                    }

		                    // Closing finalizes the PDF file before completed is signalled.
		                    pdf.Close();
                            
                        }

						completed?.Invoke();
					});
				}
				catch (Exception ex)
				{
					Logger.Error(LogText.Format(Decode("\u001B\u001D\u000F\u0016\nõáàø½ÓÃÛÕ¥ç¯¡¨\u0086\u0087\u0081\u008Ciii5hL\nT@O)? {2-6M^", "ð«/\u00926:;\u0081Î½Q") + ex));
				}
			});
		}
		/// <summary>
		/// Runs the synchronous overload on the thread pool and discards its out height. Exceptions
		/// are logged, and completed is not invoked when one occurs.
		/// </summary>
		public void ExportPng(string path,
							int width,
							int height,
							int margin,
							int pageCount,
							byte backgroundAlpha,
							Action<int, float> progress,
							Action completed)
		{
			Task.Run(() =>
			{
				try { 
					int imageHeight;
					ExportPng(path,
							width,
							height,
							margin,
							pageCount, 
							backgroundAlpha,
							out imageHeight,
							progress);

					completed?.Invoke();
				}
	            catch (System.Exception ex)
	            {
	                Logger.Error(LogText.Format(Decode("", "Ô1¢\u0098Ê£SæK")+ex));
	            }

			});
		}

		/// <summary>
		/// Writes up to pageCount PNG files, each width by height pixels. The number of paragraphs
		/// to load is an estimate of the lines per page times the page count; with height 1000,
		/// MinLineHeight 20 and 3 pages that is 150.
		/// </summary>
		public void ExportPng(string path,
							int width,
							int height,
							int margin,
							int pageCount,
							byte backgroundAlpha,
							out int imageHeight,
							Action<int, float> progress = null)
		{
			// With a non-zero alpha, each image gets a white fill at that alpha and a 2-pixel
			// black border. With an alpha of 0 neither is drawn.
			var bgPaint = new SKPaint();
			bgPaint.Color = Palette.White
																.WithAlpha(backgroundAlpha);

			var lineNumberPaint = new SKPaint();
			lineNumberPaint.Color = Palette.Black;
			lineNumberPaint.Style = SKPaintStyle.Stroke;
			lineNumberPaint.StrokeWidth = 2;

			Render(margin,
					margin, 
					width,
					(int)(height
							/ MinLineHeight) *
						pageCount, (TextLayout layout) =>
			{
				var scroll = 0f;
				// Starting at -2 shifts the first slice 2 units above the content top.
				scroll -= 2;
				int counter = 0;

				// Shrinks height to the content plus both margins when the content is shorter.
				// height is captured by the lambda, so this new value is what imageHeight reports
				// afterward.
				if (height > layout.TotalHeight + margin * 2)
					height = (int)layout.TotalHeight + margin * 2;
				while (scroll < layout.TotalHeight && counter < pageCount)
				{
					var previousScroll = scroll;
					bool? finished;
					using (var bmp = new SKBitmap(width, height, false))
					{
						using (var canvas = new SKCanvas(bmp))
						{
							if (backgroundAlpha != 0)
							{
								canvas.DrawRect(0, 0, (float)width,
									(float)height, bgPaint);

								canvas.DrawRect(0, 0, width,
									height,
									lineNumberPaint);
							}

							// Document y = scroll lands at the top margin, and the rectangle
							// height leaves a margin at the bottom as well.
							canvas.Translate(0, -scroll + margin);

							var rect = new SKRect(0, scroll,
																width,
																scroll + height - margin * 2);

							scroll = 
								layout.Draw(canvas, 
											rect, 
											true, 
											false, 
											false, 
											out finished,
											true);

							using (var img = SKImage.FromBitmap(bmp))
							using (SKData data = img.Encode(SKEncodedImageFormat.Png, 100))
							{
								var extension = Path.GetExtension(path);
								var basePath = path.Remove(path.Length - extension.Length);
								string outFile;

								// The first image uses path unchanged; later ones insert a suffix
								// and the 1-based index before the extension. For "out.png" and
								// counter 1 the result is "out", the suffix, "2" and ".png".
								if (counter > 0)
									outFile = $"{basePath}{Decode("§", "°:#y£Ó\u0016")}{counter + 1}{extension}";
								else
									outFile = basePath + extension;


		                        using (var stream = File.OpenWrite(outFile))
		                        {
		                            data.SaveTo(stream);
		                        }
	                        }
						}
					}

					counter++;
					if (!finished.HasValue)
					{
						throw new Exception(Decode("¤\u0081\u0080\u0090`+|vT\u0007JPH&8<11\u0003M\u001D\u001D¢íÿôëÈÉÝÎá\u00AD¡²ý\u008C\u008A\u0081Ùcmjx=VNSZ(\"*{", "]Ð9\u0080H\u0088äX¸"));
					}
					if (finished.Value)
					{
						progress?.Invoke(counter, 1f);
						break;
					}
					progress?.Invoke(counter, (float)(scroll / layout.TotalHeight));
					// The same stall guard as the PDF export: a slice that advances by less than
					// 10 units ends the export.
					if (scroll < previousScroll + 10)
					{
						Logger.Error(LogText.Format(Decode("_guQXFXZd$'-\u0010\u0012\u001AU\u001D÷ª", "")+counter+Decode("", "ßÀ-\u0005°\u000E")+ scroll + Decode("&dg;VF_\u0017])# ?A\u001C\0V", "") + previousScroll + Decode("\u0016", "Y\u0019ðÛü*o×~é'")));
						break;
					}

				}
			});
			
			// Assigned after Render returns, so it carries any clamp made inside the callback.
			imageHeight = height;
		}

		/// <summary>
		/// Records one slice starting at scrollY into an SKPicture whose bounds are the width plus
		/// twice the margin, by height. The result is null only if the callback never reaches
		/// EndRecording.
		/// </summary>
		public SKPicture RenderPicture(int width, int height, int margin, float scrollY, byte backgroundAlpha, bool fitToContent)
		{
			SKPicture picture = null;

			Render(margin, margin, 
					width, (int)(height / MinLineHeight), 
					(TextLayout layout) =>
			{
				// When fitting, height is first clamped to the content remaining below scrollY.
				// width is then replaced by the widest paragraph found from scrollY onward,
				// rounded to the nearest integer.
				if (fitToContent)
				{
					if (height > layout.TotalHeight - scrollY + margin * 2)
					{
						height = (int)(layout.TotalHeight - scrollY + margin * 2);
					}
					float y = scrollY;
					float x = 0; 
					float maxWidth = 0;

					// x holds the height of the paragraph measured last. The walk stops when that
					// height reaches the target height, when the lookup runs past the last
					// paragraph, or after the last paragraph has been measured.
					while (x < height)
					{
						var paragraph = layout.Paragraphs.FindParagraphAt(y, out _, true);
						if (paragraph >= Document.ParagraphCount)
						{
							break;
						}
						x = layout.Paragraphs.GetParagraphHeight(paragraph);
						y += x;
						if (Document.IsTable(paragraph))
						{
							var table = layout.Paragraphs.GetTable(paragraph);
							maxWidth = Math.Max(maxWidth, (float)table.MeasureWidth());
						}
						else
						{
							// For text paragraphs, only the runs of the first line are measured,
							// and the widest single run counts; run widths are not summed.
							var lines = layout.GetLines(paragraph, false, -1);
							if (lines.Count > 0)
							{
								foreach (TextRun run in lines[0])
				                {
				                    maxWidth = Math.Max(maxWidth, layout.MeasureRun(run));
				                }
							}
						}
						if (paragraph >= (Document.ParagraphCount - 1))
						{
							break;
						}
					}
					width = (int)(maxWidth + 0.5f);
				}

				using (SKPictureRecorder recorder = new SKPictureRecorder())
				{
					using (var canvas = recorder.BeginRecording(new SKRect(0, 0, margin * 2 + width,
																					height)))
					{
						float top = scrollY;

						var bgPaint = new SKPaint();
						bgPaint.Color = Palette.White.WithAlpha(backgroundAlpha);
						var lineNumberPaint = new SKPaint() { IsAntialias = true };
						lineNumberPaint.Color = Palette.Black;
						lineNumberPaint.Style = SKPaintStyle.Stroke;
						lineNumberPaint.StrokeWidth = 2;

						if (backgroundAlpha != 0)
						{
							canvas.DrawRect(0, 0, (float)width,
								(float)height, bgPaint);

							canvas.DrawRect(0, 0, (float)width,
								(float)height,
								lineNumberPaint);
						}

						canvas.Translate(0, -top + margin);

						var rect = new SKRect(0, top,
												(float)width,
												top + height - margin * 2);

						// Unlike the other slices, this Draw passes false as its first flag, and
						// its returned scroll position is not used.
						top = layout.Draw(canvas, 
											rect, 
											false, 
											false, 
											false, 
											out _,
											true);

	                    picture = recorder.EndRecording();
	                    
					}
				}
			});

			return picture;
		}

		/// <summary>
		/// Renders the document text into an image.
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="margin">Margin.</param>
		/// <param name="scrollY">Vertical scroll position.</param>
		/// <param name="backgroundAlpha">Background alpha.</param>
		/// <param name="fitToContent">If set to <c>true</c> the height is limited to the content.</param>
		public SKImage RenderImage(int width, int height, int margin, float scrollY, byte backgroundAlpha, bool fitToContent)
		{
			// Draws one slice starting at scrollY into a width by height bitmap and returns it as
			// an image. With fitToContent, only the height is clamped to the remaining content;
			// the width is kept.
			SKImage image = null;

			Render(margin, margin, 
					width, (int)(height / MinLineHeight), 
					(TextLayout layout) =>
			{
				float y = scrollY;
				var bgPaint = new SKPaint();
				bgPaint.Color = Palette.White.WithAlpha(backgroundAlpha);
				var lineNumberPaint = new SKPaint();
				lineNumberPaint.Color = Palette.Black;
				lineNumberPaint.Style = SKPaintStyle.Stroke;
				lineNumberPaint.StrokeWidth = 2;

				if (fitToContent && (height > layout.TotalHeight - scrollY + margin * 2))
					height = (int)(layout.TotalHeight - scrollY + margin * 2); 
				
				using (var bmp = new SKBitmap(width, height, false))
				{
					using (var canvas = new SKCanvas(bmp))
					{
						if (backgroundAlpha != 0)
						{
							canvas.DrawRect(0, 0, (float)width,
								(float)height, bgPaint);

							canvas.DrawRect(0, 0, (float)width,
								(float)height,
								lineNumberPaint);
						}

						canvas.Translate(0, -y + margin);

						var rect = new SKRect(0, y,
											(float)width,
											y + height - margin * 2);

						y = layout.Draw(canvas, 
										rect, 
										true, 
										false, 
										false, 
										out _,
										true);

	                     image = SKImage.FromBitmap(bmp);

	                    
					}
				}
			});

			return image;
		}

		/// <summary>
		/// Empty override: invalidation requests on this export view do no work.
		/// </summary>
		protected override void OnInvalidate()
		{
		}

		/// <summary>
		/// Empty override: this view has nothing on screen to refresh, and output is produced only
		/// through the export methods.
		/// </summary>
		public override void Refresh()
		{
		}
	}
}
