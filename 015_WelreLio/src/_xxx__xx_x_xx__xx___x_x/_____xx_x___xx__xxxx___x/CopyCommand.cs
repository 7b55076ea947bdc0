/*
 * Decides whether the copy command is enabled, what its two texts say and what it copies, each
 * time by walking ordered checks over static state on _______xxxx____x_xxx____,
 * _xxx__x_xx__x_x_x__xx_x_ and ___x_xx__xx_xxxx__xxxx. The enablement check and both text methods
 * return from the first branch that matches and otherwise fall back to true or to the base
 * implementation. Execution first lets the current object handle the copy or copies a text
 * straight to the clipboard. Only when neither applies and the selection conditions hold does it
 * build markup for the selected ids, put it on the clipboard and post a notice; otherwise it
 * forwards to __x__x_x__xxx__x_x__xx. Literal strings pass through Decode at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Edit.Copy")]
	public class CopyCommand : _______xxxx____x_xxx____
	{
		#region Overrides

		/// <summary>
		/// Returns the result of the first matching branch; when the outer flag is false, no branch
		/// matches or an exception is logged, control falls through to the final return true.
		/// </summary>
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
			try
			{
				// The branches are tested in order, so an earlier match hides the later ones: for
				// example, when the first pair of flags holds, the focused frame is never
				// consulted.
				if (_______xxxx____x_xxx____._xx__xx_x_x__xxx_x__xx_)
				{
					if (_xxx__x_xx__x_x_x__xx_x_._xxxxx__x_x__xx_xx_xx_x
					    && !_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_)
					{
						Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x thought;
						// If __xxxx_x_x_xxx_xx__x_x_x succeeds for the object's
						// ___x_xx______xx_x__xx_xx, the command is enabled whatever the flag read
						// below says; thought is not read afterwards in this method.
						if (_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.__xxxx_x_x_xxx_xx__x_x_x(
							_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.___x_xx______xx_x__xx_xx
							, out thought))
						{
							return true;
						}
						return _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___
							._x__x___x___xx_xx_xx_
							._xx_x_x__x_x_x__xxx___x_
							.___x__x___x____x__x_xxxx;
					}

					else if (_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xx_xx_xx__x_x_xx_xxxxxx != null
					         && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xx_xx_xx__x_x_xx_xxxxxx
						         ._xxx___x__xxxxxx___xx
						         ._x_x___x______x_x__x)
					{
						// Taken only when the object's _x_x___x______x_x__x flag is set; the
						// result then mirrors the ___x__x___x____x__x_xxxx flag reached through
						// ___xxx_xx_xx_x___x_xxxx_.
						return _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xx_xx_xx__x_x_xx_xxxxxx
						       ._xxx___x__xxxxxx___xx
						       .___xxx_xx_xx_x___x_xxxx_
						       ._xx_x_x__x_x_x__xxx___x_
						       .___x__x___x____x__x_xxxx;
					}

					else if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null
					         && ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x.HasFocus)
					{
						___x_xx__xx_xxxx__xxxx frame = ___x_xx__xx_xxxx__xxxx
							._x_x_x_x_xxxxxxxxx_xxx_x;
						// && binds tighter than ||, so this is true when the first pair of frame
						// flags are both set or the second pair are both set.
						return frame.___x_xxx__xx_xx______xxx && frame._______x____xxx_xx_x___ || frame._x_x_x_x___x_x_____x__xx && frame._xx__xx__xx_xx_xx__;
					}

					else if (_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_.___xxx_xxx__x__xx__x != null
					         && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_.___xxx_xxx__x__xx__x
						         ._xx_xxxx__x_x_x_xx_xxx_x)
					{
						// A non-null ___xxx_xxx__x__xx__x with _xx_xxxx__x_x_x_xx_xxx_x set
						// enables the command outright.
						return true;
					}
					else if (_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_
					         && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_
						         ._x__xx__x_xxxx__x_xx_x_x
						         ._xx_x_x_x_x___x____xx
						         ._x___x_x_xx__x__x__xxx
						         ._____xx___xxx__x_x_xx
						         .Length < 1)
					{
						// Only here is false returned as a literal: the flag
						// _x_xxxx___x___x_x___x_ is set and the text at the end of the chain is
						// empty.
						return false;
					}
				}
			}
			catch (Exception exception)
			{
				// Exceptions thrown while reading any property in the chain are logged with the
				// exception text appended, and the method then still returns true below.
				Log.__x_xxxx__xxx___x__x____(
					WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
						Decode("0çéáçõÍÍ\u0091ÝÇ¥¨¤¯\u008B\u0086\u009E×\u0097h-WtRPsXS(-=>O+\u000E\u00188üîñìÔÂ\u0094\u0095",
							"\u000F~\u0092Y+\\&\u000B") + string.Format("{0}", (object) exception)));
			}
			return true;
		}

		/// <summary>
		/// Picks the command text from the same state: a count-based text for the selection, a
		/// fixed text when the __xxxx_x_x_xxx_xx__x_x_x lookup succeeds with the
		/// ___x__x___x____x__x_xxxx flag clear, one of two texts depending on whether
		/// ____x_____x_____ is empty, or the base text.
		/// </summary>
		public override string __xxxxxx_xx____xx__xxx_(____x____xx____x_x_xxx_x context)
		{
			if (_______xxxx____x_xxx____._xx__xx_x_x__xxx_x__xx_)
			{
				if (_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
				    && !_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_
				    && ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x == null
				    && _xxx__x_xx__x_x_x__xx_x_.__x__x____x__x_x____xxx)
				{
					// Only applies when the context's ___x_x______x_xx_______x is numerically 0 or
					// equals _xx_x___x__xx__x_xxx__x_; the int cast lets its value be compared
					// with 0.
					if ((int) context.___x_x______x_xx_______x == 0
					    || context.___x_x______x_xx_______x == ______xx__xxx___xx____x_._xx_x___x__xx__x_xxx__x_)
					{
						// lc picks one of three texts: 0 names the ___x___x_xxxx___x_xx__xx item,
						// 1 names the single selected item looked up by id, and 2 or more passes
						// the count as a format argument, e.g. lc = 3 supplies "3".
						int lc = _______xxxx____x_xxx____.______xx_x_________xx___
							._x_xxx_xxx___xx_x_x_xx__.Count;
						if (lc == 0)
						{
							return
								WelreLio
									._xxx_x__xx_x_x_xx_xxxxx_
										._x_xx_xxxx_x_x_xx___x_x
										.______x____xx_x_x__xx_xx(
											_x___xx_x_x____xxx_x(0,
												Decode("fC^W &+x\u0018\0\u0002\u0006WÃèþìÈËÅÄß×²",
													"\\\u009E÷2<\u009B")), 0
										, false) + Decode("\u0082\u008B", "í\u0002aQ2¡") +
							       _______xxxx____x_xxx____.______xx_x_________xx___
								       .___x___x_xxxx___x_xx__xx
								       .Name + Decode("¡", "");
						}
						else if (lc == 1)
						{
							// Enumerable.Single relies on the lc == 1 test just made; it throws on
							// an empty or multi-element sequence, so that test must stay in front
							// of it.
							string s705 =
								_______xxxx____x_xxx____._xx__x___xxxx_xx___x
									._____xxx__xx_____xxx____(
										System.Linq.Enumerable.Single<Guid>
										(
											_______xxxx____x_xxx____.______xx_x_________xx___
												._x_xxx_xxx___xx_x_x_xx__))
									.Thought.Name;

							return
								WelreLio
									._xxx_x__xx_x_x_xx_xxxxx_
										._x_xx_xxxx_x_x_xx___x_x
										.______x____xx_x_x__xx_xx(
											_x___xx_x_x____xxx_x(1,
												Decode("", "@¹Ô\u00AD")), 0
										,
										false) + Decode("qz", "") + s705 +
							       Decode("\u00AD", "Ãë³,\u008A½Æy®\u0013");
						}
						else
						{
							// The count string goes to ______x____xx_x_x__xx_xx as a format
							// argument together with the text chosen by _x___xx_x_x____xxx_x for
							// lc.
							return
								WelreLio
									._xxx_x__xx_x_x_xx_xxxxx_
										._x_xx_xxxx_x_x_xx___x_x
										.______x____xx_x_x__xx_xx(
											_x___xx_x_x____xxx_x(lc,
												Decode("Æãþ÷ÀÆË\u0098ø\u00A0¢¦÷£\u0088\u009E\u008C¨ldg~HS", "eÍ\\õ1LÓÐ8ì"))
											, new string[] {lc.ToString() ??
											                ""});
						}
					}
				}

				Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x thought;
				// Reached when the selection branch did not return; uses the same
				// __xxxx_x_x_xxx_xx__x_x_x lookup as the enablement check, but changes the text
				// only while the ___x__x___x____x__x_xxxx flag of __x__x__xx_xxxx_xxx__xxx is
				// clear.
				if (!_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_
				    && _xxx__x_xx__x_x_x__xx_x_._xxxxx__x_x__xx_xx_xx_x
				    && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.__xxxx_x_x_xxx_xx__x_x_x(
					    _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.___x_xx______xx_x__xx_xx
					    , out thought)
				    && !_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
					    ._xx_x_x__x_x_x__xxx___x_
					    .___x__x___x____x__x_xxxx)
				{
					return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						Decode("", "ÚíD,Ö\t\u0082b\u0086øÂ÷·\u001A")
						, 0, false);
				}

				// The text depends only on whether ____x_____x_____ is null or empty; both calls
				// pass 0, while the matching branch of the second text method passes 1.
				if (_xxx__x_xx__x_x_x__xx_x_._xxxxx__x_x__xx_xx_xx_x
				    && !_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_)
				{
					if (!string.IsNullOrEmpty(
						_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.____x_____x_____))
					{
						return
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_
									._x_xx_xxxx_x_x_xx___x_x
									.______x____xx_x_x__xx_xx(
										Decode("", ""), 0
										, false);
					}

					return
						WelreLio
							._xxx_x__xx_x_x_xx_xxxxx_
								._x_xx_xxxx_x_x_xx___x_x
								.______x____xx_x_x__xx_xx(
									Decode("\u00AD\u009A\u0091ij|}\u000EbJ\\Hm\t>(& \u001F\u001B\u0016Ìæäò",
										"\u001FùL\u0089\u0005ìõ2 \u007F$T»)fE·ç"), 0
									, false);
				}
			}
			// Falls back to the base text when the outer flag is false or no branch above
			// returned.
			return base.__xxxxxx_xx____xx__xxx_(context);
		}

		/// <summary>
		/// XORs each character with (sum of the first four key characters + 7 * i) % 255, where %
		/// binds tighter than ^; e.g. a key sum of 300 XORs character 0 with 45 and character 1
		/// with 307 % 255 = 52. Applying it twice with the same key restores the input.
		/// </summary>
		static string Decode(string text, string key)
		{
			char cs = (char) (key[0] + key[1]
			                         + key[2] +
			                         key[3]);
			char[] cs2 = text.ToCharArray();
			for (int i = 0; i < cs2.Length; i++)
			{
				cs2[i] = (char) (cs2[i] ^ (cs + i * 7) % 255);
			}

			return new string(cs2);
		}

		/// <summary>
		/// Mirrors the text method above with 1 instead of 0 as argument, but its selection branch
		/// counts ids from __x_xx__xx__xxxx_x_x__xx and does not split on the count.
		/// </summary>
		public override string _x_x_xx_x_xx_xxx_x_xx_x(____x____xx____x_x_xxx_x context)
		{
			if (_______xxxx____x_xxx____._xx__xx_x_x__xxx_x__xx_)
			{
				if (_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
				    && !_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_
				    && ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x == null
				    && _xxx__x_xx__x_x_x__xx_x_.__x__x____x__x_x____xxx)
				{
					if ((int) context.___x_x______x_xx_______x == 0
					    || context.___x_x______x_xx_______x == ______xx__xxx___xx____x_._xx_x___x__xx__x_xxx__x_)
					{
						return
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_
									._x_xx_xxxx_x_x_xx___x_x
									.______x____xx_x_x__xx_xx(_x___xx_x_x____xxx_x(
										System.Linq.Enumerable.Count<Guid>
										(
											__x_xx__xx__xxxx_x_x__xx
												._x__xxxx_xxxx__xx_x__x
												._xx_x_x_x_x__x_xxx___x__
												._x_xxx_xxx___xx_x_x_xx__),
										Decode("ûÐ«\u00A0µµ\u0086Çµ\u0093\u0097r#WtRPd_Q0+;.",
											"ü^¡»ùü\u0085K2ï\u008Cx")), 1
									, false);
					}
				}

				Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x thought;
				// Same lookup and flag test as in the first text method, so both texts switch
				// together in this state.
				if (!_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_
				    && _xxx__x_xx__x_x_x__xx_x_._xxxxx__x_x__xx_xx_xx_x
				    && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.__xxxx_x_x_xxx_xx__x_x_x(
					    _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.___x_xx______xx_x__xx_xx
					    , out thought)
				    && !_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
					    ._xx_x_x__x_x_x__xxx___x_
					    .___x__x___x____x__x_xxxx)
				{
					return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						Decode("íÚÑ®«¿¼ñ£\u0089\u009D\u008F-I~hfjDZP\u0003-4%;\u0016\u001F", "")
						, 1, false);
				}

				if (_xxx__x_xx__x_x_x__xx_x_._xxxxx__x_x__xx_xx_xx_x
				    && !_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._x_xxxx___x___x_x___x_)
				{
					if (!string.IsNullOrEmpty(
						_______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._xxxxx__x____x_x_xx_x___.____x_____x_____))
					{
						return
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_
									._x_xx_xxxx_x_x_xx___x_x
									.______x____xx_x_x__xx_xx(
										Decode("", ">ØÍè\u0092§Âä"), 1
										, false);
					}

					return
						WelreLio
							._xxx_x__xx_x_x_xx_xxxxx_
								._x_xx_xxxx_x_x_xx___x_x
								.______x____xx_x_x__xx_xx(
									Decode("bGB[\\*/|\u001C\u0004\u000E\u001A[?ìúèÞíÉÀúÔ¶¬",
										"ñ\u0087ÙÍQVF8\u000Bõ"), 1, false);
				}
			}

			return base._x_x_xx_x_xx_xxx_x_xx_x(context);
		}

		/// <summary>
		/// Sets the client's ___x_xx_xxx_xx_x__xxxx_x from the shared _xx__x___xxxx_xx___x;
		/// execution calls it just before asking the client for markup.
		/// </summary>
		public static void PrepareClient(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x____x_x__x____x___x_
			client)
		{
			client.___x_xx_xxx_xx_x__xxxx_x =
				____xxxxx_xxx__xx___x_x_.
				_x_xx_x_xx_xxxx_x_x__x(
					_______xxxx____x_xxx____._xx__x___xxxx_xx___x);
		}

		#endregion

		#region Command

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			// cs is read once so every check below sees the same object.
			_x___xx__xxxx_xxxx_x___x cs = _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_;
			if (cs != null)
			{
				// When _____xx____xx____xx_x_x_ is set, the object's own handler is tried first; a
				// true result ends the command, a false one falls through to the selection copy
				// and the forward at the end.
				if (cs._____xx____xx____xx_x_x_)
				{
					if (cs._xxxxx__x____x_x_xx_x___._____x__x_xxx___xx__xx__())
					{
						return;
					}
				}
				else if (cs._x_xxxx___x___x_x___x_)
				{
					// Copies the text at the end of the chain as plain text and returns, skipping
					// the selection copy.
					Clipboard.SetData(
						TransferDataType
							.Text
						,
						cs._x__xx__x_xxxx__x_xx_x_x
							._xx_x_x_x_x___x____xx
							._x___x_x_xx__x__x__xxx
							._____xx___xxx__x_x_xx, true);
					return;
				}
			}

			// The selection copy needs all four flags plus the same context condition as the text
			// methods; otherwise control reaches the forward at the end.
			if (_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
			    && _______xxxx____x_xxx____._xx__xx_x_x__xxx_x__xx_
			    && _xxx__x_xx__x_x_x__xx_x_.__x__x____x__x_x____xxx
			    && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_
				    .__xxx_________x_x____x)
			{
				if ((int) context.___x_x______x_xx_______x == 0
				    || context.___x_x______x_xx_______x == ______xx__xxx___xx____x_._xx_x___x__xx__x_xxx__x_)
				{
					try
					{
						List<Guid> g;
						// With no selected ids, the single ___x___x_xxxx___x_xx__xx item is
						// copied; its cast throws if it is not a _x___x___xx_xxxxx__x__x_, and the
						// catch below handles that.
						if (_______xxxx____x_xxx____.______xx_x_________xx___
							._x_xxx_xxx___xx_x_x_xx__.Count() > 0)
						{
							g = new List<Guid>(_______xxxx____x_xxx____.______xx_x_________xx___
								._x_xxx_xxx___xx_x_x_xx__);
						}
						else
						{
							g = new List<Guid>();

							g.Add(((_x___x___xx_xxxxx__x__x_) _______xxxx____x_xxx____.______xx_x_________xx___.___x___x_xxxx___x_xx__xx).Id);
						}

						// Builds a client for the id list with false as the second argument and
						// takes its Item.
						WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x____x_x__x____x___x_ c = _______xxxx____x_xxx____
							._xx__x___xxxx_xx___x._xx___x_x___x_xxx__x____
							(g, false).Item;
						// PrepareClient must run before markup is requested so the client carries
						// the value it assigns.
						PrepareClient(c);
						byte[] markup = c._x_xxxx_xxx__x_xxxx_xx__();
						// The markup bytes go on the clipboard under the
						// ___xx__xx__xx___xxx_x_x._xxxxxxxx__x__x___x_xx data type.
						Xwt.Clipboard.SetData(___xx__xx__xx___xxx_x_x._xxxxxxxx__x__x___x_xx
							, markup, true);

						// The notice text starts with the id count, e.g. "3" for three ids,
						// followed by further text.
						var b = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.
							__x__xxx_____xxxx_x__xx.
							___xxx_xxxx_xx____x___xx(g.Count.ToString() +
							                         Decode("\u0011", "Q\u0080À\u009E")
							                         + WelreLio
								                         ._xxx_x__xx_x_x_xx_xxxxx_
									                         ._x_xx_xxxx_x_x_xx___x_x
									                         .______x____xx_x_x__xx_xx(
										                         Decode("",
											                         ""), 0, false),
							_______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x,
							_______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___
							.__x__xxx__xxx__xxxx___x,
							WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Message,
							WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.INFO);
						// The notice is posted only after the clipboard write returned without
						// throwing.
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_
							._x___xx_xxx___xxxx__xx__(b);
					}
					catch (System.Exception exception)
					{
						// A failure anywhere in the copy is logged and shown through
						// _x___xxxxxx_x_xx_x_x___x with the exception message.
						Log
							._x_______x_xx__x_xxx____(
								WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
									Decode("", "°T*º"),
									exception));
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_
							._x___xxxxxx_x_xx_x_x___x(
								WelreLio
									._xxx_x__xx_x_x_xx_xxxxx_
										._x_xx_xxxx_x_x_xx___x_x
										.______x____xx_x_x__xx_xx(
											Decode("àÑÈ±¨·²ð\u00A0\u0088\u009A\u008E,J\u007FggqD\\O& ;\u0013/\u0016\u0004\0", ""), 0
											, false), exception.Message);
					}

					// Returning here means the forward below never runs once the selection copy
					// was attempted, whether it succeeded or failed.
					return;
				}
			}

			// Reached when cs is null or neither of its handlers applied, and the selection copy
			// conditions failed.
			___xx__xx__xx___xxx_x_x.
				_x___xxxxx___xx_x_xx_xxx.
				__x__x_x__xxx__x_x__xx();
		}

		public override bool ___xxx_xx_xxx___x_xx___
		{
			get { return false; }
		}

		#endregion

		/// <summary>
		/// Logger created once for the type; both the enablement check and the execute path write
		/// to it.
		/// </summary>
		static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log =
			WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___
				._xx_x_xxx_xxxx__x_xx_
				.___xx_xx_xx_x_x_xx_xxx__(
					Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÆãþ÷ÀÆËÅ\u0093\u0087¤¢\u00A0£\u0088\u0083\u0098\u009Djo",
						"oN#-2G¦h\u000CêìbQuÌs"));
	}
}
