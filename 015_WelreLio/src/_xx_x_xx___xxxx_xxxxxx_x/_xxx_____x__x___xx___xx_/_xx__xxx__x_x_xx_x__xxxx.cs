/*
 * Implements a paste command that handles two kinds of clipboard content: a custom byte format
 * holding a serialized set of items, and plain text. The enablement check, the two text overrides
 * and the execution each try the custom format first, then a second clipboard source read from
 * shared state, and only then fall back to text. A serialized set is handed to a target through
 * the base class's static state, with an optional link step afterward. Text goes into the active
 * view's editor as rendered items, as link markup built from share links, or through the editor's
 * own paste.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ClipboardThoughtSet = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxx___xxx_xx___x____xx;
using ClipboardThought = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_;
using IAttachmentSource = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IAttachmentSource;
using IdKind = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_;
using BrainLinks = WelreLio.___xx_x_x_x_x__xx____x__.WebLinks;
// using Localizer = WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogMessage = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_;
using LoggerFactory = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_;
using ILogger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger;
using BrainInfo = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Edit.Paste")]
	public class _xx__xxx__x_x_xx_x__xxxx : _xx_xxxx_xxxxxxxx__xxx_
	{
		/// <summary>
		/// True only when a view exists and its item-accepting flag is set; the null check keeps
		/// the property from throwing when no view is present.
		/// </summary>
		private bool ActiveViewAcceptsItems
		{
			get
			{
				return _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x != null
					&& _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.__xx_x_____xx__xxx_xx_;
			}
		}
		/// <summary>
		/// Same pattern as the property above, but for the view's text-accepting flag, which
		/// decides whether the text insertion path is tried during execution.
		/// </summary>
		private bool ActiveViewAcceptsText
		{
			get
			{
				return _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x != null
					&& _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__;
			}
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, the first condition means that a focused
		/// control exists, or that the view, its sub-object and that sub-object's flag are all
		/// present. In that case the result is just the base class flag. Otherwise the result is
		/// true when there is no view, when the view does not accept text, or when the base flag is
		/// set.
		/// </summary>
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			if (__x__xxxxxxxxxxx_x_xx_xx.___xx__x___x_xx___xx__ != null && __x__xxxxxxxxxxx_x_xx_xx.___xx__x___x_xx___xx__.HasFocus
				|| _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x != null
				&& _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.______x___x__xxx__xxx__x != null
				&& _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.______x___x__xxx__xxx__x.__xxx_xx_x__x_xx__._xxxx_xx__x__x__x___xx_)
			{
				return _xx_xxxx_xxxxxxxx__xxx_.__x__xxx_xxx_xxxx_______;
			}

			return _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x == null
				|| !_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__
				|| _xx_xxxx_xxxxxxxx__xxx_.__x__xxx_xxx_xxxx_______;
		}

		/// <summary>
		/// Reports whether the clipboard holds at least one serialized item by checking the format,
		/// then the raw bytes, then deserializing and counting. A missing format or null bytes
		/// yield false before deserialization runs.
		/// </summary>
		protected bool ____xx_xx__xxxxx___xxx()
		{
			if (!Xwt.Clipboard.ContainsData(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__))
			{
				return false;
			}

			var clipboardBytes = (byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__);
			if (clipboardBytes == null)
			{
				return false;
			}

			return ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(clipboardBytes)
					._x_x_xx__x__x__xxx_x____
				.Count() > 0;
		}

		/// <summary>
		/// Each character is XORed with (seed + 7 * index) % 255, where seed is the sum of the
		/// first four characters of key, truncated to a char. Characters of key after the fourth
		/// are ignored. Because XOR is its own inverse, applying the same key twice returns the
		/// input. The mask never exceeds 254, so only the low eight bits of each character can
		/// change. For example, with a seed of 300, index 0 uses mask 45 and index 2 uses (300 +
		/// 14) % 255 = 59.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; ++index)
			{
				chars[index] = (char)(chars[index] ^ ((seed + ((index) * 7)) % 0xFF));
			}

			return new string(chars);
		}

		/// <summary>
		/// Reads a flag from a shared object. Every caller checks it only after the serialized
		/// format has been ruled out, so it acts as the second clipboard source.
		/// </summary>
		protected bool _xx_____xxxxx____x___xx()
		{
			return _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__xxxxxx___x__xxxxxx_x;
		}
		/// <summary>
		/// Returns one of the static text builders below when the base class flag is set,
		/// preferring the serialized format over the second source. If neither applies, the base
		/// text is used.
		/// </summary>
		public override string ___x___xxxx___xxxx__xx(_xxx_x___x_x_x_x_x____ context)
		{
			if (_xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x)
			{
				if (____xx_xx__xxxxx___xxx())
				{
					return __x_x____xxxx_x__xxxx__();
				}
				else if (_xx_____xxxxx____x___xx())
				{
					return __x__x_x__xxx_x_x_xx___();
				}
			}

			return base.___x___xxxx___xxxx__xx(context);
		}

		/// <summary>
		/// The serialized branch picks a text by item count. One item gives a singular text
		/// followed by that item's name, and more than one gives a plural text with the count as
		/// its argument. The second-source branch uses the singular text only for a count of
		/// exactly one and the plural text for every other count.
		/// </summary>
		public override string _xxxx_xx_____x_xx__x___x(_xxx_x___x_x_x_x_x____ context)
		{
			if (_xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x)
			{
				if (____xx_xx__xxxxx___xxx())
				{
					// The bytes are read and deserialized again rather than reused from the check
					// above, so the clipboard is decoded twice per call.
					var clipboardData = ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(
						(byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__));

					var thoughtsCount = clipboardData._x_x_xx__x__x__xxx_x____.Count();

					if (thoughtsCount == 1)
					{
						return Localizer
							.GetText(
								__xx__xxxx__xxxx_x__x_xx(1, Unscramble("", "w\u007F¬>¯gZ±à\u0014")),
								1,
								false
							) + Unscramble("=", "nOué²À_\u009Do¼ Æ\u0012") + clipboardData._x_x_xx__x__x__xxx_x____.First()._xx_____x_xxxxx_x_x_xxxx;
					}
					else if (thoughtsCount > 1)
					{
						return Localizer
							.GetText(
								__xx__xxxx__xxxx_x__x_xx(thoughtsCount, Unscramble("µ\u0092hartE\u0006jRT0e\u00028\u0013\u0013\u000B!\u0014ìÿöðë", "ÎèEùÏ")),
								1,
								new[] { $"{thoughtsCount}" }
							);
					}
					else
					{
						// With zero items the branch only logs, and control falls through to the
						// base implementation's text at the end of the method.
						Log._x___x_x_xxx_xxx_xxx_x(
							LogMessage._xx_x___xx_____xxxxx_(
								Unscramble("ê\u00AD£¦½\u0089\u009C¬\u009A\u0094un|{SLmCS '7y\u0003\u0008\0\u0001\u001Dêäâ¸¯\u0086ÙÜÔ·®¸£\u00ADË", ""),
								Array.Empty<object>()),
							84
						);
					}
				}
				else if (_xx_____xxxxx____x___xx())
				{
					if (_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx__xxxxx_x_x_xx___x_xx().__xx_xxxxxx___xxx_xx__x_.Count == 1)
					{
						return Localizer
							.GetText(
								Unscramble("\u0083°²\u0096Ä¡\u0099sskThWKRPR## ", "^¿®\u0002%"),
								1,
								false
							);
					}
					else
					{
						return Localizer
							.GetText(
								Unscramble("³cca5rHCC[\u00089?.\u0008\u0018\u0003\u0013<ðÿóúÈÊËÛÈ°", ""),
								1,
								false
							);
					}
				}
			}

			return base._xxxx_xx_____x_xx__x___x(context);
		}

		/// <summary>
		/// Inserts clipboard content into the active view's editor and returns true once something
		/// was inserted. For a serialized set, it joins the items in the order given by the set's
		/// id list, each followed by a separator. For text, share links become link markup, and
		/// other text goes to the editor's own paste, whose false result makes this method return
		/// false.
		/// </summary>
		private bool PasteIntoNotes()
		{
			var activeView = _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x;
			if (____xx_xx__xxxxx___xxx())
			{
				var clipboardData = ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(
					(byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__));

				//paste the thought(s) in place
				if (activeView
					.__x___xx____xxxxxxxxxxxx
					._x_xxxxxxxx_xxx_xx_
					.____x_x___x_x__
					.__xxxx_x___xx_______x__x)
				{
					var sb = new StringBuilder();

					// Each id is looked up by a linear scan of the item list, so n ids over n
					// items cost O(n²). Ids with no matching item are skipped, and a repeated id
					// inserts its item again.
					foreach (var thoughtId in clipboardData._x_x_xxx_xx___x_x_xx__x)
					{
						var thought =
							clipboardData._x_x_xx__x__x__xxx_x____
								.FirstOrDefault(candidate => candidate.Id == thoughtId);
						if (thought != null)
						{
							sb.Append(
								activeView.__x___xx____xxxxxxxxxxxx.__x__x_xx__xxxxxx__x____(thought)
									+ Unscramble("s", "bÇ\u008EÀù£")
							);
						}
					}

					// The out result of the insertion is discarded, so the method returns true
					// whatever the insertion reports.
					activeView
						.__x___xx____xxxxxxxxxxxx
						._x_xxxxxxxx_xxx_xx_
						.____x___xxx_xxxxx_x_x__x(sb.ToString(), out _);

					return true;
				}

				// Used when the editor flag above is not set; it appends each item's name directly
				// instead of converting the item through the view's sub-object.
				var sb2 = new StringBuilder();
				foreach (var thoughtId in clipboardData._x_x_xxx_xx___x_x_xx__x)
				{
					var thought =
						clipboardData._x_x_xx__x__x__xxx_x____
							.FirstOrDefault(candidate => candidate.Id == thoughtId);
					if (thought != null)
					{
						sb2.Append(
							thought._xx_____x_xxxxx_x_x_xxxx
							+ Unscramble("\u008A", "")
						);
					}
				}

				activeView
					.__x___xx____xxxxxxxxxxxx
					._x_xxxxxxxx_xxx_xx_
					.____x___xxx_xxxxx_x_x__x(sb2.ToString(), out _);

				return true;
			}
			else
			{
				// If reading the text throws, the exception is logged and the text stays null.
				// Null text skips link handling and reaches the editor paste below.
				string clipboardText = null;

				try
				{
					clipboardText = Xwt.Clipboard.GetText();
				}
				catch(Exception exc)
				{
					Log._xxxxxx_xxx____________x(
						LogMessage._xx_x___xx_____xxxxx_(
							Unscramble("ÿ¡®¢°¸Ã\u009E\u009EØrbzguF\\T\u0018\\*$$9\r\u0008\u0002\u0013^ñéëî\u008F\u0088êÎÞ¡»¦°\u008F\u0089ÔÕ", "0§¿\"¾ò²ÖTk")
								+ $"{exc}",
							Array.Empty<object>()),
						136
					);
				}

				// Null, empty or whitespace-only text skips link parsing and goes straight to the
				// editor's own paste.
				if (!string.IsNullOrWhiteSpace(clipboardText))
				{

					// Only text starting with the share prefix is parsed as a link. The parser
					// fills both ids by reference from their empty starting values and returns the
					// kind of id it found.
					if (clipboardText.StartsWith(BrainLinks.SharePrefix))
					{
						var brainId = Guid.Empty;
						var thoughtId = Guid.Empty;

						var idKind = BrainLinks
							._x_x_x__xx____xx_x__xxxx(clipboardText, ref brainId, ref thoughtId);

						// Each case that finds the item inserts markup and returns. A failed
						// lookup breaks out of the switch, and the generic link markup below is
						// used instead.
						switch (idKind)
						{
							case IdKind._xx___xx_x_x____x__xx:
								// When the link's id matches the currently open set's id, the item
								// is looked up there directly. Otherwise the candidate sessions
								// below are searched.
								if ( _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx != null
									&& _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.____xxxx_x_xx_x__x____ == brainId)
								{
									var thoughtResult = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._x__x_xx___x_xx__xx_x__(thoughtId);
									if (thoughtResult._x_x__xx_____x__x__x_x__())
									{
										var thoughtName = thoughtResult.Thought._xx_____x_xxxxx_x_x_xxxx;

										activeView
											.__x___xx____xxxxxxxxxxxx
											._x_xxxxxxxx_xxx_xx_
											.____x___xxx_xxxxx_x_x__x(
												Unscramble("i", "÷\u009Awæóøuë8\u001Cå>") +
													Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
														._____x__xx____x_x___xxxx
														._xx__xx_xx__x_____x_x_x_
														(thoughtName, true) 
												+ Unscramble("\u0019c", "â\"") 
												+ clipboardText 
												+ Unscramble("¶¬", "s é\"\r1å"),
												out _
											);

										return true;
									}
								}
								else
								{
									// The candidate list starts with one fixed id and then adds
									// the ids of entries whose flag is set, excluding the fixed id
									// so it is not tried twice. The first candidate that yields a
									// session matching the link's id, and whose lookup succeeds,
									// wins.
									var brainIds = new List<Guid>
									{
										_x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__
									};
									brainIds.AddRange(
										_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx
											._x_x_x_xx___xx__x_xxxx__
											.Where(brain => brain._x_x__xxxxx_x__x__x___xx != _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__
												&& brain.__xx_xx__x_x_xxx_xxxxx__)
											.Select(brain => brain._x_x__xxxxx_x__x__x___xx)
									);

									foreach (var candidateBrainId in brainIds)
									{
										// SingleOrDefault throws if more than one session matches
										// the link's id. No match gives null, and the loop moves
										// on to the next candidate.
										var brainSession = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx
											._______xx__xxxx_x_(candidateBrainId, true, true, false)
											.SingleOrDefault(session => session._x__xxxxxx__xxxx_x__ == brainId);
										if (brainSession != null)
										{
											var sessionThoughtResult = brainSession._x_xxxxxxx_xx_x___xxx_x._x___x_xxxxxx_x_xxx__x_x(brainId, thoughtId);
											if (sessionThoughtResult._x_x__xx_____x__x__x_x__())
											{
												var sessionThoughtName = sessionThoughtResult.Thought._xx_____x_xxxxx_x_x_xxxx;

												activeView
													.__x___xx____xxxxxxxxxxxx
													._x_xxxxxxxx_xxx_xx_
													.____x___xxx_xxxxx_x_x__x(
														Unscramble("\u0084", "7;\u0087åÇ\u0098(ÉÀ²Ó") 
														+ Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
															._____x__xx____x_x___xxxx
															._xx__xx_xx__x_____x_x_x_(sessionThoughtName, true)
														+ Unscramble("°Ü", "&l\u009D½2°5å\rç\u0091C")
														+ clipboardText
														+ Unscramble("P\u008A", "\u008D<GhÈ"),
														out _);
												return true;
											}
										}
									}
								}

								break;

							case IdKind._xxx_x_x_xx______:

								// For this kind of link the item is looked up only in the current
								// set, without searching other candidates.
								var localThoughtResult = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._x__x_xx___x_xx__xx_x__(thoughtId);
								if (localThoughtResult._x_x__xx_____x__x__x_x__())
								{
									var localThoughtName = localThoughtResult.Thought._xx_____x_xxxxx_x_x_xxxx;

									activeView
										.__x___xx____xxxxxxxxxxxx
										._x_xxxxxxxx_xxx_xx_
										.____x___xxx_xxxxx_x_x__x(
											Unscramble("W",  "2½2\u009FZðb®5\n") 
											+ Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
												._____x__xx____x_x___xxxx
												._xx__xx_xx__x_____x_x_x_
												(localThoughtName, true)
											+ Unscramble("ë\u0095",  "ek\u0002ãð\u0007") 
											+ clipboardText  
											+ Unscramble("\u0095É",  "5\tp½<V\u0013H|\u0016½l"), 
											out bool _
										);
									return true;
								}

								break;
						}

						// This is the fallback when no item was found. The label is the text after
						// the last '/', so a link ending in "/abc" is labeled "abc", and one
						// ending in "/" gets an empty label. Split returns at least one element,
						// so lastPart exists even for text with no slash.
						var linkParts = clipboardText.Split('/');
						if (linkParts.Length > 0)
						{
							var lastPart = linkParts[linkParts.Length - 1];
							var linkMarkup = Unscramble("\u0013", "×Þ©ç»")
								+ Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
									._____x__xx____x_x___xxxx
									._xx__xx_xx__x_____x_x_x_
									(lastPart, true)
								+ Unscramble("±Û", "CÀáRèç\u009B\u0098^Ò")
								+ clipboardText
								+ Unscramble("\u00115", "õïóÙi[®\u0080");

							activeView
								.__x___xx____xxxxxxxxxxxx
								._x_xxxxxxxx_xxx_xx_
								.____x___xxx_xxxxx_x_x__x(
									linkMarkup,
									out _
								);

							return true;
						}
					}
					else
					{
						// Plain text that is not a share link goes to the editor's own paste. A
						// false result falls through to the final return false.
						if (activeView
							.__x___xx____xxxxxxxxxxxx
							.__xxx_xx_x__x__xx_x__x())
						{
							return true;
						}
					}
				}
				else
				{
					if (activeView
						.__x___xx____xxxxxxxxxxxx
						.__xxx_xx_x__x__xx_x__x())
					{
						return true;
					}
				}

			}
			return false;
		}
		
		/// <summary>
		/// Runs the paste. When the view accepts items, the serialized set is pasted into a target
		/// taken from the base class, or else each item of the second source is passed to a shared
		/// handler. When neither source applies, or the view does not accept items, a view that
		/// accepts text tries the editor insertion. If that is not possible or fails, a shared
		/// fallback method runs.
		/// </summary>
		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			if (ActiveViewAcceptsItems)
			{
				if (____xx_xx__xxxxx___xxx())
				{
					_x_x_____xxxxx__xx_x__x(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___);
					return;
				}
				else if (_xx_____xxxxx____x___xx())
				{
					foreach (var item in _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx__xxxxx_x_x_xx___x_xx().__xx_xxxxxx___xxx_xx__x_)
					{
						_x__x_x_xx____x____xx_xx.__x_______x__x____x_x_x._x________x_xxx_xx__x(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___, item);
					}
					// This finishing call runs once after the loop, even when the item list is
					// empty.
					_x__x_x_xx____x____xx_xx.__x_______x__x____x_x_x.__xxx________xx_xxx____x();
					return;
				}
			}

			if (ActiveViewAcceptsText && PasteIntoNotes())
			{
				return;
			}

			_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xxx_x_xxxxx__xx_x_xx();
		}

		public override bool _x___xxxx__xxx_x____
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Static logger shared by every method in the class. Its name comes from Unscramble, so
		/// type initialization runs that call.
		/// </summary>
		private static readonly ILogger Log = LoggerFactory.GetLogger(Unscramble("", "Ä`\nÐl"));

		/// <summary>
		/// Builds the text for the serialized format. Null bytes or a null deserialization result
		/// log and return an empty string. One item gives a singular text plus its name, several
		/// give a plural text with the count, and zero items log and return an empty string.
		/// </summary>
		public static string __x_x____xxxx_x__xxxx__()
		{
			var clipboardBytes = (byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__);

			if (clipboardBytes == null)
			{
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(Unscramble("", "~¤ÆñÌé­ö"), Array.Empty<object>()),
					223
				);
				return "";
			}

			var clipboardData = ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(clipboardBytes);
			if (clipboardData == null)
			{
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(
						Unscramble("Ùüô×ÎØÃý©¥£¸\u008E\u0089\u009D\u0092¿pbwvD\u0008LYS0*;7\u0013G^U\u0008ëåäÿ÷ÒÞ\u009A", ""),
						Array.Empty<object>()),
					228
				);
				return "";
			}

			var thoughtsCount = clipboardData._x_x_xx__x__x__xxx_x____.Count();
			if (thoughtsCount == 1)
			{
				return Localizer
					.GetText(
					Unscramble("", "í#Mê¯\u008Cc±±Ê"), 
					0,
					false
				) + Unscramble("ñ", "æ\u0081zã¯") + clipboardData._x_x_xx__x__x__xxx_x____.First()._xx_____x_xxxxx_x_x_xxxx;
			}
			else if (thoughtsCount > 1)
			{
				return Localizer
					.GetText(
					Unscramble("¬\u0099\u0090hm}~\u000FmK_Ij\u001B3*\u0014\u0002:\u001D\u0013öíùìÀöÁÁÉ£¥", "û»Oè\u001D=ÖP\u001DË#µ9J"), 
					new[] { $"{thoughtsCount}" }
				);
			}
			else {
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(
						Unscramble("Pc}lGOZvP*:37>\u0014\t6\u000Eìíüò¾ÆÃÝÎ\u00A0¡¡¥ýÔË\u0086\u0091n}h~iW\u0005", "ã\u00B1Ü\u00B7"),
						Array.Empty<object>()),
					237
				);
				return "";
			}
		}

		/// <summary>
		/// Builds the text for the second source from its item count. Exactly one selects the
		/// singular text, and every other count, zero included, selects the plural text with the
		/// count as its argument.
		/// </summary>
		public static string __x__x_x__xxx_x_x_xx___()
		{
			var itemCount = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx__xxxxx_x_x_xx___x_xx().__xx_xxxxxx___xxx_xx__x_.Count;

			if (itemCount == 1)
			{
				return Localizer
					.GetText(Unscramble("z[+9}\n\0\u001B\u001B\u0013<ðÿóúÈÊËÛÈ", "4£\u001DBNËË"), 0, false);
			}
			else {
				return Localizer
					.GetText(
						Unscramble("ÁöôÔ\u0086ÿ×Î°®\u009F¬\u008C\u0093\u0087\u0085\u0090aJfmADFXY->\"", ""), 
						new[] { $"{itemCount}" }
				);
			}
		}

		/// <summary>
		/// Returns the first item of the clipboard set and sets sourceText from the set. If the
		/// bytes, the deserialized set or its items are missing or empty, it returns null.
		/// sourceText is set to null first, so every early return leaves it assigned.
		/// </summary>
		public static ClipboardThought _xxxxx__x__xx__xxxx____x(out string sourceText)
		{
			sourceText = null;

			var clipboardBytes = (byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__);

			if (clipboardBytes == null)
			{
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(Unscramble("", "Å¦\u0093ºO¯§ð \u0094k´ò"), Array.Empty<object>()),
					256
				);
				return null;
			}

			var clipboardData = ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(clipboardBytes);
			if (clipboardData == null)
			{
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(Unscramble("", ""), Array.Empty<object>()),
					261
				);
				return null;
			}

			// Reached when the set deserialized but holds no items; this is logged separately from
			// a failed deserialization.
			if (clipboardData._x_x_xx__x__x__xxx_x____.Count() < 1)
			{
				Log._x___x_x_xxx_xxx_xxx_x(
					LogMessage._xx_x___xx_____xxxxx_(
						Unscramble("lW)833\u0016*\u001C\u001E\u000EçãòèÅêÚØÙ¨®òº\u008F\u0089\u009A\u0094\u0095jx2)\0SFZI$\"%+q", "¨Íª "),
						Array.Empty<object>()),
					269
				);
				return null;
			}

			sourceText = clipboardData._x_xx_xx_xx_x_xx_____x;
			return clipboardData._x_x_xx__x__x__xxx_x____.First();
		}

		/// <summary>
		/// Convenience overload that reads the clipboard bytes, returns silently when there are
		/// none, and otherwise delegates with overwrite left false.
		/// </summary>
		public static void _x_x_____xxxxx__xx_x__x(IAttachmentSource target)
		{
			var clipboardBytes = (byte[])____x___x_xx___xxx_xx_xx._xx_xx__x_x__x__x___x_x_(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__);
			if (clipboardBytes == null) return;
			_x_x_____xxxxx__xx_x__x(target, clipboardBytes);
		}
		/// <summary>
		/// Pastes a serialized set into target through the current set. When a shared flag is
		/// false, it shows a message and stops without deserializing. After a failed paste, or a
		/// failed link step for a pasted item with its flag set, it shows the first error in a
		/// message and returns.
		/// </summary>
		public static void _x_x_____xxxxx__xx_x__x(IAttachmentSource target, byte[] clipboardBytes, bool overwrite = false)
		{
			if (!_x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx)
			{
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
					Localizer.GetText(Unscramble("", "Ò\u000B÷ú,Nöêè\u0093E"), 0, false),
					Localizer.GetText(Unscramble("9ôèñÞÆÀÄÞÑ«â\u0090µ\u0091\u0091®\u0098\u0099Um`nD|GYH##&*)\t>\u0007\u0013", "£$?x!C\\G"), 0, false));
				return;
			}

			var clipboardData = ClipboardThoughtSet._x_xxxxx__x_x_x_x_xx_x(clipboardBytes);
			if (clipboardData == null) return;
			// The set's origin id passes if it equals a known constant, or if some entry has that
			// id and its flag set. Otherwise the paste is skipped without any message.
			if (clipboardData._x_x___x____x_x_xxxx____.__xxxx___xx_x_xx__x_x__x
				!= BrainInfo._x_x_x____xx_xxx__xx_xx_
				&& !_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.Any(brain
					=> brain._x_x__xxxxx_x__x__x___xx == clipboardData._x_x___x____x_x_xxxx____.__xxxx___xx_x_xx__x_x__x
						&& brain.__xx_xx__x_x_xxx_xxxxx__)
				)
			{
				return;
			}

			var pasteResult = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx
				._xx_x__xx_xxxx__xxx_xxx_(target.Id, clipboardData, false, overwrite);
			// Errors[0] is read whenever the result reports failure, so a failed result must carry
			// at least one error.
			if (pasteResult.__xxx_x_xx_xx__x_xx_xxx_())
			{
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
					Localizer.GetText(Unscramble("mB]F]$/\u007F\u001D;\u000F\u0019Z+ãúäòÊÍÃÆÝ©¼", "ó¨/T\u009BÂÐ,"), 0, false), 
					pasteResult.Errors[0]
				);
				return;
			}

			if (pasteResult.Item.___xxx__xx_x__x_x__x_xx)
			{
				// A helper built from the pasted item receives a value from the base class. Only
				// if the helper then exposes a non-null target is the link call made, using the
				// set's own id.
				var linkTarget = new ____x_x____x_xx_____xxx_(
					pasteResult.Item
				);
				linkTarget._x_xxxxxx_xxxx_x_x_x_x(
					_xx_xxxx_xxxxxxxx__xxx_.__xxx_xxxxx_xx_x__x___xx
				);

				if (linkTarget._____x__xx_xxx___xx___x != null)
				{
					var linkResult
						= _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx
							.__x__xx_x___xxx____x__x_(
								clipboardData.______xx_x_xx_xx__x_x,
								linkTarget._____x__xx_xxx___xx___x, false
							);
					if (linkResult.__xxx_x_xx_xx__x_xx_xxx_())
					{
						_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
							Localizer.GetText(Unscramble("#\u0010\u000Fðëöý±ãÉÝÏì\u0099±¤ª\u0080¸\u009B\u0095wnxc", "·\u00aa³¹ÖÁ\u00b3"), 0, false), 
							linkResult.Errors[0]
						);
						return;
					}
				}
			}
		}
	}
}
