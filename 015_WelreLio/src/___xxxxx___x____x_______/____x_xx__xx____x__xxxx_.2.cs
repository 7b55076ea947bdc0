/*
 * Handles dropping onto the editor, clicks on links and attachments, a file-size notice, and
 * static rendering of HTML text to a file or an SKImage. OnDragOver and OnDrop both check the same
 * two flags and both use IsAcceptableSource. OnDragOver writes the hover position to a field
 * first, and IsAcceptableSource then compares a value derived from it, so the hover must happen
 * before the drop. The link and attachment handlers both use FindThoughtId to pull a Guid out of
 * the text in the clicked range.
 */
using System;
using System.IO;
using Xwt;
using SkiaSharp;

namespace WelreLio.___xxxxx___x____x_______
{

	public partial class ____x_xx__xx____x__xxxx_ : VBox, Ixlerio.Notes.IIxlerioNotesEditor
	{
		/// <summary>
		/// Returns false and does nothing when a flag blocks it or the source is refused. Otherwise
		/// it builds the result from either an id list or a single file path and hands it to the
		/// views. It throws instead of returning false when the drag data is neither kind, or when
		/// the file path fails its check.
		/// </summary>
		private bool OnDrop(object dragData)
		{
			// This is the same gate as in OnDragOver, so a drop is refused in exactly the cases
			// where hovering is refused.
			if (__x____x____xx__x_xxx__.__x___xxx_____xx_xx || !__x_xx_xxx_xxx_x___xxx_x)
				return false;
			// The isFile value is discarded here; the branches below test the drag data kind again
			// themselves.
			if (!IsAcceptableSource(dragData, out var isFile))
				return false;
			WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxxx_x_____x_xxx dropAction = _xx_x________xx_x__x__._x_x_____x_xxx__xx_x__x_(true, DragDropAction.All);
			WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x target = new WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x(_x_xx_xxxx_xxx_xxxxx__x, _xxxxxxx_____x_xxxx____x, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Unknown);
			// Both arguments are null here, whereas OnDragOver passes a range built from the hover
			// position as the second argument.
			__x____x____xx__x_xxx__.__x_____xx__xxx__x_x_x(null, null);
			WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ result = null;
			// In the id branch the first argument is null and the multiple flag comes from the
			// drag data. The file branch instead derives its first argument from target and passes
			// false.
			if (__x_x_xx_xx_x_x__x__x.__x____x_xx_x_x__xx___x_(dragData))
			{
				string[] ids = __x_x_xx_xx_x_x__x__x.___x___x__x_xx_x_xxx_x_(dragData, out var isMultiple);
				result = ____x___x_x__xx___xx_x__._x_x__xx___xxxx_xx_xx__(null, target, WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_._x____x_x__xxx__(dropAction, ids), WelreLio.__xxx_x__xxx_x____x_x___._x____x__xxx_x__xx__x_x_.None, isMultiple, ids);
			}
			else if (__x_x_xx_xx_x_x__x__x._x_x_x_x_x__x_xxxxx_x(dragData))
			{
				var filePath = __x_x_xx_xx_x_x__x__x.__x_xxxxx_xxx__x___x__xx(dragData);
				// This repeats the path check that IsAcceptableSource already made. If the check
				// fails at this point, the method throws rather than returning false.
				if (!Ixlerio._____xx__x_x_x____x____._xx_xx___xx_xx__x_xx_(filePath))
					throw new Exception(_xxx_x__xx_xx__xxxxx_x_("aY;>q;>\u0008M\u001B\u0015îð°õû\u0085ÈÁÕ±¸ª²ý\u0085\u0085Ò\u0098u|nuuIN\\M`0&02C\u0003\u0005X\u0016õ\u00ADõ»÷ûü", ""));
				result = ____x___x_x__xx___xx_x__._x_x__xx___xxxx_xx_xx__(____x___x_x__xx___xx_x__._____x_____x___x_x_xx(target), WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_._x____x_x__xxx__(dropAction, new[] { filePath }), WelreLio.__xxx_x__xxx_x____x_x___._x____x__xxx_x__xx__x_x_.None, false, new[] { filePath });
			}
			else
				throw new Exception(_xxx_x__xx_xx__xxxxx_x_("", "3!\u00A0.\rg90\u009B"));
			// Each view receives the result only while the settings flag is set; otherwise the
			// result is built and then dropped.
			foreach (___xxx___xxx_xxx_ view in __xxxx_xxxx___x__xxx_xx_._xx___xxx__x_xx_xxxxxx__(____x___x_x__xx___xx_x__._xx__x___x__x__xx____x_))
			{
				if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x__x_xxx_x_xxx___xxxx_x)
					view._xxx___xx_______xxx_x_xx.____x_xx__x_x___xx_x__x(result);
			}
			// Returns true whenever a result was built, even if no view received it.
			return true;
		}
		public void ReportFileSize(long fileSize)
		{
			// The threshold is 50,000,000 bytes. For example, 50,000,001 shows the first pair of
			// texts and returns, while exactly 50,000,000 falls through to the second pair.
			if (fileSize > 50000000)
			{
				_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", ""), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("»\u0093pna\\DNZZNm\u000B5<:\u0002$\u0019\u001AåìÙäÊÊÃÿÛ³¯ª", "h7{ÚT£0\u0011#"), 1, false));
				return;
			}
			_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("\u0002<.\u0004\u001B*\u0012\u0014ðäà·áÃÊÐØ\u008A§°¿º¯\u009E\u00A0\u0094lFpjxC", ""), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", ""), 2, false));
		}
		/// <summary>
		/// All four arguments are forwarded unchanged.
		/// </summary>
		public void OpenLink(Guid thoughtId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x linkKind, string title, string target)
		{
			_xx_x_x_x____xxxx_xx_x_.__x_xx_x_x_xxx___x_xx__(thoughtId, linkKind, title, target);
		}
		/// <summary>
		/// Returns false for a null or empty array and stops at the first value that fails the
		/// check. For example, {good, bad, good} returns false after the second value.
		/// </summary>
		private bool AreAllValid(string[] values)
		{
			if (values == null || values.Length == 0)
				return false;
			foreach (string value in values)
			{
				if (!Ixlerio._____xx__x_x_x____x____._____xx___xx___x_xxx_xx(value, out var _))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Returns true in the id branch when the ids are not all valid, or when the value derived
		/// from the stored hover position differs from the other position field. Returns true in
		/// the file branch only when the path passes its check and the same position comparison
		/// holds.
		/// </summary>
		private bool IsAcceptableSource(object source, out bool isFile)
		{
			bool result = false;
			// Starts as false so callers can read it after any return; only the file branch can
			// set it to true.
			isFile = false;
			if (__x_x_xx_xx_x_x__x__x.__x____x_xx_x_x__xx___x_(source))
			{
				string[] ids = __x_x_xx_xx_x_x__x__x.___x___x__x_xx_x_xxx_x_(source, out var _);
				// Reads the position field written by OnDragOver, so the result depends on the
				// most recent hover.
				if (!AreAllValid(ids) || _x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(_x_x_x___xx_x_xxx_xx__x_) != __x__xx__x____x_xx___x_x)
					result = true;
			}
			else if (__x_x_xx_xx_x_x__x__x._x_x_x_x_x__x_xxxxx_x(source))
			{
				string filePath = __x_x_xx_xx_x_x__x__x.__x_xxxxx_xxx__x___x__xx(source);
				// Keeps the path check result even when the position comparison below leaves
				// result false.
				isFile = Ixlerio._____xx__x_x_x____x____._xx_xx___xx_xx__x_xx_(filePath);
				if (isFile && _x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(_x_x_x___xx_x_xxx_xx__x_) != __x__xx__x____x_xx___x_x)
					result = true;
			}
			return result;
		}
		/// <summary>
		/// Reports drop action 0 and returns false on refusal. On acceptance it sets a range
		/// spanning from one stored position to one line before another and picks a drop action.
		/// </summary>
		private bool OnDragOver(object source, Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_ position, float x, float y, out Ixlerio.__xxx_xxx__x___x_xxx_x dropAction)
		{
			if (__x____x____xx__x_xxx__.__x___xxx_____xx_xx || !__x_xx_xxx_xxx_x___xxx_x)
			{
				dropAction = (Ixlerio.__xxx_xxx__x___x_xxx_x)0;
				return false;
			}
			// This must run before IsAcceptableSource, which reads this field.
			_x_x_x___xx_x_xxx_xx__x_ = position;
			if (!IsAcceptableSource(source, out var isFile))
			{
				dropAction = (Ixlerio.__xxx_xxx__x___x_xxx_x)0;
				return false;
			}
			_x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(_x_x_____xxxxx___xx___x_, true, out var start, out _);
			_x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(__x__xx__x____x_xx___x_x, true, out var end, out _);
			// The end is rebuilt with its first component reduced by one and its second set to
			// zero. For example, an end of (5, 3) becomes (4, 0).
			end = new Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_(end.___x__x_x_xx____x_x_x_x_ - 1, 0);
			__x____x____xx__x_xxx__.__x_____xx__xxx__x_x_x(null, new Ixlerio._xx_xxxxxxxx__xxxx___xx._xx_xx_x_xx_______x___xx(start, end));
			// A file always gets action value 1.
			if (isFile)
				dropAction = (Ixlerio.__xxx_xxx__x___x_xxx_x)1;
			else
			{
				// The first argument is always true here, because this branch runs only when
				// isFile is false.
				DragDropAction action = _xx_x________xx_x__x__.__x_xxxxx_x_xx_x__xx(!isFile, DragDropAction.All);
				dropAction = action;
			}
			return true;
		}
		/// <summary>
		/// Does nothing when no thought id is found in the range. Otherwise it records the link
		/// index for that thought, collapses the selection to a stored position, and then calls a
		/// follow-up method.
		/// </summary>
		private void OnLinkActivated(object sender, Ixlerio._xxxx______x_xxxx_x_xxx.___xxx__x___xx_xxxx_xxx_ args)
		{
			Guid? thoughtId = FindThoughtId(args.__xxx__xx_x___xx_____x);
			if (thoughtId.HasValue)
			{
				// int.Parse throws a FormatException if the text from the range is not a whole
				// number.
				int linkIndex = int.Parse(_x________xx_x_xxx____x.__xx_x__xx__xxxxx____x_x(args._xxxx__x______x_xxxx__));
				____x___x_x__xx___xx_x__.___xx___x_xxx___xx_xx_x_(linkIndex, thoughtId.Value);
				_x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(__x__xx__x____x_xx___x_x, true, out var position, out _);
				// The same position is passed as both start and end, which leaves an empty
				// selection.
				__x____x____xx__x_xxx__.__xxxx__x__x__x_xx__xx_x(position, position, false);
				_xx_x_x_x____xxxx_xx_x_._xxxxxx___xx___xx___xx_x(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x);
			}
		}
		/// <summary>
		/// Builds a marker from a constant, the enum name Thought, and a suffix, then finds the
		/// first occurrence in the range's text. The Guid is the text after the marker up to a
		/// terminator. If the terminator is absent, IndexOf gives -1 and Remove throws. A malformed
		/// Guid makes Guid.Parse throw.
		/// </summary>
		private Guid? FindThoughtId(Ixlerio._xx_xxxxxxxx__xxxx___xx._xx_xx_x_xx_______x___xx range)
		{
			string marker = WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__ + WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.Thought.ToString() + _xxx_x__xx_xx__xxxxx_x_("`", "X¼@ù½I\u0090È");
			string text = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(range._xx______xx_xxx_xx___x__, range._xxx_x___x_x__xx_xxx__xx, false);
			int start = text.IndexOf(marker);
			// For Guid? the default is null, so callers take the HasValue false path.
			if (start == -1)
				return default;
			start += marker.Length;
			// This is everything after the marker to the end of the text, so only the first marker
			// is used.
			string rest = text[start..];
			int end = rest.IndexOf(_xxx_x__xx_xx__xxxxx_x_("¶", "hÞ\u0003U_Íõ$"));
			return new Guid?(Guid.Parse(rest.Remove(end)));
		}
		/// <summary>
		/// Tries four interpretations in order, and the first match wins: a thought id, a file
		/// path, a link, and finally rendering the text as HTML into an image. Each close callback
		/// disposes the image it was given and then calls the same method.
		/// </summary>
		private void OnAttachmentActivated(object sender, Ixlerio._xxxx______x_xxxx_x_xxx.__xxx__x_x__xx__x_xxxxx args)
		{
			Guid? thoughtId = FindThoughtId(args._x_x_xxxxx__x_x_xxx___x_);
			if (thoughtId.HasValue)
			{
				WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ thought = ____x___x_x__xx___xx_x__.____xx_x__x_xxx_xx_xxx_(thoughtId.Value);
				WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x info = ____x___x_x__xx___xx_x__.___xxxxxx_xx__x_xxx___xx(thought);
				// The icon is 32 in size. It is disposed only in the close callback, so it must
				// stay alive until that callback runs.
				Xwt.Drawing.Image icon = ___xxxxx_xxxxxx_x_xxx___._x____xx__x____xx___xxxx(info, 32);
				_xx_x________xx_x__x__.__x__xxx_x__x___x__x__x_(_x_x_xx___xxx__xx_, info, icon, delegate
				{
					icon.Dispose();
					__x____x____xx__x_xxx__._xx____xx__xx____x__xxx_();
				});
				return;
			}
			// The third argument is true here, while FindThoughtId passes false.
			string text = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(args._x_x_xxxxx__x_x_xxx___x_._xx______xx_xxx_xx___x__, args._x_x_xxxxx__x_x_xxx___x_._xxx_x___x_x__xx_xxx__xx, true);
			if (Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.____xxxx___x_x___x__x_(text, out string filePath))
			{
				// The path is made relative to the stored folder. If filePath is already rooted,
				// Path.Combine returns it unchanged.
				filePath = Path.Combine(_x________xx_x_xxx____x.__x__x__xxx___xx_xxxx_xx(__x__xx__x____x_xx___x_x), filePath);
				// Everything from the first match of this string onward is cut off before the file
				// is checked.
				int suffixIndex = filePath.IndexOf(_xxx_x__xx_xx__xxxxx_x_("a", "\u001EkQgx_=|ÙÐÁ"));
				if (suffixIndex != -1)
					filePath = filePath.Remove(suffixIndex);
				Xwt.Drawing.Image preview = null;
				try
				{
					// The full-size image is disposed once the copy scaled into a 64 box exists;
					// only the copy is kept.
					if (File.Exists(filePath))
					{
						Xwt.Drawing.Image original = _xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__.____xx__x__x___x_xxxxxxx(filePath, -1, -1);
						preview = original.WithBoxSize(64.0);
						original.Dispose();
					}
				}
				catch (Exception ex)
				{
					// A failed load is logged with the path and the exception, and preview stays
					// null.
					__xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("½xdkehJE_\u0018H.$8>B\u0005\u001F\u0016\u001AìâôºÈÅÎÑØä\u00AD½«À\u0083\u009C\u0094\u009B$j|}\0C\\ZLc,#72F", "") + filePath + _xxx_x__xx_xx__xxxxx_x_("D¥", "") + ex, Array.Empty<object>()));
				}
				// The resource image covers both a missing file and a failed load.
				preview ??= Xwt.Drawing.Image.FromResource(_xxx_x__xx_xx__xxxxx_x_("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ßÌØÛÏ\u0093´¥µ", "\u0096ðÏ\u009A¨"));
				// Existence is checked again. A missing file is logged with its path instead of
				// being shown.
				if (File.Exists(filePath))
				{
					_xx_x________xx_x__x__._xx__x__x_xx_xxxxxx____(_x_x_xx___xxx__xx_, preview, filePath, delegate
					{
						preview.Dispose();
						__x____x____xx__x_xxx__._xx____xx__xx____x__xxx_();
					});
					return;
				}
				__xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("", "") + filePath, Array.Empty<object>()));
				return;
			}
			if (Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__._x_x_x_x__xxx___x___x_(text, out string linkTitle, out string linkUrl))
			{
				// The icon is derived from the URL at size 32 and is disposed in the close
				// callback.
				Xwt.Drawing.Image icon = ___xxxxx_xxxxxx_x_xxx___.__xxx___________x__xx_x_(linkUrl, 32);
				_xx_x________xx_x__x__._x_xx__xx__xx__xx_xx__(_x_x_xx___xxx__xx_, icon, linkTitle, linkUrl, delegate
				{
					icon.Dispose();
					__x____x____xx__x_xxx__._xx____xx__xx____x__xxx_();
				});
				return;
			}
			// This is the fallback: the raw text is treated as an HTML document.
			var document = new Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_(Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.Html, false);
			// The suffix is appended only when the text does not already end with the given
			// string, so it is never doubled.
			if (!text.EndsWith(_xxx_x__xx_xx__xxxxx_x_("à", "7V\u008BÑòU4\u008FX,\u009E¯Û")))
				text += _xxx_x__xx_xx__xxxxx_x_("\u0092", "!e%ì3ó\u001Eè");
			document._xxxxx_xx_x___x_x_xxx__x(document._____x__xx__xxx_x_xxx, text);
			// The base folder is the same one used to resolve file paths above.
			document._xx__x_x__xxx_xx____xx_(document._____x__xx__xxx_x_xxx, _x________xx_x_xxx____x.__x__x__xxx___xx_xxxx_xx(__x__xx__x____x_xx___x_x));
			Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_ renderer = Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_._x_____xx_x___xxxx___(document);
			renderer._x_xx__xxxxxxx_x____xx_ = __x____x____xx__x_xxx__._x_xx__xxxxxxx_x____xx_;
			renderer._x_xxxxxxx_xx__xxxxx__(____x___xx__xx_x____x(), false);
			string imagePath = _xx__xx__x_x_xxx_xx_x_x_._xx___xx____xxxx_______x._xxxxxxx_x_xxx_xxx_x___(_xxx_x__xx_xx__xxxxx_x_("¼rfiryG~T@Kh=:<", ""));
			// Renders at 400 by 400 and ignores progress. Completion may arrive off the UI thread,
			// so loading and showing the image are moved there with Application.Invoke.
			renderer._xxxxx__x_x_xx__x_x_x__(imagePath, 400, 400, 0, 1, 0, delegate (int progress, float elapsed)
			{
			}, delegate
			{
				Application.Invoke(delegate
				{
					Xwt.Drawing.Image image = _xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__.____xx__x__x___x_xxxxxxx(imagePath, -1, -1);
					_xx_x________xx_x__x__.____xxxxx_x_x_x__x_x(_x_x_xx___xxx__xx_, image, text, delegate
					{
						image.Dispose();
						__x____x____xx__x_xxx__._xx____xx__xx____x__xxx_();
					});
				}, true);
			});
		}
		/// <summary>
		/// The setting is copied into the field before the second call, which runs after it.
		/// </summary>
		internal void ApplySettings()
		{
			_xx_x______x__x___xxx___._x___xxx_xx_x_x_________ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___x_xx_xxxxx_xx_xxx_x;
			__x____x____xx__x_xxx__._xxxx_x_x___x_xxx_x__x_x();
		}
		/// <summary>
		/// Builds an HTML document from text with folder as its base. It doubles the renderer's
		/// current value of one property instead of setting it, then writes to outputPath and
		/// reports status. For example, 1 becomes 2.
		/// </summary>
		public static void RenderToFile(string text, string folder, string outputPath, int width, int height, int offset, byte options, out int status, float zoom, Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xx__xxxx__x__xxxxx_ settings)
		{
			var document = new Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_(Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.Html, false);
			document._xxxxx_xx_x___x_x_xxx__x(document._____x__xx__xxx_x_xxx, text);
			document._xx__x_x__xxx_xx____xx_(document._____x__xx__xxx_x_xxx, folder);
			Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_ renderer = Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_._x_____xx_x___xxxx___(document);
			renderer.____x_xx_x____x____x_xx *= 2f;
			renderer._x_xx__xxxxxxx_x____xx_ = zoom;
			renderer._x_xxxxxxx_xx__xxxxx__(settings, false);
			renderer._xxxxx__x_x_xx__x_x_x__(outputPath, width, height, offset, 1, options, out status, null);
		}
		/// <summary>
		/// Works like RenderToFile, except that the same property is set to pixelScale rather than
		/// doubled, and an SKImage is returned instead of a file being written.
		/// </summary>
		public static SKImage RenderToImage(string text, string folder, int width, int height, int offset, byte options, float zoom, float pixelScale, Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xx__xxxx__x__xxxxx_ settings)
		{
			var document = new Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_(Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.Html, false);
			document._xxxxx_xx_x___x_x_xxx__x(document._____x__xx__xxx_x_xxx, text);
			document._xx__x_x__xxx_xx____xx_(document._____x__xx__xxx_x_xxx, folder);
			Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_ renderer = Ixlerio._xxxx______x_xxxx_x_xxx.__xx_xxxxx___xxx_x_xxx_._x_____xx_x___xxxx___(document);
			renderer.____x_xx_x____x____x_xx = pixelScale;
			renderer._x_xx__xxxxxxx_x____xx_ = zoom;
			renderer._x_xxxxxxx_xx__xxxxx__(settings, false);
			return renderer.______x______xx__x___xxx(width, height, offset, 0f, options, false);
		}
	}
}
