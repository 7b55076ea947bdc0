/*
 * Handles drag-and-drop onto a notes text view and the previews shown for links in its text.
 * During a drag, the drag-over handler stores the hovered location, checks the data with the same
 * acceptance test the drop handler later uses, highlights a range and picks an action. The drop
 * handler adds the dropped files or package path through the manager and passes the new items on
 * to other editors. The link handler reads a Guid or a path from the link text, or renders the
 * URL, to build a preview. Static helpers render content to a file or to an SKImage.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio._x_xx_xx__x__x_x_x_xx_xxx;
using Ixlerio.______x__xx_xxxxx_xx_x;
using SkiaSharp;
using WelreLio.garvabex;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio._xxx_xx__x____x____.__xxxxx__x__xx_;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx;
using WelreLio.___xx__xxx____xx_xxx___._____x___xxx_x_x_x____x;
using _xx__xxxxx__x_xx__x___;
using _xx__xxxxx_xxx___xxxx_.__x_xxxx_;
using _xx__xxxxx_xxx___xxxx_.__xxxx_x___x_xx__xxxxx__;
using _xxx_x_xx_x__x__xxxx__x_;
using _xxx_x_xx_x__x__xxxx__x_.__xxx__x_xx__x__xx_x_;
using Xwt;
using Xwt.Drawing;
namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class __x____xx__xxxx___xxx_x_ : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Drop handler. It repeats the drag-over guard and the acceptance test, so a drop that
		/// drag-over would refuse returns false before anything is created.
		/// </summary>
		private bool _x_xxx_x_xxx_xx__x_xx_x(object data)
		{
			if (_xx_x_x_x__x_xxx__x__.___xx_x_x__xxxxxxxx || !__xxxxx_xx_xx_x_x_xx)
			{
				return false;
			}
			if (!_x_x__xx___xx_xxx_x___x(data, out _))
			{
				return false;
			}
			// The drop position is taken from the drag state rather than from the drop arguments.
			_x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_ dropPosition = __x_x____x__xx_x__xx_x_x._xx________xx__xxx___x__(true, DragDropAction.All);
			_xx__x_x__xx____xxxx_x_x packageLinkLocation = new _xx__x_x__xx____xxxx_x_x(_xxxxxx__xxxxxxx__xx__xx, ____xx_xxxx__x_xx___x___, __xxx_x__x____x___x___x.None);
			// Drag-over passes a range to this same call to highlight the target. Passing null
			// here resets that highlight before the items are added.
			_xx_x_x_x__x_xxx__x__._xx_x_x_x__x_x____x(null, null);
			// Direct cast: if _x___x__x_____x_xxxx__xx holds any other type, an
			// InvalidCastException is thrown.
			_x____xx_x_xx_xx_xxx_xx_ manager = (_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx;
			__x_x_x_xxxxxxx_x_xxx_x droppedItems = null;
			if (_x__xx_x____x____xx_x_x._x_x_x_xx__xxx__xx__xxxx(data))
			{
				// moveFiles comes from the drag data and is passed to the manager unchanged.
				string[] files = _x__xx_x____x____xx_x_x.__x_x__x___x_______xx_x(data, out bool moveFiles);
				droppedItems = manager.___x__x__xxxxx__x_xx_xxx((string)null, packageLinkLocation, _x____xx_x_xx_xx_xxx_xx_._x___x_______x_x_x_x_x(dropPosition, files), _xxxxx_x_x__xx_x_xxxxx.None, moveFiles, files);
			}
			else if (_x__xx_x____x____xx_x_x._xx_xxxx_xxx__xx_x___x_(data))
			{
				string path = _x__xx_x____x____xx_x_x._x__xxxx_xxxxx__xxxx__xx(data);
				// Repeats the package-file test that the acceptance check already applied to this
				// path.
				if (!Ixlerio.__x_x_xx___xx___xxxxx_._____xxx__xx_xx_xx___(path))
				{
					throw new Exception(_xx___x__x__x_xxxx_x__x("úÐÄ·ê²¹±Æ\u0082\u009A\u0097z*s}?B_[K2,4w?\u000BL\u0012\u000EõéìþðÁÅÆ\u0099·¯«»ü\u008A\u009EÑ\u0091s'o5Iqf", ""));
				}
				// A single package path gets its container from packageLinkLocation, while the
				// file-list branch passes null for it.
				droppedItems = manager.___x__x__xxxxx__x_xx_xxx(manager.____x__x_xx_xxx_xxx_x__(packageLinkLocation), _x____xx_x_xx_xx_xxx_xx_._x___x_______x_x_x_x_x(dropPosition, new string[] { path }), _xxxxx_x_x__xx_x_xxxxx.None, false, new string[] { path });
			}
			else
			{
				// Only the two data kinds handled above are accepted; any other kind throws.
				throw new Exception(_xx___x__x__x_xxxx_x__x("\u0014&*.-\u0001\u0008\u0006\u001Cä§êçóÓ\u008AÕÙË§í½µÂ¦\u0086\u0092\u008Ctdp~aF]GR 86\u001E\u0013\t\u00089\ráùóíÉÈÀ", "%xíµØí®©Õii"));
			}
			// The condition does not depend on the editor, so either every editor gets
			// droppedItems or none does.
			foreach (_x_xxxx___x__x_xxx__xx__ editor in __xx____x_x_xxx_x_x__xx_._x_x_xxxx_x_xxx__xx_x(manager._______x__xxx__xx_x_x__))
			{
				if (__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._____x____x_xx_xxxx_xx)
				{
					editor.___x_____x_xx_xx_x__xxx_._x__x_xxxxxxxx__x_x_xxx_(droppedItems);
				}
			}
			return true;
		}

		/// <summary>
		/// Chooses one of two messages using a fixed threshold of 50,000,000. For example,
		/// 60,000,000 takes the first branch (lookup index 1), while exactly 50,000,000 takes the
		/// second (index 2).
		/// </summary>
		public void _______x__x__x_x_____xxx(long size)
		{
			if (size > 50000000L)
			{
				__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("¼\u0096um|SyM_]Kn\u0006*19\u0007#\u001C\u0019\u0018ãÄçÏÍÆüÖÌ¢©", "\u001B\u008F\u001C,¨ÉK3\u000BeËUy~"), 0, false), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("ÚôÖÌÃòÚ¬¸¼¨Ï©\u008B\u0092\u0098aE~{FMfEi+$\u001E8\u0012\0\u000B", ""), 1, false));
			}
			else
			{
				__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("ÇÿãûÖé×Óµ§½ø\u009C\u0080\u008F\u0097\u009DHenqxmXfV/\u000B/';\u0006", "\n3È\u0083õ<ù¦e9{"), 0, false), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("<\u0016ôâýÐøÊÞÞÊ\u0091\u0087©°¾\u0086\u00A0\u009D\u0096\u0099cDgOMF|VL\")", "\u00AD°w\u009C83Ä\u009Aý"), 2, false));
			}
		}

		/// <summary>
		/// Passes all four arguments straight through to ___x___x_x_x__x_xxxx__x_.
		/// </summary>
		public void _xxx___xx_x_xxx__xx__xx_(Guid id, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ kind, string label, string value)
		{
			___x___x_x_x__x_xxxx__x_._x_____xxx________x_x__x(id, kind, label, value);
		}

		/// <summary>
		/// True only for a non-empty list in which every file passes the check. Null or empty gives
		/// false, and the first failing file stops the loop.
		/// </summary>
		private bool ___xxx__xx_xx__x_x_xx___(string[] files)
		{
			if (files == null || files.Length == 0)
			{
				return false;
			}
			string[] array = files;
			foreach (string file in array)
			{
				if (!Ixlerio.__x_x_xx___xx___xxxxx_.____x_x__x____xx__xx___x(file, out string _))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Shared acceptance test for drag-over and drop. It reads the location that drag-over
		/// stored in __x___x_xxx_x___xxxxx_x, so drag-over must run before it.
		/// </summary>
		private bool _x_x__xx___xx_xxx_x___x(object data, out bool isPackageFile)
		{
			bool result = false;
			isPackageFile = false;
			if (_x__xx_x____x____xx_x_x._x_x_x_xx__xxx__xx__xxxx(data))
			{
				// The move flag does not matter for acceptance, so it is discarded.
				string[] source = _x__xx_x____x____xx_x_x.__x_x__x___x_______xx_x(data, out bool _);
				// A list with at least one failing file is always accepted. A list whose files all
				// pass is accepted only when the value derived from the stored location differs
				// from ___xx_xxx_xx_x____xxx_.
				if (!___xxx__xx_xx__x_x_xx___(source) || _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(__x___x_xxx_x___xxxxx_x) != ___xx_xxx_xx_x____xxx_)
				{
					result = true;
				}
			}
			else if (_x__xx_x____x____xx_x_x._xx_xxxx_xxx__xx_x___x_(data))
			{
				string path = _x__xx_x____x____xx_x_x._x__xxxx_xxxxx__xxxx__xx(data);
				// isPackageFile is set even when the location comparison then rejects the drop.
				isPackageFile = Ixlerio.__x_x_xx___xx___xxxxx_._____xxx__xx_xx_xx___(path);
				if (isPackageFile && _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(__x___x_xxx_x___xxxxx_x) != ___xx_xxx_xx_x____xxx_)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Drag-over handler. It fills action on every path, including the rejecting ones, because
		/// it is an out parameter.
		/// </summary>
		private bool __x__xx_x__x_xx____x__x(object data, Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx location, float x, float y, out Ixlerio._x__x_x___x_xxx__x__xxx action)
		{
			if (_xx_x_x_x__x_xxx__x__.___xx_x_x__xxxxxxxx || !__xxxxx_xx_xx_x_x_xx)
			{
				action = Ixlerio._x__x_x___x_xxx__x__xxx._xx_xxxxxxx_x_x__x_x;
				return false;
			}
			// Stored before the acceptance test because that test reads this field, and the drop
			// handler later relies on it too.
			__x___x_xxx_x___xxxxx_x = location;
			if (!_x_x__xx___xx_xxx_x___x(data, out var isPackageFile))
			{
				action = Ixlerio._x__x_x___x_xxx__x__xxx._xx_xxxxxxx_x_x__x_x;
				return false;
			}
			_x__x___xxx_x__x____x_.__x_x__x___xxxx__xxx__xx(_x___x___xxx____xx__x, true, out var fromLocation, out var _);
			_x__x___xxx_x__x____x_.__x_x__x___xxxx__xxx__xx(___xx_xxx_xx_x____xxx_, true, out var toLocation, out var _);
			// The range end moves back by one in its first component and goes to zero in its
			// second. For example, a position with first component 12 becomes (11, 0).
			toLocation = new Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx(toLocation.____x____xxxxx_xxx__xxxx - 1, 0);
			_xx_x_x_x__x_xxx__x__._xx_x_x_x__x_x____x(null, new Ixlerio._x_x_xxxx______xx___x__x._xxxxx_xx______xxxxx_x(fromLocation, toLocation));
			if (isPackageFile)
			{
				action = Ixlerio._x__x_x___x_xxx__x__xxx._xx_____x___xxxx_x_xx;
			}
			else
			{
				DragDropAction dragDropAction = __x_x____x__xx_x__xx_x_x._xxxxxx__x_x__xx___x(!isPackageFile, DragDropAction.All);
				// The cast maps by numeric value, so it relies on both action types sharing their
				// values.
				action = (Ixlerio._x__x_x___x_xxx__x__xxx)dragDropAction;
			}
			return true;
		}

		/// <summary>
		/// Applies a link whose text holds a Guid. Nothing happens when no Guid is found.
		/// </summary>
		private void _xx__xx_xxx__x_x__x_(object sender, _xx_x___xx__x_x______ args)
		{
			Guid? id = ___x__xx__x_x__xxxx(args._x_x_x__x_x_x_x__x__x_x_);
			if (id.HasValue)
			{
				// int.Parse throws FormatException if the text is not an integer.
				int index = int.Parse(_x__x___xxx_x__x____x_._x__xx_xx___xx_x_xxxxx_(args.__x____xx__x___xxxx___xx));
				((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).__x_xxxxx___xx_xxx____xx(index, id.Value);
				_x__x___xxx_x__x____x_.__x_x__x___xxxx__xxx__xx(___xx_xxx_xx_x____xxx_, true, out var location, out var _);
				// Passing the same location as both ends leaves an empty range at that point.
				_xx_x_x_x__x_xxx__x__._xxx__x___xxx_xxx_xxx_x_(location, location, false);
				___x___x_x_x__x_xxxx__x_._xxx__x___x_xxxxx__xx_x(__x__x___xxx__xx__xxx_, ____xx_xxxx__x_xx___x___);
			}
		}

		/// <summary>
		/// Builds a marker from a prefix, the Thought kind name and a decoded suffix, then returns
		/// the Guid text that follows it up to a decoded terminator.
		/// </summary>
		private Guid? ___x__xx__x_x__xxxx(Ixlerio._x_x_xxxx______xx___x__x._xxxxx_xx______xxxxx_x range)
		{
			string a = __xx__xx_x_xx__x_x_x__x_._____xx__x__xxx_x___x_x + _xxx_x_x_xx______xxxx_x.Thought.ToString() + _xx___x__x__x_xxxx_x__x("Å", "\u0016úL\u008DY");
			string text = _x__x___xxx_x__x____x_.______x__x_x__xx_xx_____(range.___x__xx_xxx___xxx_xx__, range._xx__xxx__x_x__xxxxx___, false);
			int num = text.IndexOf(a);
			// A missing marker means the range does not hold a thought link.
			if (num == -1)
			{
				return null;
			}
			num += a.Length;
			string text2 = text.Substring(num);
			int num2 = text2.IndexOf(_xx___x__x__x_xxxx_x__x("\u0085", "æ&\u007F \u009FÈë\u001BUÕ#\\"));
			// If the terminator is absent, num2 is -1 and Remove throws. Malformed Guid text makes
			// Guid.Parse throw.
			return Guid.Parse(text2.Remove(num2));
		}

		/// <summary>
		/// Builds a preview, testing these cases in order: thought Guid, local path, name/value
		/// pair, and finally a rendered URL. Each close callback disposes its image and then calls
		/// _xxxx_xxxx____x____x___.
		/// </summary>
		private void _xx_x_xx__xx__x___x_x_xx(object sender, ___xxx_x_x__xx___x_____ args)
		{
			Guid? id = ___x__xx__x_x__xxxx(args.__x_xxxxx___x__xxxx);
			if (id.HasValue)
			{
				____x_______xxx_x_x__xxx thought = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).__xx_xxx_xxxxx__x_xxx___(id.Value);
				_x__xxx_xx_x__xxx_x_xx_ node = _x___x__x_____x_xxxx__xx._xxx_x__xx_xx_xxx_xx_xx_(thought);
				Image icon = __xxx__xxxxxx_xx_x_xxx.__x__xxxxx___xx_xx_xxx(node, 32);
				__x_x____x__xx_x__xx_x_x._xx_xx_____xx__xxx______(__xx__x_xx____x_xx___xx, node, icon, delegate
				{
					icon.Dispose();
					_xx_x_x_x__x_xxx__x__._xxxx_xxxx____x____x___();
				});
				return;
			}
			// Unlike the Guid lookup, this reads the range text with the flag set to true.
			string url = _x__x___xxx_x__x____x_.______x__x_x__xx_xx_____(args.__x_xxxxx___x__xxxx.___x__xx_xxx___xxx_xx__, args.__x_xxxxx___x__xxxx._xx__xxx__x_x__xxxxx___, true);
			if (____x_____x__xxx__x__.__xx____x____xxxx_x_x_(url, out string path))
			{
				// Path.Combine ignores the base folder when path is already rooted.
				path = Path.Combine(_x__x___xxx_x__x____x_._xx_xxxx____xxx_x_x_xxx_(___xx_xxx_xx_x____xxx_), path);
				// The path is cut at the first occurrence of a decoded marker.
				int index = path.IndexOf(_xx___x__x__x_xxxx_x__x("\u009D", ""));
				if (index != -1)
				{
					path = path.Remove(index);
				}
				Image image = null;
				// The image is loaded at its natural size (-1, -1) and shrunk to fit a 64-unit
				// box, and the full-size original is disposed. A load failure is logged with code
				// 530, leaving image null.
				try
				{
					if (File.Exists(path))
					{
						Image original = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(path, -1, -1);
						image = original.WithBoxSize(64d);
						original.Dispose();
					}
				}
				catch (Exception ex)
				{
					_x__x_x_x__xx__x_x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(_xx___x__x__x_xxxx_x__x("\u0097¡\u0083\u0082\u009E\u0081\u0095ke2nHNBP\u001C/%0<6\u0008\nT\u0012ïè÷ò¾ÃÃÁ\u009A¥º®±ý\u0085\u0085\u0096Ùez`f=BY]T`", "¬\"z\u0089µ)'"), path, _xx___x__x__x_xxxx_x__x(" \u0001", "\nÒ«\u0091û¿Áñ\u0094"), $"{ex}"), Array.Empty<object>()), 518);
				}
				// Falls back to an embedded resource when the file is missing or failed to load.
				if (image == null)
				{
					image = Image.FromResource(_xx___x__x__x_xxxx_x__x("çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u0019\u000E\u001A\u0005\u0001Qöãó", ""));
				}
				// Checked again, so a missing file is logged with code 530 and shows no preview,
				// even though a fallback image was made.
				if (File.Exists(path))
				{
					__x_x____x__xx_x__xx_x_x._xxxx___xx_xxxx__x___xx(__xx__x_xx____x_xx___xx, image, path, delegate
					{
						image.Dispose();
						_xx_x_x_x__x_xxx__x__._xxxx_xxxx____x____x___();
					});
					return;
				}
				_x__x_x_x__xx__x_x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx___x__x__x_xxxx_x__x("", "ÓÛq2{Yøß") + path, Array.Empty<object>()), 530);
				return;
			}
			if (____x_____x__xxx__x__._x___xxxxx_x__x_x_xx__(url, out string name, out string value))
			{
				Image icon = __xxx__xxxxxx_xx_x_xxx.___x__xx__x_xx_xxxxxxx_x(value, 32);
				__x_x____x__xx_x__xx_x_x.__xx_xxxx__xx_xxx___xx__(__xx__x_xx____x_xx___xx, icon, name, value, delegate
				{
					icon.Dispose();
					_xx_x_x_x__x_xxx__x__._xxxx_xxxx____x____x___();
				});
				return;
			}
			// Any remaining link is rendered as a 400 by 400 preview using the editor's zoom and
			// style.
			_x_____x__xx____x_____xx options = new _x_____x__xx____x_____xx(_xx_x___xxx_x_____xxxx__.Preview, false);
			// Appends a decoded suffix when the URL does not end with the tested text.
			if (!url.EndsWith(_xx___x__x__x_xxxx_x__x("ä", "ªÉ(RË9^'\u001F\u008E")))
			{
				url += _xx___x__x__x_xxxx_x__x("9", "âsmo1ÔT");
			}
			options._x__xxxxx__xxxxxx_x_xx__(options.__x___x__xx_xx_x_xx_x_, url);
			options._x_xx_xxx_x_x_x__xxxxxx(options.__x___x__xx_xx_x_xx_x_, _x__x___xxx_x__x____x_._xx_xxxx____xxx_x_x_xxx_(___xx_xxx_xx_x____xxx_));
			___xxx____xx_x___x____x_ renderer = ___xxx____xx_x___x____x_._xx_x_xx_x_x___x_x_xxx(options);
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx_xx__x_xx__x__xx_x___ = _xx_x_x_x__x_xxx__x__._xx_xx__x_xx__x__xx_x___;
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx___x___x___x____xx_xx(___xx_______x_xxxxxxx(), false);
			string imagePath = __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__._xx_xxxxx_x__x____xx_(_xx___x__x__x_xxxx_x__x("öË¡\u00A0©°¸·\u008F\u0089\u008C.w`r", ""));
			// Rendering completes asynchronously. The empty progress callback ignores progress,
			// and completion hops to the UI thread through Application.Invoke before loading the
			// image.
			renderer.____xxxx_xx__xxx_x_xx_(imagePath, 400, 400, 0, 1, (byte)0, (int progress, float fraction) => { }, () =>
			{
				Xwt.Application.Invoke(() =>
				{
					Image rendered = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(imagePath, -1, -1);
					__x_x____x__xx_x__xx_x_x.__xxx_xxx____xxx_x_x_xx_(__xx__x_xx____x_xx___xx, rendered, url, delegate
					{
						rendered.Dispose();
						_xx_x_x_x__x_xxx__x__._xxxx_xxxx____x____x___();
					});
				}, true);
			});
		}

		/// <summary>
		/// The setting is assigned first, so the following call runs with the new value in place.
		/// </summary>
		internal void _xx__x_x__xxxx__x_xxx_()
		{
			_xxxx__x__x__x__x__x__x._x__x_x___x___x____xxx_ = __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.___xx___xx____x_x__x__x;
			_xx_x_x_x__x_xxx__x__.___x_xxxx___xx_____xxx__();
		}

		/// <summary>
		/// Renders content to outputPath. Scale is set to twice the renderer's default value, and
		/// the number of bytes or items reported by the renderer comes back through written.
		/// </summary>
		public static void _xxx___x____x__x___xxx(string source, string location, string outputPath, int width, int height, int margin, byte format, out int written, float zoom, __x_xxxx_xx_xxxx_xx_x style)
		{
			_x_____x__xx____x_____xx options = new _x_____x__xx____x_____xx(_xx_x___xxx_x_____xxxx__.Preview, false);
			options._x__xxxxx__xxxxxx_x_xx__(options.__x___x__xx_xx_x_xx_x_, source);
			options._x_xx_xxx_x_x_x__xxxxxx(options.__x___x__xx_xx_x_xx_x_, location);
			___xxx____xx_x___x____x_ renderer = ___xxx____xx_x___x____x_._xx_x_xx_x_x___x_x_xxx(options);
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._x___x____x_xxxx___x_x = ((_xxx_xxx__x__xx_xx_x__xx)renderer)._x___x____x_xxxx___x_x * 2f;
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx_xx__x_xx__x__xx_x___ = zoom;
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx___x___x___x____xx_xx(style, false);
			renderer.____xxxx_xx__xxx_x_xx_(outputPath, width, height, margin, 1, format, out written, null);
		}

		/// <summary>
		/// Same setup as the file variant, except scale is taken as given rather than doubled, and
		/// the result is returned in memory.
		/// </summary>
		public static SKImage __x____x___x____x__xxx_x(string source, string location, int width, int height, int margin, byte format, float zoom, float scale, __x_xxxx_xx_xxxx_xx_x style)
		{
			_x_____x__xx____x_____xx options = new _x_____x__xx____x_____xx(_xx_x___xxx_x_____xxxx__.Preview, false);
			options._x__xxxxx__xxxxxx_x_xx__(options.__x___x__xx_xx_x_xx_x_, source);
			options._x_xx_xxx_x_x_x__xxxxxx(options.__x___x__xx_xx_x_xx_x_, location);
			___xxx____xx_x___x____x_ renderer = ___xxx____xx_x___x____x_._xx_x_xx_x_x___x_x_xxx(options);
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._x___x____x_xxxx___x_x = scale;
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx_xx__x_xx__x__xx_x___ = zoom;
			((_xxx_xxx__x__xx_xx_x__xx)renderer)._xx___x___x___x____xx_xx(style, false);
			return renderer.__x_xx____x____x_xxxxx_(width, height, margin, 0f, format, false);
		}

		/// <summary>
		/// Turns link text into a resolved link. Only text with exactly one regex match is handled;
		/// anything else returns null.
		/// </summary>
		private string _xx__x____xx__x___xx_xx(string text)
		{
			text = text.Replace(_xx___x__x__x_xxxx_x__x(")", "¸Êe\u008C[\u0006)Á«ÎH\u0006ÛÔ"), _xx___x__x__x_xxxx_x__x("\u0017", "\u0016â\u0087·Qm"));
			MatchCollection matchCollection = __x_xxx___xxxxx_xx__x__x.Matches(text);
			if (matchCollection.Count == 1)
			{
				string value = matchCollection[0].Groups[1].Value;
				string value2 = matchCollection[0].Groups[2].Value;
				// Group 1 must parse to a Guid, and that Guid plus group 2 must resolve to a
				// second Guid. If either step fails, the result is null.
				if (__x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_._xx__x___xx_xx_____xxxxx(value, out Guid result) && __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_.__x_xxxx__x_xx___xx_xx_x(result, value2, out Guid result2))
				{
					string value3 = matchCollection[0].Groups[4].Value;
					string value4 = matchCollection[0].Groups[5].Value;
					// Group 4 must be a valid Guid or Guid.Parse throws. It then becomes the start
					// of the URL, joined to group 5 by a decoded separator.
					Guid packageId = Guid.Parse(value3);
					string urlWithParameters = value3 + _xx___x__x__x_xxxx_x__x("ê", "æ\u009FèUÏQ") + value4;
					return __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__.___x____x__x____xxxx_x__(result2, packageId, urlWithParameters);
				}
			}
			return null;
		}
	}
}
