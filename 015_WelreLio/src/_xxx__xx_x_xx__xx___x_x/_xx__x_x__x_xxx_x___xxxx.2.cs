/*
 * Handles drag-and-drop and link-related events for an editor widget that is a VBox and an
 * IIxlerioNotesEditor. The drag-over handler stores the pointer position, tests the payload with a
 * shared acceptance check and sets a range on the editor. The drop handler reruns that check
 * against the stored position, then imports the files or link text and passes the result to each
 * registered handler. Two event handlers pull a Guid out of the text of an event's range: one
 * passes it on with a parsed number, and the other hands a thought, file, reference or rendered
 * preview to ___x_xx____xx__xxx__x_xx. Static helpers build a file manager and renderer for a path
 * and render either to a file or to an SKImage.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._x______xx__xxxxxxx_xxx;
using Ixlerio._x__xx__x_xxxxx_xx______;
using SkiaSharp;
using System;
using System.Text.RegularExpressions;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__;
using WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xx__x_x__x_xxx_x___xxxx : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Drop handler. It returns false with no side effects when the editor's blocking flag is
		/// set, when ________x_x__xx__x_xxxx_ is false or when the acceptance check rejects the
		/// data. Because that check reads _x_____xxx_xx__xxx__x, which only the drag-over handler
		/// assigns, drag-over must have run for this drag first. Passing null twice to
		/// __x____x__x____xxxx_xx_ replaces the range that drag-over set.
		/// </summary>
		private bool __x_x__x_x_xxxx_xxx_x___(object data)
		{
			if (_x__x___x___xx_xx_xx_._xx____x__x_xx_xxxxxxx_ || !________x_x__xx__x_xxxx_)
			{
				return false;
			}
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ options;
			WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___ target;
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx imported;
			bool isLink;
			if (!_x__xxxx_xx__x_____xxxx(data, out isLink))
			{
				return false;
			}
			options = ___x_xx____xx__xxx__x_xx.___x___x__x___x__x_xx__x(true, DragDropAction.All);
			target = new WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___(_x_x_x__x______x__x__xxx, __xxx_x__x_xx____x_x__xx, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___._x_x_x__xx_x_x_x___x_.None);
			_x__x___x___xx_xx_xx_.__x____x__x____xxxx_xx_(null, null);
			imported = null;
			// File data is tested first, so a payload that carries both files and text takes this
			// branch, and the flag returned with the file list is passed through to the import.
			if (__xx_x_x____xx_x___xxxxx._xx_x_x___xx_xxx_x_(data))
			{
				string[] files;
				bool flag;
				files = __xx_x_x____xx_x___xxxxx._x_xx_x__xx_x_____xxx_x_(data, out flag);
				imported = _xxxxxxxx__x__xx__xx_x_.__xx____xxx___xxxx___x_x(null, target, _xxxxxxxx__x__xx__xx_x_._____xx__xxxxx____x___x_(options, files), WelreLio._x_____x_xxxxxx__xx___x.___xx__xx_x_xx___x_xxx_.None, flag, files);
			}
			else
			{
				// The acceptance check accepts non-file data only when it is text that passes this
				// same link test, so these two throws only fire if the two reads of the payload
				// disagree.
				if (!__xx_x_x____xx_x___xxxxx._xxx_x_xx__x______xx____(data))
				{
					throw new Exception(_xx___xxxxxxx_xxxxxx__x("IMOIHZ%91?B\r\u0002\u0018\u000E¥èòîÀ\u0088ÆØ\u009D\u008B½·«\u0092\u008E\u008A\u0090¿kfbuESKqN\"-\u001E(:\u0014\u000C\0\u0012íç", ""));
				}
				string text = __xx_x_x____xx_x___xxxxx.__x_xx_x__xxxx__xx_x___x(data);
				if (!_xxxxx_xx__xxx_x___xxx_x._xxxxx__xxxx__xxxx_____x(text))
				{
					throw new Exception(_xx___xxxxxxx_xxxxxx__x("uE,v ]p;n'<È\u009f¥¯¹¸®ß\u009d®ªP0d6@", "¦xc^'ÅÐnæ\u009Bôo"));
				}
				// Text is imported as a one-element array through the overload that takes a value
				// derived from target rather than target itself, with false in place of the flag
				// that the file branch reads from the payload.
				imported = _xxxxxxxx__x__xx__xx_x_.__xx____xxx___xxxx___x_x(_xxxxxxxx__x__xx__xx_x_.____xxxx__xx_x_x_xx__xx_(target), _xxxxxxxx__x__xx__xx_x_._____xx__xxxxx____x___x_(options, new string[1] { text }), WelreLio._x_____x_xxxxxx__xx___x.___xx__xx_x_xx___x_xxx_.None, false, new string[1] { text });
			}
			// Each handler returned for _xxxxxxxx__x__xx__xx_x_.___x_x______x_x__x receives the
			// imported result, but only while the static flag is set, and that flag is re-read on
			// every iteration.
			foreach (_x___xx__xxxx_xxxx_x___x handler in __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(_xxxxxxxx__x__xx__xx_x_.___x_x______x_x__x))
			{
				if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._______xx__xxx_xx__xxx__)
				{
					handler._x__xx__x_xxxx__x_xx_x_x._x_x_xxxx_x__xx_x____x__(imported);
				}
			}
			return true;
		}

		/// <summary>
		/// Anything strictly above 50,000,000 uses the first message pair, so a size of exactly
		/// 50,000,000 falls into the second. GetText is given 0 for the first string in both cases,
		/// 1 for the large-size second string and 2 for the other second string.
		/// </summary>
		public void _x_xx_xx_xxxx_xx__x_x__(long size)
		{
			if (size > 50000000)
			{
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("JEO{lxlk5`E<<5$ä\u00178\u0017=N¬\u009d©ÿ\u0007%\u001e`bR(ºç°\u0013Ò\u009b\u0089Wd\u0095", ""), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("GMzyg&(iz$441", ""), 1, false));
			}
			else
			{
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("\u009F·«\u0083\u009E±\u009Fj~~j1gIP^&\0=69\0%\0.îçÃ÷ïÃÎ", "Æ\n\u0008øtÑte\tY-"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("{~xm<kgxÉ\"c}#ôÎ´ÎºÓÕÛÆ\u0002ï", "&f\u0001¢\u000FF\u00A0{ï"), 2, false));
			}
		}

		/// <summary>
		/// Passes all four arguments unchanged to __x__xxx_x__xx_xxxx____x._x_xx_xxxxxxxxx____xxxx.
		/// </summary>
		public void __xx_x_xxx__x__xxx___xx(System.Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x type, string name, string value)
		{
			__x__xxx_x__xx_xxxx____x._x_xx_xxxxxxxxx____xxxx(id, type, name, value);
		}

		/// <summary>
		/// Returns true only when the array is non-empty and every path passes
		/// ___xx________x__xx_xx___. It stops at the first path that fails, and a null or empty
		/// array yields false.
		/// </summary>
		private bool _x_xxxx_xx_x_x__xxx__x_(string[] paths)
		{
			if (paths == null || paths.Length == 0)
			{
				return false;
			}
			string[] array = paths;
			foreach (string path in array)
			{
				if (!_xxxxx_xx__xxx_x___xxx_x.___xx________x__xx_xx___(path, out var _))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Shared acceptance test for drag-over and drop; isLink is set only for text data and
		/// stays false for files. For files, the result is true when the list does not fully pass
		/// the path test, or when the item found at the stored position differs from
		/// ____x_xx___xxxx_____xxxx. For text, both a passing link test and that same difference
		/// are required. Data that is neither files nor text yields false.
		/// </summary>
		private bool _x__xxxx_xx__x_____xxxx(object data, out bool isLink)
		{
			bool result = false;
			isLink = false;
			if (__xx_x_x____xx_x___xxxxx._xx_x_x___xx_xxx_x_(data))
			{
				string[] files;
				bool flag;
				files = __xx_x_x____xx_x___xxxxx._x_xx_x__xx_x_____xxx_x_(data, out flag);
				if (!_x_xxxx_xx_x_x__xxx__x_(files) || __x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(_x_____xxx_xx__xxx__x) != ____x_xx___xxxx_____xxxx)
				{
					result = true;
				}
			}
			else if (__xx_x_x____xx_x___xxxxx._xxx_x_xx__x______xx____(data))
			{
				string text = __xx_x_x____xx_x___xxxxx.__x_xx_x__xxxx__xx_x___x(data);
				isLink = _xxxxx_xx__xxx_x___xxx_x._xxxxx__xxxx__xxxx_____x(text);
				if (isLink && __x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(_x_____xxx_xx__xxx__x) != ____x_xx___xxxx_____xxxx)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Drag-over handler. The position is stored after the blocking test but before the data
		/// test, so the drop sees the last position where dragging was not blocked. A blocked drag
		/// or rejected data reports CopyMove and returns false.
		/// </summary>
		private bool ___x______xxx_xx_x_xx__x(object data, _xx_x________x___xxxxx_x position, float x, float y, out _x_xxxx_x__x_x_xxx__xx__ action)
		{
			if (_x__x___x___xx_xx_xx_._xx____x__x_xx_xxxxxxx_ || !________x_x__xx__x_xxxx_)
			{
				action = _x_xxxx_x__x_x_xxx__xx__.CopyMove;
				return false;
			}
			_x_____xxx_xx__xxx__x = position;
			if (!_x__xxxx_xx__x_____xxxx(data, out var isLink))
			{
				action = _x_xxxx_x__x_x_xxx__xx__.CopyMove;
				return false;
			}
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x start;
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x end;
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x unused;
			__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(__x_x__x_xx_xxxx__x_, true, out start, out unused);
			__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(____x_xx___xxxx_____xxxx, true, out end, out unused);
			// The end is rebuilt from end's ____x_x___x__xxxxx_x_x_ minus one and 0, so a value of
			// 10 produces (9, 0) as the end of the range passed to the editor.
			end = new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(end.____x_x___x__xxxxx_x_x_ - 1, 0);
			_x__x___x___xx_xx_xx_.__x____x__x____xxxx_xx_(null, new Ixlerio._x__xx__x_xxxxx_xx______._x__xx__xx__xx_xxx__xxx_(start, end));
			// Only link text is reported as Move. Other accepted data gets the action computed by
			// _x_x_x_x___x_xxxx__xx_, whose first argument is always true in this branch.
			if (isLink)
			{
				action = _x_xxxx_x__x_x_xxx__xx__.Move;
			}
			else
			{
				DragDropAction dropAction = ___x_xx____xx__xxx__x_xx._x_x_x_x___x_xxxx__xx_(!isLink, DragDropAction.All);
				action = dropAction;
			}
			return true;
		}

		/// <summary>
		/// Does nothing unless the event's range text holds a Guid. The text of
		/// e._xx_xxx_x_x__x__x_x_x_xx goes through int.Parse, which throws FormatException on
		/// non-integer text. After the insertion call, a collapsed range at the end of
		/// ____x_xx___xxxx_____xxxx is applied before the final call.
		/// </summary>
		private void _x__xx___x_xxx_xxx__x_x(object sender, Ixlerio._x______xx__xxxxxxx_xxx._xx_x____x____xx_x_x_xx_ e)
		{
			System.Guid? thoughtId = ___x__x_____xx_xxxx___x_(e.__x_____xx__x___x__x__);
			if (thoughtId.HasValue)
			{
				int index = int.Parse(__x__xx_______xx___x_xx.__x___xx__xxx___xxx_____(e._xx_xxx_x_x__x__x_x_x_xx));
				_xxxxxxxx__x__xx__xx_x_._x_x_x__xxxxx_____xx__xx(index, thoughtId.Value);
				Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x end;
				__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(____x_xx___xxxx_____xxxx, true, out end, out var _);
				_x__x___x___xx_xx_xx_._xx_xx__xxxxx_____x__x_(end, end, false);
				__x__xxx_x__xx_xxxx____x.__xx_xx_x____x__x_x_x__x(_x__xxxxx_xxx___xxxx_x_x, __xxx_x__x_xx____x_x__xx);
			}
		}

		/// <summary>
		/// Finds the first occurrence of the built prefix in the range's text and keeps what
		/// follows it, cut before the first terminator string if one is present. For text made of
		/// the prefix, a Guid, the terminator and more text, the Guid is returned. Text without the
		/// prefix gives null, and a remainder that is not a Guid makes Guid.Parse throw
		/// FormatException.
		/// </summary>
		private System.Guid? ___x__x_____xx_xxxx___x_(Ixlerio._x__xx__x_xxxxx_xx______._x__xx__xx__xx_xxx__xxx_ range)
		{
			string prefix = WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__._____x___x___x_____x_xxx._xx_x_x_________xx__ + WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__.________x__xx__x____xxx.Thought.ToString() + _xx___xxxxxxx_xxxxxx__x("\u009B", "");
			string text = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(range._xxxx_xx___x_x__x___xx__, range.___x_xx_x_xxxx___xxxxxxx, false);
			int index = text.IndexOf(prefix);
			if (index == -1)
			{
				return null;
			}
			index += prefix.Length;
			string rest = text.Substring(index);
			int end = rest.IndexOf(_xx___xxxxxxx_xxxxxx__x("ü", "7\u0091ë!ö"));
			if (end != -1)
			{
				rest = rest.Remove(end);
			}
			return System.Guid.Parse(rest);
		}

		/// <summary>
		/// Picks a preview source in this order: a thought Guid, a file path, a typed reference,
		/// and otherwise a rendered document. Each branch that hands an image to
		/// ___x_xx____xx__xxx__x_xx gives it a callback that disposes the image and then calls
		/// _xxx_____xxxx_xx__x on the editor.
		/// </summary>
		private void ____xxx___x_x__x_xx__x_x(object sender, Ixlerio._x______xx__xxxxxxx_xxx._x__xx_x_x_x_xxxx____x e)
		{
			System.Guid? thoughtId = ___x__x_____xx_xxxx___x_(e.__xx____xx__x___x_x___);
			if (thoughtId.HasValue)
			{
				WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx thought = _xxxxxxxx__x__xx__xx_x_._xx__________x_x__xx__x_(thoughtId.Value);
				Xwt.Drawing.Image icon = ____xxxxx_xxx__xx___x_x_._x__x_xx_x_x____x_xx(thought, 32);
				___x_xx____xx__xxx__x_xx.___x_xx______x__x_x_x_xx(__xx_x____x_xxxx__xxxxxx, thought, icon, delegate
				{
					icon.Dispose();
					_x__x___x___xx_xx_xx_._xxx_____xxxx_xx__x();
				});
			}
			else
			{
				// The range text is read here with true, unlike the false used when searching it
				// for a Guid.
				string url = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(e.__xx____xx__x___x_x___._xxxx_xx___x_x__x___xx__, e.__xx____xx__x___x_x___.___x_xx_x_xxxx___xxxxxxx, true);
				if (_x_____xxxx_xxx___x__xx_._xx_x_xxx______xxx_xxxx(url, out var path))
				{
					// Path.Combine keeps a rooted path as it is and otherwise resolves it against
					// the directory of ____x_xx___xxxx_____xxxx. Everything from the first
					// occurrence of the cut string onward is then dropped.
					path = System.IO.Path.Combine(__x__xx_______xx___x_xx.____x____x__x______xx_xx(____x_xx___xxxx_____xxxx), path);
					int index = path.IndexOf(_xx___xxxxxxx_xxxxxx__x("á", "Õ\u000CF\u009ADõ"));
					if (index != -1)
					{
						path = path.Remove(index);
					}
					Xwt.Drawing.Image preview = null;
					// Any exception while loading is logged with code 506 along with the path, and
					// the code then falls through to the resource image below.
					try
					{
						if (System.IO.File.Exists(path))
						{
							Xwt.Drawing.Image image = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx._xxxx_____x_(path, -1, -1);
							// The 64-unit boxed copy is kept as the preview, and the full-size
							// image is disposed straight away.
							preview = image.WithBoxSize(64.0);
							image.Dispose();
						}
					}
					catch (System.Exception ex)
					{
						_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("pD /!,6\t\u0003T\u000Cêàüò¾ÉÃÒÞ¨¦¨ö´\u0089\u008A\u0095\u009C!n`d=@YS^`& 1|\u0007\u0018\u001E\u0008_àÿûö\u0082", "è\u001DkÃ¸&¤\u000C§\u008C") + path + _xx___xxxxxxx_xxxxxx__x("PQ", "zÆÑWk*¯") + ex), 506);
					}
					if (preview == null)
					{
						preview = Xwt.Drawing.Image.FromResource(_xx___xxxxxxx_xxxxxx__x("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùÐ\u0084ôÕÏ²´ú«\u008C\u008E", "\u0005jÓÅ2/Òm·"));
					}
					// The existence test is repeated here. When the file is absent, the preview is
					// not handed on and the path is logged with code 518 instead.
					if (System.IO.File.Exists(path))
					{
						___x_xx____xx__xxx__x_xx.__xxxxx_xx__x_x_xxxx_x(__xx_x____x_xxxx__xxxxxx, preview, path, delegate
						{
							preview.Dispose();
							_x__x___x___xx_xx_xx_._xxx_____xxxx_xx__x();
						});
						return;
					}
					_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("Ë×ÜÑ×Ë×ÜÑÃ@Z-4", "\u008F»Ã»jkÆ") + path), 518);
				}
				else if (_x_____xxxx_xxx___x__xx_._xx__x_xxx_xx_________x_(url, out var reference, out var extension))
				{
					Xwt.Drawing.Image icon = ____xxxxx_xxx__xx___x_x_._x____xx_xxxx__xx_xxxxx_(extension, 32);
					___x_xx____xx__xxx__x_xx.___x__xxxx_xxx__xx_____(__xx_x____x_xxxx__xxxxxx, icon, reference, extension, delegate
					{
						icon.Dispose();
						_x__x___x___xx_xx_xx_._xxx_____xxxx_xx__x();
					});
				}
				else
				{
					// Fallback: the URL is rendered as a document, 400 by 400 at page 0, with the
					// same file manager and renderer setup as the static helpers. The property
					// those helpers set from their scale argument is copied from the editor, and
					// the options come from _x__x___xxxxx___x_x_().
					__xxxx___x____xxx_x___x_ fileManager = new __xxxx___x____xxx_x___x_(_x_xxx_xxxx_xx__x_x_x_x.Document, false);
					// The string is appended only when the URL lacks the ending tested here,
					// before the URL becomes the file manager's path.
					if (!url.EndsWith(_xx___xxxxxxx_xxxxxx__x("Ü", "Qt2Þ¼¿\u008B")))
					{
						url += _xx___xxxxxxx_xxxxxx__x("O", "");
					}
					fileManager._x___xx____x_xxx_x_xx__x(fileManager._xx_xxx__xx____x___xx__, url);
					fileManager._x__x__xx_x_xxxx_x__x(fileManager._xx_xxx__xx____x___xx__, __x__xx_______xx___x_xx.____x____x__x______xx_xx(____x_xx___xxxx_____xxxx));
					_xx_x______xxx_xxx__xx renderer = _xx_x______xxx_xxx__xx.________x__xx__xxx__x_x(fileManager);
					((___x_x__xxx_xx_x_x____)renderer)._xx_x_x___xx_xx_x_xx_xxx = _x__x___x___xx_xx_xx_._xx_x_x___xx_xx_x_xx_xxx;
					((___x_x__xxx_xx_x_x____)renderer)._xxxxxx_x_x_x__xxxx___x(_x__x___xxxxx___x_x_(), false);
					string outputPath = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(_xx___xxxxxxx_xxxxxx__x("{4,3<\u0007\r$\u0012\u0006ñ¢ãôÆ", ""));
					// The first callback is empty. The second reloads outputPath through
					// Xwt.Application.Invoke, so the image is created on the UI thread, and the
					// callback given to ___x_xx____xx__xxx__x_xx disposes it.
					renderer._xxx_x_x__xxx____x_x_xx_(outputPath, 400, 400, 0, 1, 0, delegate
					{
					}, delegate
					{
						Xwt.Application.Invoke(delegate
						{
							Xwt.Drawing.Image rendered = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx._xxxx_____x_(outputPath, -1, -1);
							___x_xx____xx__xxx__x_xx.__xx___x_xxx__x_xx__x_x(__xx_x____x_xxxx__xxxxxx, rendered, url, delegate
							{
								rendered.Dispose();
								_x__x___x___xx_xx_xx_._xxx_____xxxx_xx__x();
							});
						}, true);
					});
				}
			}
		}

		/// <summary>
		/// Copies the static value into _xx_xx_x___xx__xxx_x_xxx.__xxx_x_x_xxx__x___xxx_x and only
		/// then calls _x_xx_xx_xx______xxxxx on the editor.
		/// </summary>
		internal void ___xxx__x_xx__xxxxxx__()
		{
			_xx_xx_x___xx__xxx_x_xxx.__xxx_x_x_xxx__x___xxx_x = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__x__xxx___xx__x_x__;
			_x__x___x___xx_xx_xx_._x_xx_xx_xx______xxxxx();
		}

		/// <summary>
		/// Renders one page of path into outputPath, using a new file manager whose directory is
		/// set to the directory argument, and returns the page count through pageCount. The
		/// renderer's _xxx_xx___x___x_x_xx is doubled from its starting value here, while the
		/// SKImage variant replaces it with zoom.
		/// </summary>
		public static void _____xxx___xx_x____x_x__(string path, string directory, string outputPath, int width, int height, int page, byte flags, out int pageCount, float scale, _x_x_x__x_xxxxxx________ options)
		{
			__xxxx___x____xxx_x___x_ fileManager = new __xxxx___x____xxx_x___x_(_x_xxx_xxxx_xx__x_x_x_x.Document, false);
			fileManager._x___xx____x_xxx_x_xx__x(fileManager._xx_xxx__xx____x___xx__, path);
			fileManager._x__x__xx_x_xxxx_x__x(fileManager._xx_xxx__xx____x___xx__, directory);
			_xx_x______xxx_xxx__xx renderer = _xx_x______xxx_xxx__xx.________x__xx__xxx__x_x(fileManager);
			((___x_x__xxx_xx_x_x____)renderer)._xxx_xx___x___x_x_xx = ((___x_x__xxx_xx_x_x____)renderer)._xxx_xx___x___x_x_xx * 2f;
			((___x_x__xxx_xx_x_x____)renderer)._xx_x_x___xx_xx_x_xx_xxx = scale;
			((___x_x__xxx_xx_x_x____)renderer)._xxxxxx_x_x_x__xxxx___x(options, false);
			renderer._xxx_x_x__xxx____x_x_xx_(outputPath, width, height, page, 1, flags, out pageCount, null);
		}

		/// <summary>
		/// Uses the same setup as the file renderer, but sets _xxx_xx___x___x_x_xx to zoom and
		/// returns the page as an SKImage, passing 0f and false for the render call's remaining
		/// arguments.
		/// </summary>
		public static SKImage ______x_____xxx_xxxxxx_(string path, string directory, int width, int height, int page, byte flags, float scale, float zoom, _x_x_x__x_xxxxxx________ options)
		{
			__xxxx___x____xxx_x___x_ fileManager = new __xxxx___x____xxx_x___x_(_x_xxx_xxxx_xx__x_x_x_x.Document, false);
			fileManager._x___xx____x_xxx_x_xx__x(fileManager._xx_xxx__xx____x___xx__, path);
			fileManager._x__x__xx_x_xxxx_x__x(fileManager._xx_xxx__xx____x___xx__, directory);
			_xx_x______xxx_xxx__xx renderer = _xx_x______xxx_xxx__xx.________x__xx__xxx__x_x(fileManager);
			((___x_x__xxx_xx_x_x____)renderer)._xxx_xx___x___x_x_xx = zoom;
			((___x_x__xxx_xx_x_x____)renderer)._xx_x_x___xx_xx_x_xx_xxx = scale;
			((___x_x__xxx_xx_x_x____)renderer)._xxxxxx_x_x_x__xxxx___x(options, false);
			return renderer.____xxxx_x_x_xxxx_xxxxx_(width, height, page, 0f, flags, false);
		}

		/// <summary>
		/// Resolves a link only when the regex finds exactly one match; zero or several matches
		/// return null. Group 1 must resolve to a scope Guid and group 2 to a Guid within that
		/// scope, and because of &amp;&amp; the second lookup is skipped when the first fails.
		/// Group 3 is not read. Group 4 must be a Guid or Guid.Parse throws, and group 4 joined to
		/// group 5 by a separator string is passed with both Guids to build the result.
		/// </summary>
		private string _x_x_x_x__xxxx___xxx___x(string link)
		{
			// Every occurrence of the first string is replaced before matching, so the regex only
			// sees the rewritten link.
			link = link.Replace(_xx___xxxxxxx_xxxxxx__x("é", ""), _xx___xxxxxxx_xxxxxx__x("\\", "y_ú\u009F\u0001²"));
			MatchCollection matchCollection = __x___xx____xx_xxxx___xx.Matches(link);
			System.Guid scopeId = default(System.Guid);
			System.Guid resolvedId = default(System.Guid);
			if (matchCollection.Count == 1)
			{
				string scope = matchCollection[0].Groups[1].Value;
				string key = matchCollection[0].Groups[2].Value;
				if (___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_x_xx__xx__xxxxxxx_x(scope, ref scopeId) && ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.________x_xx_x__xx_xx_x_(scopeId, key, ref resolvedId))
				{
					string value = matchCollection[0].Groups[4].Value;
					string suffix = matchCollection[0].Groups[5].Value;
					System.Guid entryId = System.Guid.Parse(value);
					string combined = value + _xx___xxxxxxx_xxxxxx__x("X", "Ê·\u0004ï%\u0008W") + suffix;
					return ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x__x_x___x_x__xxx_xxx_(resolvedId, entryId, combined);
				}
			}
			return null;
		}
	}
}
