/*
 * Handles dropping files and links into a notes editor, hover previews for links found in the
 * editor text, and rendering a linked view to a file or an SKImage. The drag-over handler and the
 * drop handler share one acceptance check, so both apply the same rules. The drag-over handler
 * stores the drop location in a field before that check, because the check reads it. Hover
 * handling tries four cases in order: an embedded node id, a file path, a key path, and finally a
 * render command whose image is shown once rendering completes. Each preview popup disposes its
 * image and calls the same editor method when it closes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class ___x_x__xx_x___x_x__xxx_ : Xwt.VBox, Ixlerio._x_xxx__xxx___x_x.IIxlerioNotesEditor
	{
		/// <summary>
		/// Performs the drop and returns whether it was consumed. It returns false with no side
		/// effects when the first editor flag is set, the second flag is false, or the shared
		/// acceptance check rejects the data. Otherwise it calls the editor with two nulls, builds
		/// one attachment from either a file list or a single link URL, and offers it to the views
		/// from the lookup.
		/// </summary>
		private bool ___xx_xxxx__x_x___x_xx__(object data)
		{
			if (_x____xx_xxx__x_x_____._x__x_x__x__xx_x___xxx_x || __x__x__xxx__xxxxx__x__ == false)
			{
				return false;
			}
			WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx action;
			WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____ target;
			WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x attachment;
			// The isLink result is discarded here, because the branches below detect the data kind
			// again with the same tests the check uses.
			if (______x___xx_x_x___xxx__(data, out bool isLink) == false)
			{
				return false;
			}
			action = ___xx_xxxxx____x_x_x____._xxxx_x_xx__x____x__xx_x(true, Xwt.DragDropAction.All);
			// The target is built from two fields and the None option, and both kinds of
			// attachment share it.
			target = new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(__xx_x__xxxx__xxxxxxx__x, __xx___xx___x_x___x_x_x, WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.None);
			_x____xx_xxx__x_x_____.__x___x_x_x_xxxxx___xx__(null, null);
			attachment = null;
			if (_xxxx___x_x_x__xxx_xx_x.____x_xx_x__x_x__xx_xxx_(data))
			{
				// The moveFiles flag read from the data is forwarded unchanged to the builder,
				// together with the same file array used to compute the action.
				string[] files = _xxxx___x_x_x__xxx_xx_x.__xxxx_xxx_x___xx____x_(data, out bool moveFiles);
				attachment = _x_x_x__x_xxxxx______x_._xxx_x_x___xxxxx____x_x((string)null, target, _x_x_x__x_xxxxx______x_.__xxx_x__xxx_x__xx__xx(action, files), default(WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx), moveFiles, files);
			}
			else if (_xxxx___x_x_x__xxx_xx_x._x_x_x_x_xxx__x_xx_xxx_(data))
			{
				string url = _xxxx___x_x_x__xxx_xx_x._x_x_____x_xx___x_xx_xx_(data);
				// The acceptance check already required this same URL test to pass for link data,
				// so this throw runs only if the test disagrees with its earlier result.
				if (Ixlerio.__x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(url) == false)
				{
					throw new Exception(___xx_x___xxxxx___x_x_("õÍ×Â\u009D§ª¼ù\u008F\u0089\u0082\u008CÜfn2}RH^EY'j06\u007F\u0007\u0019\0\u001AááýòðÑ\u008CÄÒ¤¦ï¿©Ä\u0082\u0081Ù`(ZDQ", "n¾ø{*\u0014§Ñ~\u0097"));
				}
				attachment = _x_x_x__x_xxxxx______x_._xxx_x_x___xxxxx____x_x(_x_x_x__x_xxxxx______x_._x___xxx__x_x____xx_xx_x(target), _x_x_x__x_xxxxx______x_.__xxx_x__xxx_x__xx__xx(action, new string[] { url }), default(WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx), false, new string[] { url });
			}
			else
			{
				// The acceptance check returns false for data that is neither files nor a link, so
				// this branch is not reached after that check passed.
				throw new Exception(___xx_x___xxxxx___x_x_("ûÛÙ»º´»«\u0083\u0089Ô\u009Fqea8{GYU\u001B+'p\u0018(\0\u001E\u0001\u0013åíÌùðÔÇ×Í¥\u0083¼´»¬\u009A\u0094\u008Aasgzr", ""));
			}
			foreach (_x_xx_x_xx_x_x__x__xxxx view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx(_x_x_x__x_xxxxx______x_.__xxx____x_xx___x_xx_xx_))
			{
				// The flag is read on every iteration. When it is false, no view receives the
				// attachment, but the method still returns true.
				if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx)
				{
					view.__x__xxxxxxx__xxx__xxx_x._x_xx_x_x_x___x___x__xxx(attachment);
				}
			}
			return true;
		}

		/// <summary>
		/// Picks one of two messages by size. Only sizes strictly above 50,000,000 take the first
		/// branch, so exactly 50,000,000 shows the second message. Each message pairs two texts
		/// fetched with second arguments 0 and 1 in the large case, and 0 and 2 otherwise.
		/// </summary>
		public void _x_xxxx___x_x_x__x___x(long size)
		{
			if (size > 50000000L)
			{
				__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("ÞøêÀßöÞ¨¼\u00A0¤ó¥\u008F\u0096\u009CeAbwzAbAm/(\u00024.\u0004\u000F", "QêðcýxÝ°9"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("ÇÿãûÖé×Óµ§½ø\u009C\u0080\u008F\u0097\u009DHenqxmXfV/\u000B/';\u0006", "»Ðm\u008FùâÞ"), 1, false));
			}
			else
			{
				__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("WOSKFy'#%7-H,\u0010\u001FçíÙúÿÂÉúÉ\u0095§\u00A0\u009A¼\u0096\u008C\u0097", "_\u0019;ed!j;"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("WOSKFy'#%7-H,\u0010\u001FçíÙúÿÂÉúÉ\u0095§\u00A0\u009A¼\u0096\u008C\u0097", "8îo\u0082\u0084"), 2, false));
			}
		}

		/// <summary>
		/// Forwards all four arguments unchanged to the field's method and adds no checks of its
		/// own.
		/// </summary>
		public void __xx_x_xxx_x_xxx___x__x_(Guid id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ attachmentType, string name, string location)
		{
			__x__x_x_x____x_xxx__xxx.____xxxxx_____xx__x_xx__(id, attachmentType, name, location);
		}

		/// <summary>
		/// Returns true only for a non-empty array in which every path passes the relative-path
		/// test. A null or empty array returns false, the first failing path stops the loop, and
		/// the relative path produced by the test is discarded.
		/// </summary>
		private bool ______xxxxx_____xx____x_(string[] paths)
		{
			if (paths != null && paths.Length > 0)
			{
				foreach (var path in paths)
				{
					if (Ixlerio.__x_x_x_xx__x_xx__xxx._x____x___x______x__xx(path, out var relativePath) == false)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// File data is accepted when the paths fail the helper (one bad path, or an empty or null
		/// list), or when the value derived from the stored drop location differs from the other
		/// field. Files that all pass are therefore rejected only at that matching position. Link
		/// data needs the URL test to pass and the same location condition. isLink is set only for
		/// link data.
		/// </summary>
		private bool ______x___xx_x_x___xxx__(object data, out bool isLink)
		{
			bool accepted = false;
			isLink = false;
			if (_xxxx___x_x_x__xxx_xx_x.____x_xx_x__x_x__xx_xxx_(data))
			{
				var files = _xxxx___x_x_x__xxx_xx_x.__xxxx_xxx_x___xx____x_(data, out _);
				if ((______xxxxx_____xx____x_(files) == false) || __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(_x_x_xx_x__xx__x__x_xx_x) != ___xx__xxx__xx_x____xxx)
				{
					accepted = true;
				}
			}
			else if (_xxxx___x_x_x__xxx_xx_x._x_x_x_x_xxx__x_xx_xxx_(data))
			{
				string url = _xxxx___x_x_x__xxx_xx_x._x_x_____x_xx___x_xx_xx_(data);
				isLink = Ixlerio.__x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(url);
				if (isLink && __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(_x_x_xx_x__xx__x__x_xx_x) != ___xx__xxx__xx_x____xxx)
				{
					accepted = true;
				}
			}
			return accepted;
		}

		/// <summary>
		/// Drag-over handler that reports whether a drop is allowed and, through status, which
		/// action it would be. When it returns false, status is left at its default.
		/// </summary>
		private bool _x__xxx___xx_xxx_xx__(object data, Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ location, float x, float y, out Ixlerio._x_x_x__x__xxxx_x___ status)
		{
			if (_x____xx_xxx__x_x_____._x__x_x__x__xx_x___xxx_x || __x__x__xxx__xxxxx__x__ == false)
			{
				status = default;
				return false;
			}
			// The location must be stored before the acceptance check, since that check compares a
			// value derived from this field.
			_x_x_xx_x__xx__x__x_xx_x = location;
			if (______x___xx_x_x___xxx__(data, out var isLink) == false)
			{
				status = default;
				return false;
			}
			Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ sourceAddress, destAddress, unused;
			// Only the first out value of each call is used, and both calls write the second into
			// the same discard variable.
			__xx_xx_xx_xxxx_x_xxx._xx_____x__xxxx___x___x(_xxxx___xx___x_____x_x_x, true, out sourceAddress, out unused);
			__xx_xx_xx_xxxx_x_xxx._xx_____x__xxxx___x___x(___xx__xxx__xx_x____xxx, true, out destAddress, out unused);
			// Moves the destination back by one in its first component and sets the second to
			// zero; for example, (5, 7) becomes (4, 0).
			destAddress = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(destAddress._xxx_x__x_xx_xx_x_x_x_ - 1, 0);
			// Passes a range from the source address to the adjusted destination as the second
			// argument, where the drop handler passes null.
			_x____xx_xxx__x_x_____.__x___x_x_x_xxxxx___xx__(null, new Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_xxxxxxxxx__x_xx_(sourceAddress, destAddress));
			// Links always report Copy. For files the helper is called with !isLink, which is
			// always true on that branch.
			if (isLink)
			{
				status = Xwt.DragDropAction.Copy;
			}
			else
			{
				Xwt.DragDropAction action = ___xx_xxxxx____x_x_x____.__x__x_x___x__xxx__x_(!isLink, Xwt.DragDropAction.All);
				status = action;
			}
			return true;
		}

		/// <summary>
		/// Acts only when the item's text holds a node id. The index comes from int.Parse on text
		/// read from another argument member, so non-numeric text throws here.
		/// </summary>
		private void __x_xx___x___x__x__x_(object sender, Ixlerio._x_xxx__xxx___x_x._x_xxx_xxxx__x_xxx____xx args)
		{
			if (___x___x__xx_x_x_x__xxx_(args._____xxx__x__x____xxxxxx) is Guid nodeId)
			{
				var index = int.Parse(__xx_xx_xx_xxxx_x_xxx.___x_xxx___xx____x_xxx_x(args.__x______xx_x_x___x_x_xx));
				_x_x_x__x_xxxxx______x_._xx___x_____x_xxxxx__xxx(index, nodeId);
				Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ address, unused;
				__xx_xx_xx_xxxx_x_xxx._xx_____x__xxxx___x___x(___xx__xxx__xx_x____xxx, true, out address, out unused);
				// The same address is passed as both ends, together with false.
				_x____xx_xxx__x_x_____._x_xxx_xxxx_xxx_x_____x_(address, address, false);
				__x__x_x_x____x_xxx__xxx._xx__xxx_xx___xxx_______(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x);
			}
		}

		/// <summary>
		/// Builds a prefix from a constant, the name of the Thought value and a short suffix, then
		/// searches the item's text for it; null means the prefix is absent. The id runs from just
		/// after the prefix up to the first terminator string.
		/// </summary>
		private Guid? ___x___x__xx_x_x_x__xxx_(Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_xxxxxxxxx__x_xx_ item)
		{
			var prefix = WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx_x___x_x__xx____.___xxx_x_xx_xxxx_xx_xxxx._xxx_xxxx__x_xxx__xxx_ + WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.Thought.ToString() + ___xx_x___xxxxx___x_x_("F", "\u0016u");
			string text = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(item.__xx___x__x_xx_x_x__xxxx, item._x__x____x_xxx___xx__x__, false);
			var start = text.IndexOf(prefix);
			if (start == -1)
			{
				return null;
			}
			start += prefix.Length;
			var rest = text.Substring(start);
			int end = rest.IndexOf(___xx_x___xxxxx___x_x_("Ì", "·:»r\0\u0007Øú<"));
			// If the terminator is missing, IndexOf gives -1 and Remove throws. Guid.Parse also
			// throws on malformed id text.
			var idText = rest.Remove(end);
			var result = Guid.Parse(idText);
			return result;
		}

		/// <summary>
		/// Hover preview for a link. Each case returns after showing its popup, so only the first
		/// matching case applies.
		/// </summary>
		private void _x_xx___x_x___xxx_xxxx(object sender, Ixlerio._x_xxx__xxx___x_x._x__xx____xxx_x_xxxxxx args)
		{
			if (___x___x__xx_x_x_x__xxx_(args._xx__x_x_xxx_x__x__x_xxx) is Guid nodeId)
			{
				WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ thought = _x_x_x__x_xxxxx______x_._x_x_____xxx___x___x___(nodeId);
				// The node icon is requested at size 32, and the key-path case uses the same size.
				Xwt.Drawing.Image icon = _x_x_x___x__x_xx__xx__x.___xxx_xxxx_x_x______xx_(thought, 32);
				___xx_xxxxx____x_x_x____.____xxx_x_xxxxx_x__x__(___xxxxxxxx___x_x__xx__, thought, icon, delegate()
				{
					icon.Dispose();
					_x____xx_xxx__x_x_____._xxxx_____x___xx_x___xx();
				});
				return;
			}
			// The text is read with true as the third argument here, while the node-id lookup
			// reads it with false.
			string uri = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(args._xx__x_x_xxx_x__x__x_xxx.__xx___x__x_xx_x_x__xxxx, args._xx__x_x_xxx_x__x__x_xxx._x__x____x_xxx___xx__x__, true);
			if (Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___.___xxxxx__x_xx_x__x_xxx_(uri, out string path))
			{
				// The parsed path is treated as relative to the folder value derived from the same
				// field the drop check compares against.
				path = Path.Combine(__xx_xx_xx_xxxx_x_xxx.__x_x__x_x__x_xx__x_xx__(___xx__xxx__xx_x____xxx), path);
				// Everything from the first occurrence of the marker onward is dropped before the
				// file is checked.
				var cut = path.IndexOf(___xx_x___xxxxx___x_x_("\u0091", "[vuuvx"));
				if (cut != -1)
				{
					path = path.Remove(cut);
				}
				Xwt.Drawing.Image image = null;
				// Load failures are logged with code 506 and leave image null, so the fallback
				// below takes over.
				try
				{
					if (File.Exists(path))
					{
						var loadedImage = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___xxxxx_xx_xxxxx_x_x_(path, -1, -1);
						// WithBoxSize produces a separate 64-unit image, which is why the loaded
						// original can be disposed right after.
						image = loadedImage.WithBoxSize(64d);
						loadedImage.Dispose();
					}
				}
				catch (Exception ex)
				{
					_xx__x_xx_______x___xx_.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("\u008Af8o6Z\u001Fîø\u00A0\u008Bmrz{X:LOW]\u001A6kv}Fnz\u001E\t\u001B\u0004\u000BWj\u001CS9:KDR\u001A\u0001\u0006\u001C\b\u001B\0?kw|\t\x00005'(>» I-,Wjá¢»\u001Dq}", "\u001B\u001Ezi\u008A") + path + ___xx_x___xxxxx___x_x_("#\0", "%AÐÄ·\u0017±å$") + string.Format("{0}", ex), Array.Empty<object>()), 506);
				}
				if (image == null)
				{
					// The resource image stands in when the file could not be loaded.
					image = Xwt.Drawing.Image.FromResource(___xx_x___xxxxx___x_x_("mv~81\u001C\r\u0006\f\u0019\0\u0014\u0017\u001A\n\f\u0005\u0014½ÀÇÝî4öØ\u0090", "Î-´\u0017(\u0016"));
				}
				// The popup appears only for an existing file; a missing file logs code 518 and
				// shows nothing.
				if (File.Exists(path))
				{
					___xx_xxxxx____x_x_x____.___xx_x__xx___xxxxx___x_(___xxxxxxxx___x_x__xx__, image, path, delegate()
					{
						image.Dispose();
						_x____xx_xxx__x_x_____._xxxx_____x___xx_x___xx();
					});
					return;
				}
				_xx__x_xx_______x___xx_.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("&\u0011\u0013ëùû÷Ç\u0087ÊÇÝ¤ê¢¬¾\u0094\u0099ÔÖ#lxtz\u0006I[^1i>8*E\t\u000B\u0013òü¯", "\u00ADÞiyy\u000C¥hÀ½h\u000E") + path, Array.Empty<object>()), 518);
				return;
			}
			if (Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___.____x_x_xx_____xxxxx___(uri, out string key, out string keyPath))
			{
				Xwt.Drawing.Image icon = _x_x_x___x__x_xx__xx__x.___x_xxx_xxxxxxx_xxxx_x(keyPath, 32);
				___xx_xxxxx____x_x_x____.___x__xx_x___xx_x___x(___xxxxxxxx___x_x__xx__, icon, key, keyPath, delegate()
				{
					icon.Dispose();
					_x____xx_xxx__x_x_____._xxxx_____x___xx_x___xx();
				});
				return;
			}
			var command = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___xxx_xx_xxx_xx____(Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.Render, false);
			// Ensures the URI ends with the suffix string before it is given to the render
			// command.
			if (uri.EndsWith(___xx_x___xxxxx___x_x_("Â", "uÎþ")) == false)
			{
				uri += ___xx_x___xxxxx___x_x_("³", "ïBwE&\u0016x");
			}
			command._xx_x_xx__xx_xx_xx_x____(command.__xxxxxxxx__x______xx___, uri);
			command._x__xxx__xxxx_x__xxxx__(command.__xxxxxxxx__x______xx___, __xx_xx_xx_xxxx_x_xxx.__x_x__x_x__x_xx__x_xx__(___xx__xxx__xx_x____xxx));
			Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_ cmdBatch = Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_._x__x_xx_xx__x__xxxxxxxx(command);
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._xx_xx_x_x____x_x___x_x = _x____xx_xxx__x_x_____._xx_xx_x_x____x_x___x_x;
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._____xx__xx_x__x___x_xx_(_xx___xxx_xx_x____x_x__(), false);
			string imagePath = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._x_x__xxx__xx___x_x_x_(___xx_x___xxxxx___x_x_("", ""));
			// Renders at 400 by 400 with zero margin and ignores progress. The completion callback
			// uses Xwt.Application.Invoke to load the output image before building the popup.
			cmdBatch._____xx_x_xx___xx__xxxx(imagePath, 400, 400, 0, 1, 0, delegate(int step, float progress)
			{
			}, delegate()
			{
				Xwt.Application.Invoke(delegate()
				{
					Xwt.Drawing.Image image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___xxxxx_xx_xxxxx_x_x_(imagePath, -1, -1);
					___xx_xxxxx____x_x_x____.___x__x_x_x_x__xxx__xxx_(___xxxxxxxx___x_x__xx__, image, uri, delegate()
					{
						image.Dispose();
						_x____xx_xxx__x_x_____._xxxx_____x___xx_x___xx();
					});
				}, true);
			});
		}

		internal void __xxxx______x__xx_x__()
		{
			// The flag is copied before the editor call, so that call sees the current value.
			______xxxx__x___xx___x__.__xx____xx_x____xx_xx_x_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx__xx_x_xx_xxx_x;
			_x____xx_xxx__x_x_____._____x_xxx_x_x____xx___x();
		}

		/// <summary>
		/// Static render straight to outputPath, with the outcome written to result. The batch's
		/// existing factor is doubled rather than replaced, and scale and mode are applied before
		/// rendering.
		/// </summary>
		public static void __x__xxxxxxxx___xx__xx_x(string uri, string folder, string outputPath, int width, int height, int margin, byte format, out int result, float scale, Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x mode)
		{
			var command = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___xxx_xx_xxx_xx____(Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.Render, false);
			command._xx_x_xx__xx_xx_xx_x____(command.__xxxxxxxx__x______xx___, uri);
			command._x__xxx__xxxx_x__xxxx__(command.__xxxxxxxx__x______xx___, folder);
			Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_ cmdBatch = Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_._x__x_xx_xx__x__xxxxxxxx(command);
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch).____xxxx_x_x___xxx__x_x = ((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch).____xxxx_x_x___xxx__x_x * 2f;
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._xx_xx_x_x____x_x___x_x = scale;
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._____xx__xx_x__x___x_xx_(mode, false);
			cmdBatch._____xx_x_xx___xx__xxxx(outputPath, width, height, margin, 1, format, out result, null);
		}

		/// <summary>
		/// Same setup as the file render, except that factor replaces the batch value instead of
		/// doubling it and the image is returned in memory with 0 passed as the fourth argument.
		/// </summary>
		public static SkiaSharp.SKImage _x____x__xxxx_x__x_xx_(string uri, string folder, int width, int height, int margin, byte format, float scale, float factor, Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x mode)
		{
			var command = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___xxx_xx_xxx_xx____(Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.Render, false);
			command._xx_x_xx__xx_xx_xx_x____(command.__xxxxxxxx__x______xx___, uri);
			command._x__xxx__xxxx_x__xxxx__(command.__xxxxxxxx__x______xx___, folder);
			Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_ cmdBatch = Ixlerio._x_xxx__xxx___x_x.__xxx_x_x_____x_xx___x_._x__x_xx_xx__x__xxxxxxxx(command);
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch).____xxxx_x_x___xxx__x_x = factor;
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._xx_xx_x_x____x_x___x_x = scale;
			((Ixlerio._x_xxx__xxx___x_x.__xxxx_x_xx___xxx_x_)cmdBatch)._____xx__xx_x__x___x_xx_(mode, false);
			return cmdBatch._x_xxx___x______x_xxx_x(width, height, margin, 0f, format, false);
		}

		/// <summary>
		/// Replaces one string with another, then requires exactly one regex match; zero or several
		/// matches return null. Groups 1 and 2 resolve viewerKey and then thoughtId, and both
		/// lookups must succeed. Group 4 must parse as a Guid, and it is joined with group 5 by a
		/// separator to form the key.
		/// </summary>
		private string __xx__xx__xxx_xx__x_x_x(string path00)
		{
			path00 = path00.Replace(___xx_x___xxxxx___x_x_("k", "\u0016\u0004¦v®0PÓg"), ___xx_x___xxxxx___x_x_("à", "\u0084\u001Bû4ây"));
			MatchCollection fGuids = __xx__xxx_xxx_x_xx_x_x_.Matches(path00);
			Guid viewerKey = default, thoughtId = default;
			if (fGuids.Count == 1)
			{
				var path0 = fGuids[0].Groups[1].Value;
				var pathlsKey = fGuids[0].Groups[2].Value;
				if (__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_x_x___x___xxx_xxxx(path0, ref viewerKey)
					&& __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._xx___xx_xxx___x_x___xx(viewerKey, pathlsKey, ref thoughtId))
				{
					var sourceAddressString = fGuids[0].Groups[4].Value;
					var logicalKey = fGuids[0].Groups[5].Value;
					var destBrain = Guid.Parse(sourceAddressString);
					var thekey = sourceAddressString + ___xx_x___xxxxx___x_x_("V", "uB7\u0089B\u0007") + logicalKey;
					return __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._xx__x__xx______xxxxx___(thoughtId, destBrain, thekey);
				}
			}
			return null;
		}
	}
}
