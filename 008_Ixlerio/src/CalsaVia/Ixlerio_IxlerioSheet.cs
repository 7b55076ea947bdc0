/*
 * Handles links, hit-testing and attached-paragraph upkeep for a sheet, working per page row
 * against the shared `_attachedParagraphs` store, `DocumentContent` and the kernel's page text. A
 * link is found in one of two places: inline link markup in the page text, read through
 * `IxlerioLinkParser.ForEachLink`, or the paragraph links of attached paragraphs.
 * `GetCaretPosition` reads the link under a position. `ChangeLinkContent` rewrites it inside undo
 * groups. `InsertLink` first calls `SheetNeedsRefreshing`, which calls `GetCaretPosition` and
 * `GetParagraphToUse`, and writes new markup only when the range does not touch an existing link.
 * `Dispose` unhooks the sheet's handlers and events and hands the attachments to
 * `ManuallyCollectGarbage`.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using WelreLio.Sys.Logging;
using Ixlerio.Layout;

namespace CalsaVia
{
	public partial class Ixlerio_IxlerioSheet : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Does nothing unless expansion is on and content exists. For each valid page in the range
		/// from `DeterminePageRange`, it updates every non-disposed paragraph in each attachment
		/// group for that page.
		/// </summary>
		private void ExpandDocumentIfNeeded()
		{
			if (!ShouldSheetExpand || DocumentContent == null)
				return;
			
			int start;
			int end;
			DeterminePageRange(out start, out end);
			
			for (int pageIndex = start; pageIndex <= end; pageIndex++)
			{
				if (IxlerioKernel.IsIndexValid(pageIndex))
				{
					List<CheckThis<IxlerioParagraph>> needsListSpace = _attachedParagraphs.GetNeedsListSpace(pageIndex, true);
					if (needsListSpace != null)
					{
						foreach (CheckThis<IxlerioParagraph> paragraphsNeedSpace in needsListSpace)
						{
							// The flag is gathered with `|=`, which still runs every update call.
							// One paragraph reporting a change is enough to rebuild the page.
							bool buildSheet = false;
							
							foreach (IxlerioParagraph attachedParagraph in paragraphsNeedSpace)
							{
								if (attachedParagraph.IsDisposed == false)
									buildSheet |= attachedParagraph.UpdateAttachedParagraph(DocumentContent, _theLayer, false);
							}
							
							// The rebuild happens once per changed group, so a page with two
							// changed groups is rebuilt twice.
							if (buildSheet) 
								RebuildSheetAttachmentsForPage(pageIndex, false, 0f);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the first object hit by any attachment group on the point's row, or null when
		/// expansion is off or nothing is hit. Empty groups are skipped.
		/// </summary>
		internal IIxlerioObject? FindObjectAtPoint2(IxlerioPosition pointUnscrolled)
		{
			if (!ShouldSheetExpand || DocumentContent == null)
				return null;
			
			List<CheckThis<IxlerioParagraph>> theAttachments = _attachedParagraphs.GetNeedsListSpace(pointUnscrolled.Row, true);
			
			if (theAttachments != null)
			{
				foreach (CheckThis<IxlerioParagraph> paragraphAttachments in theAttachments)
				{
					if (paragraphAttachments.Count > 0)
					{
						IIxlerioObject theObject = null;
						// When the kernel check passes, every paragraph in the group is tried.
						// Otherwise only the group's first paragraph is asked.
						if (IxlerioKernel.IsAssigned(pointUnscrolled, pointUnscrolled))
						{
							foreach (IxlerioParagraph paraInQuestion in paragraphAttachments)
							{
								theObject = paraInQuestion.FindObjectAtPoint(pointUnscrolled);
								if (theObject != null)
									return theObject;
							}
						}
						else
						{
							theObject = paragraphAttachments[0].FindObjectAtPoint(pointUnscrolled);
						}
						
						if (theObject != null)
							return theObject;
					}
				}
			}
			
			return null;
		}
	
		/// <summary>
		/// Walks the layout paragraphs for the point's row in order and returns the first whose
		/// `EndYValue` is not below the point. It throws, with the point in the message, when none
		/// qualifies.
		/// </summary>
		private IxlerioParagraph GetParagraphToUse(IxlerioPosition pointScrolled)
		{
			foreach(CheckThis<IxlerioParagraph> check in EnumerateLayoutParagraph(pointScrolled.Row, IsSheetWideWrapping, -1))
			{
				foreach(IxlerioParagraph paragraph in check)
				{
					if (paragraph.EndYValue >= pointScrolled)
						return paragraph;
				}
			}
			
			throw new Exception(Decode("", "«cÚû\u0096§") + string.Format("{0}", (object)pointScrolled));
		}
		
		/// <summary>
		/// Looks first for an inline link in the expanded page text that covers the column. Only if
		/// none covers it does it fall back to paragraph links. `linkEnd` is the start offset by
		/// the link's length.
		/// </summary>
		public void GetCaretPosition(IxlerioPosition pointPosition, out string sheetText, out string pointedText, out IxlerioPosition cursorLocation, out IxlerioPosition linkEnd, out bool successIndicator)
		{
			successIndicator = false;
			
			// A null position falls back to the view's simulated scroll position.
			if (pointPosition == null)
			{
				pointPosition = TheSheetOrganizer.TheView.SimulatedScrollPosition;
			}
			
			int wantedCharIndex = pointPosition.Column;
			
			string actualText = null;
			string textToChar = null;
			IxlerioPosition linkStart = null;
			
			int textDelta = 0;
			
			//	See if a link in the text contains the wanted character
			IxlerioLinkParser.ForEachLink(IxlerioKernel.ExpandPageText(IxlerioKernel.GetPageText(pointPosition.Row), pointPosition.Row), 
					new IxlerioLinkParser.LinkFound(delegate(IxlerioLinkRegex.LinkMatch match)
					{
						// Both ends are inclusive, so a match at `Index` 5 with `Length` 10 covers
						// columns 5 through 15. A later covering match overwrites an earlier one.
						if (match.Index <= wantedCharIndex && match.Index + match.Length >= wantedCharIndex)
						{
							actualText = match.Groups[1].Value;
							textToChar = match.Groups[2].Value;
							linkStart = new IxlerioPosition(pointPosition.Row, match.Index);
							textDelta = match.Length;
						}
					})
				);
			
			// Reached only when no inline markup covered the column. Both outputs are still null
			// here.
			if (actualText == null && textToChar == null)
			{
				List<CheckThis<IxlerioParagraph>> theParagraphs = _attachedParagraphs.GetNeedsListSpace(pointPosition.Row, true);
				
				if (theParagraphs != null)
				{
					foreach (CheckThis<IxlerioParagraph> paragraphs in theParagraphs)
					{
						foreach (IxlerioParagraph paragraph in paragraphs)
						{
							foreach (IxlerioParagraphLink link in paragraph.GetParagraphLinks())
							{
								// Only valid links whose span contains the position count. When
								// several links qualify, the last one visited wins.
								if (link.StartLocation <= pointPosition && link.EndLocation >= pointPosition && link.IsValid)
								{
									textToChar = link.Target;
									actualText = null;
									linkStart = link.StartLocation;
									// Only this path sets success. An inline-markup match leaves
									// it false.
									successIndicator = true;
									
									// For targets with either of these prefixes, the length counts
									// only the text after the first colon. A 12-character target
									// with its colon at index 5 gives 6. With no colon, `IndexOf`
									// returns -1, so the whole length is used.
									if (textToChar.StartsWith(Decode("yqw\u0018", "")) || textToChar.StartsWith(Decode("", "\u009FIþêK;Û")))
									{
										//	It's an image
										textDelta = textToChar.Substring(textToChar.IndexOf(':') + 1)
											.Length;
									}
									else
									{
										//	It's a text
										textDelta = textToChar.Length;
									}
								}
							}
						}
					}
				}
			}
			
			sheetText = actualText;
			pointedText = textToChar;
			cursorLocation = linkStart;
			// Stays null when neither search found a link.
			linkEnd = linkStart == null ? null : IxlerioPosition.Offset(linkStart, textDelta);
		}
		
		/// <summary>
		/// Searches the raw, unexpanded page text for an inline link covering the column. When one
		/// is found and either group differs from the wanted values, the edit is made as a single
		/// undo group. When nothing differs, nothing is done.
		/// </summary>
		public void ChangeLinkContent(IxlerioPosition pointUnscrolled, string wantedWholeText, string wantedSelectedText)
		{
			int linkStart = pointUnscrolled.Column;
			
			IxlerioLinkRegex.LinkMatch foundLink = null;
			
			IxlerioLinkParser.ForEachLink(IxlerioKernel.GetPageText(pointUnscrolled.Row), 
					new IxlerioLinkParser.LinkFound(delegate(IxlerioLinkRegex.LinkMatch match)
					{
						if (match.Index <= linkStart && match.Index + match.Length >= linkStart)
						{
							foundLink = match;
						}
					})
				);
			
			bool replaced;
			if (foundLink != null)
			{
				if (foundLink.Groups[1].Value != wantedWholeText || foundLink.Groups[2].Value != wantedSelectedText)
				{
					BeginUndoGroup(Decode("ªewbt\u007FFfXVT\u00079", "\u0094\u0082ãýÏp"), false);
					
					// A null selected text replaces the whole matched link with the wanted whole
					// text.
					if (wantedSelectedText == null)
					{
						ReplaceText(wantedWholeText, new IxlerioPosition(pointUnscrolled.Row, foundLink.Index), new IxlerioPosition(pointUnscrolled.Row, foundLink.Index + foundLink.Length), out replaced, false);
					}
					else
					{
						// Group 2 is replaced before group 1. Each replacement uses spans taken
						// from the original match.
						if (foundLink.Groups[2].Value != wantedSelectedText)
						{
							ReplaceText(wantedSelectedText, new IxlerioPosition(pointUnscrolled.Row, foundLink.Groups[2].Index), new IxlerioPosition(pointUnscrolled.Row, foundLink.Groups[2].Index + foundLink.Groups[2].Length), out replaced, false);
						}
						if (foundLink.Groups[1].Value != wantedWholeText)
						{
							ReplaceText(wantedWholeText, new IxlerioPosition(pointUnscrolled.Row, foundLink.Groups[1].Index), new IxlerioPosition(pointUnscrolled.Row, foundLink.Groups[1].Index + foundLink.Groups[1].Length), out replaced, false);
						}
					}
					
					EndUndoGroup(Decode("", "m\u0092åù?ìYpk´{"));
					return;
				}
			}
			else
			{
				// With no inline link, a null selected text means there is nothing to do.
				if (wantedSelectedText == null)
					return;
				
				List<CheckThis<IxlerioParagraph>> theParagraphs = _attachedParagraphs.GetNeedsListSpace(pointUnscrolled.Row, true);
				
				if (theParagraphs != null)
				{
					foreach (CheckThis<IxlerioParagraph> paragraphs in theParagraphs)
					{
						foreach (IxlerioParagraph paragraph in paragraphs)
						{
							foreach (IxlerioParagraphLink link in paragraph.GetParagraphLinks())
							{
								// Every paragraph link with an address that covers the position is
								// replaced by the selected text, each in its own undo group.
								if (link.StartLocation <= pointUnscrolled && link.EndLocation >= pointUnscrolled && link.Address != null)
								{
									BeginUndoGroup(Decode("§\u0099tgszEkG[W\u0002>c", "ºp~L"), false);
									ReplaceText(wantedSelectedText, link.StartLocation, link.EndLocation, out replaced, false);
									EndUndoGroup(Decode("8\u0014\u0008\u0013çîñ×ËÇÛöÊ÷", "Ê[_äCÃ\u0089"));
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true only when a new link may be placed over the range. The range must stay on
		/// one row and keep one paragraph content kind. Its colored text must hold no link tags,
		/// and no inline link may overlap either end or lie inside it. An empty range on an
		/// existing link is also refused.
		/// </summary>
		public bool SheetNeedsRefreshing(IxlerioPosition oldContent, IxlerioPosition newContent)
		{
			string oldColoredText;
			
			if (oldContent == newContent)
			{
				string oldText;
				string selectText;
				IxlerioPosition afterContent;
				IxlerioPosition afterLink;
				bool success;
				
				// Only `selectText` is used. Non-null means the caret already sits on a link.
				GetCaretPosition(oldContent, out oldText, out selectText, out afterLink, out afterContent, out success);
				
				if (selectText != null)
					return false;
			}
			
			if (oldContent.Row != newContent.Row)
				return false;
			
			// `GetParagraphToUse` throws if either position has no paragraph at or below it.
			if (GetParagraphToUse(oldContent).ContentKind != GetParagraphToUse(newContent).ContentKind)
				return false;
			
			oldColoredText = IxlerioKernel.CreateColoredPureText(oldContent, newContent, false);
			
			if (oldColoredText.Contains(IxlerioLinkParser.LinkStartTag) || oldColoredText.Contains(IxlerioLinkParser.LinkEndTag))
				return false;
			
			bool foundNewContent = true;

			IxlerioLinkParser.ForEachLink(IxlerioKernel.GetPageText(oldContent.Row), 
					new IxlerioLinkParser.LinkFound(delegate(IxlerioLinkRegex.LinkMatch match)
					{
						// The three tests cover a link holding the old column, a link holding the
						// new column, and a link lying wholly between them. For columns 3 to 20, a
						// link at 8 with length 4 trips the third test.
						if (match.Index <= oldContent.Column && match.Index + match.Length >= oldContent.Column
							|| match.Index <= newContent.Column && match.Index + match.Length >= newContent.Column
							|| match.Index >= oldContent.Column && match.Index + match.Length <= newContent.Column)
							foundNewContent = false;
					})
				);

			return foundNewContent;
		}
		
		/// <summary>
		/// Silently skips ranges that `SheetNeedsRefreshing` refuses. Otherwise it replaces the
		/// range with the text and target wrapped in link markup.
		/// </summary>
		public void InsertLink(IxlerioPosition startPosition, IxlerioPosition endPosition, string text, string target)
		{
			if (!SheetNeedsRefreshing(startPosition, endPosition))
				return;
			
			bool replaced;
			ReplaceText(Decode("ì", "") + text + Decode("ü\u0080", "") + target + Decode("\u0099", ""), startPosition, endPosition, out replaced, false);
		}

		/// <summary>
		/// For the kernel and scroll events, standard delegate equality lets a fresh delegate for
		/// the same method and instance remove the one added earlier.
		/// </summary>
		public void Dispose()
		{
			TheRegularSheetWrapper.UnregisterHandler(new EventHandler(Wrapper_SizeChanged));
			TheRegularSheetWrapper.UnregisterHandler(new EventHandler(Wrapper_LayoutChanged));
			
			_layerTimer.RemoveTickAction(new Action(_layerTimer_Tick));
			Ixlerio_IxlerioSheetContent.RemoveContentChangedAction(new Action(ExpandDocumentIfNeeded));
			
			IxlerioKernel.ParagraphAdded -= new EventHandler<ParagraphEventArgs>(Paragraph_Changed);
			IxlerioKernel.ParagraphRemoved -= new EventHandler<ParagraphEventArgs>(Paragraph_Changed);
			IxlerioKernel.ParagraphChanged -= new EventHandler<ParagraphEventArgs>(Paragraph_Changed);
			IxlerioKernel.FormattingChanged -= new EventHandler(FormatManager_FormattingChanged);
			IxlerioKernel.PageIndexChanging -= new EventHandler<PageIndexChangingEventArgs>(CurrentPagedIndexChanging);
			
			TheRegularSheetWrapper.ScrollingVertically -= new EventHandler<ScrollingEventArgs>(scrollingVertically_scrollingVertically);
			
			IxlerioGlobals.Instance.ManuallyCollectGarbage(this, _attachedParagraphs);
		}
	
		/// <summary>
		/// These four members pass straight through to `_theSheetContent`.
		/// </summary>
		public SKRect GetArrowLocation(IxlerioPosition position)
		{
			return _theSheetContent.GetArrowLocation(position);
		}
		
		public SKPoint GetDimensionLocations(IxlerioPosition position, out float resizeDistance, out float lineY1, out float lineY2, out float footerY2, out IxlerioParagraph stripParagraph)
		{
			return _theSheetContent.GetDimensionLocations(position, out resizeDistance, out lineY1, out lineY2, out footerY2, out stripParagraph);
		}
		
		public SKRect GetHandleLocation(IxlerioPosition position)
		{
			return _theSheetContent.GetHandleLocation(position);
		}
		
		public IxlerioPosition TestImageSize(float origWidth, float origHeight, bool onlyUseWidth)
		{
			return _theSheetContent.TestImageSize(origWidth, origHeight, onlyUseWidth);
		}
		
		/// <summary>
		/// Sums the second argument's first four characters into a character key. It then XORs each
		/// character of the first argument with `(key + 7*i) % 255`, where `i` is the character's
		/// index.
		/// </summary>
		private static string? Decode(string theString, string testString)
		{
			char num = (char)(testString[0] + testString[1] + testString[2] + testString[3]);
			char[] chars = theString.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((num + (i * 7)) % 255));
			return new string(chars);
		}

		/// <summary>
		/// The logger's name is produced by `Decode` when the class is first initialized.
		/// </summary>
		private static readonly ILogger PathwayLog = LogManager.GetLogger(Decode("~Y9+\u007F\u000E6\u0003\u001AZ0çóñÄöÀÉÇ", "\u0012\u0082z&GÜ"));

		/// <summary>
		/// The first two tables line up by index, each base colour kind followed by its alpha kind
		/// at the same position, six entries each.
		/// </summary>
		private static readonly IxlerioKnownColorKind[] _IxlerioPredefColors = new IxlerioKnownColorKind[]{IxlerioKnownColorKind.Transparent, IxlerioKnownColorKind.Yellow, IxlerioKnownColorKind.Navy, IxlerioKnownColorKind.DarkBlue, IxlerioKnownColorKind.MediumBlue, IxlerioKnownColorKind.OtherBlue};
		private static readonly IxlerioKnownColorKind[] PredefinedGolorsAlpha = new IxlerioKnownColorKind[]{IxlerioKnownColorKind.TransparentAlpha, IxlerioKnownColorKind.YellowAlpha, IxlerioKnownColorKind.NavyAlpha, IxlerioKnownColorKind.DarkBlueAlpha, IxlerioKnownColorKind.MediumBlueAlpha, IxlerioKnownColorKind.OtherBlueAlpha};
		private static readonly IxlerioKnownColorKind[] PredefinedLTGrey = new IxlerioKnownColorKind[]{IxlerioKnownColorKind.LtGrey, IxlerioKnownColorKind.MixedAqua, IxlerioKnownColorKind.MixedAquaAlpha};
		private static readonly IxlerioKnownColorKind[] PredefinedMDGey = new IxlerioKnownColorKind[]{IxlerioKnownColorKind.MdGrey, IxlerioKnownColorKind.OtherOlive, IxlerioKnownColorKind.OtherOliveAlpha};

		/// <summary>
		/// Pairs a sheet page, fixed at construction, with a copied flag that starts false.
		/// </summary>
		private class BackTracker
		{
			internal IxlerioSheetPage TheTracker
			{
				get;
				private set;
			}
			
			internal bool WasCopied
			{
				get;
				set;
			}
			
			internal BackTracker(IxlerioSheetPage passedTracker)
			{
				TheTracker = passedTracker;
				WasCopied = false;
			}
		}
	}
}
