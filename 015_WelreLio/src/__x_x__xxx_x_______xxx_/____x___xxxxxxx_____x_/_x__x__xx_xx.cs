/*
 * Defines a set of attribute-tagged command classes, identified by strings such as "Pdf.FitPage"
 * and "Attachment.RenameAttachment", that override hooks of unshown base classes. The Pdf commands
 * flip or set flags on a shared static object and report those same flags back from their check
 * overrides. The rename command opens one dialog whose callback either renames the selected item
 * or changes its label. It can place that dialog next to an editor, next to the item's on-screen
 * location, or at the mouse. The show-in-folder and template commands check the file system before
 * they act, and the file ends with one command that runs an updater. Each of three classes has its
 * own private copy of DecodeString, which turns key-scrambled literals into text before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_x___x_x_x__xx_x_x;
using WelreLio._x__x__xx_______xxxxx__x._x_xxxx_x______;
using WelreLio._x__x__xx_______xxxxx__x._x_x_xx_xx_x__x__;
using WelreLio._x__x__xx_______xxxxx__x._x_x_x_xx_xxxx_xx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x_x_x___x___x_xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;

using ___x_____x____xxxxx_xxx = WelreLio._x__x_x_xx____xxxx_xxxxx._x_____x_xx_xx___x___.__x____x_xxxxx_xx__x__x;
using _____x______xx______xxxx = WelreLio._x__x_x_xx____xxxx_xxxxx.__xxx_x_x__x_x_xx;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_
{	
	[___xxxx___xx_x_xx_x__x("Pdf.FitPage")]
	public class ___xx_xx_xx____x_x__x : ____xxx_xxx_x__xxxx_xxx
	{
		/// <summary>
		/// Sets the shared flag to true and also stores a fixed enum value in a nested property, so
		/// both pieces of state change together on every run.
		/// </summary>
		protected override void __xxxx__x___x_xx___xx_(_x____x____xx_x_xx_x_x_ context)
		{
			___x__xxx__xx__x__xx_xx.___xxx____xxx___xxxx___x = true;
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___________x__xx____xxxx = __x____xx__x_xxxx____x_._xxx_x_xxx_xxxxx___xx_x;
		}
		
		/// <summary>
		/// Reports the flag set above, and reports false when the shared object is null, so the
		/// check never dereferences a missing object.
		/// </summary>
		public override bool _x_xxxxx___xxx_xxxx_____(_x____x____xx_x_xx_x_x_ context)
		{
			return ___x__xxx__xx__x__xx_xx != null && 
				___x__xxx__xx__x__xx_xx.___xxx____xxx___xxxx___x;
		}
		
		/// <summary>
		/// Ties this override and the two property overrides below to Windows only, through
		/// PlatformInfo.IsWindows.
		/// </summary>
		public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context)
		{
			return global::WelreLio.Common.PlatformInfo.IsWindows;
		}

		public override bool ___xx___x__xx_xx_x__xxx { get { return global::WelreLio.Common.PlatformInfo.IsWindows; } }
		public override bool __xx_x__x_x____x__xx___x { get { return global::WelreLio.Common.PlatformInfo.IsWindows; } }
	}

	[___xxxx___xx_x_xx_x__x("Pdf.FitWidth")]
	public class _x__xxxx_xx___xx__xx_xx_ : ____xxx_xxx_x__xxxx_xxx
	{
		/// <summary>
		/// Follows the same pattern as the class above, with a different flag and a different enum
		/// value, and with no platform restrictions.
		/// </summary>
		protected override void __xxxx__x___x_xx___xx_(_x____x____xx_x_xx_x_x_ context)
		{
			___x__xxx__xx__x__xx_xx._x__xxxxxx_x___xx__xx_x = true;
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___________x__xx____xxxx = __x____xx__x_xxxx____x_.______x_xxx__xxx_xxxx__;
		}
		
		public override bool _x_xxxxx___xxx_xxxx_____(_x____x____xx_x_xx_x_x_ context)
		{
			return ___x__xxx__xx__x__xx_xx != null && 
				___x__xxx__xx__x__xx_xx._x__xxxxxx_x___xx__xx_x;
		}
	}

	[___xxxx___xx_x_xx_x__x("Pdf.Thumbnails")]
	public class __x___xx__x_x_x___x_x__ : ____xxx_xxx_x__xxxx_xxx
	{
		protected override void __xxxx__x___x_xx___xx_(_x____x____xx_x_xx_x_x_ context)
		{
			// Toggles the flag rather than setting it, so two runs return it to where it started,
			// and the next line copies the new value into the nested property.
			___x__xxx__xx__x__xx_xx._x__xxxxxx_x__xx______ = !___x__xxx__xx__x__xx_xx._x__xxxxxx_x__xx______;
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.____x_x__xxx_xx_x___x__ = 
				___x__xxx__xx__x__xx_xx._x__xxxxxx_x__xx______;
		}
		
		public override bool _x_xxxxx___xxx_xxxx_____(_x____x____xx_x_xx_x_x_ context)
		{
			return ___x__xxx__xx__x__xx_xx != null && ___x__xxx__xx__x__xx_xx._x__xxxxxx_x__xx______;
		}
	}

	[___xxxx___xx_x_xx_x__x("Pdf.Find")]
	public class ___x__xxx_____________x : ____xxx_xxx_x__xxxx_xxx
	{
		protected override void __xxxx__x___x_xx___xx_(_x____x____xx_x_xx_x_x_ context)
		{
			// Toggles the flag on a different static object; the check below reads the same flag,
			// so it reports the state that results from the last toggle.
			___x__xxxxx___xx_xx_x__x.___x__x__x___xxxx__x_x__ = !___x__xxxxx___xx_xx_x__x.___x__x__x___xxxx__x_x__;
		}
		
		public override bool _x_xxxxx___xxx_xxxx_____(_x____x____xx_x_xx_x_x_ context)
		{
			return ___x__xxxxx___xx_xx_x__x != null && ___x__xxxxx___xx_xx_x__x.___x__x__x___xxxx__x_x__;
		}
	}

	/// <summary>
	/// Derives from the rename command and keeps its behaviour, but its first override always
	/// returns true and both of its property overrides always return false.
	/// </summary>
	[___xxxx___xx_x_xx_x__x("Attachment.RenameAttachmentToolbar")]
	public class ___xxxx______xxx__xxx__x : _xx__x___x__x__xx____x__
	{
		public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context)
		{
			return true;
		}
		
		public override bool ___xx___x__xx_xx_x__xxx { get { return false; } }
		public override bool __xx_x__x_x____x__xx___x { get { return false; } }
	}

	[___xxxx___xx_x_xx_x__x("Attachment.RenameAttachment")]
	public class _xx__x___x__x__xx____x__ : _xxx__x_____x_xxx___x__
	{
		/// <summary>
		/// Selects which text the shared dialog edits: the first member edits the item's name, and
		/// the second edits its label.
		/// </summary>
		public enum __xxx____x____x__xx_x__
		{
			___xxx_xx__xxxx______x__,
			______xxxxxxx_x___x_x__
		}
		
		/// <summary>
		/// Allows the command only while the inherited flag is set and exactly one item is
		/// selected, so the Execute hook can safely read element 0.
		/// </summary>
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			return ___xx_xxx____x___x___xx && 
				__x____xxxx_x_x_________.Count == 1;
		}
		
		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			var attachment = __x____xxxx_x_x_________[0];

			// When an editor is found for the item, the editor-relative overload places the dialog
			// and this method returns early.
			var editor = ___xxxx___xx_x_x__xx__x(attachment);
			if (editor != null)
			{
				__xx_xx__xxxx__x_x_xx_xx(editor, attachment, __xxx____x____x__xx_x__.___xxx_xx__xxxx______x__);
				return;
			}

			// Without an editor, the method uses the item's location only when both static objects
			// exist; otherwise it does nothing.
			if (___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_ != null && _x_x_____xx_xxxx__x__xx_._____x_x_x_xx_xx__xx__x != null)
			{
				Point? attachmentLocation = _x_x_____xx_xxxx__x__xx_._____x_x_x_xx_xx__xx__x._x_xx_xx_x__xxxx__xx__x_(attachment._xxxx_____x__x__x__x___);

				if (attachmentLocation.HasValue)
				{
					// Shifts the dialog 10 right and 12 up from the item, so an item at (200,300)
					// gives a dialog at (210,288), with no centering applied.
					var dialogLocation = new Point(attachmentLocation.Value.X + 10, attachmentLocation.Value.Y - 12);

					__xx_xx__xxxx__x_x_xx_xx(_x_x_____xx_xxxx__x__xx_._____x_x_x_xx_xx__xx__x._x_x__xx_x_x__x_____x___, attachment, __xxx____x____x__xx_x__.___xxx_xx__xxxx______x__, dialogLocation, false);
					return;
				}

				//we want to position the dialog near the mouse
				__xx_xx__xxxx__x_x_xx_xx((Widget)_x_x_____xx_xxxx__x__xx_._xx___xx__x_xxxxxx_x__xx, attachment, __xxx____x____x__xx_x__.___xxx_xx__xxxx______x__, 
					Desktop.MouseLocation, true);
			}
		}
		
		/// <summary>
		/// Works out a screen point and then defers to the main overload. With an editor, the point
		/// comes from a helper and is shifted by (+34,-10), and the second mode adds 20 to Y:
		/// (100,50) becomes (134,40), or (134,60) in the second mode. Without an editor, it uses
		/// the mouse position and centers the dialog.
		/// </summary>
		public static void __xx_xx__xxxx__x_x_xx_xx(_x_x_xx__x__x_xxx__xx_x editor
			, WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x attachment
			, _xx__x___x__x__xx____x__.__xxx____x____x__xx_x__ mode)
		{
			Point location;
			if (editor != null)
			{
				location = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx_x_x__x_xxx_____xxx_x(editor);
				location.X += 34;
				location.Y -= 10;
				if (mode == _xx__x___x__x__xx____x__.__xxx____x____x__xx_x__.______xxxxxxx_x___x_x__)
				{
					location.Y += 20;
				}
			}
			else
			{
				location = Desktop.MouseLocation;
			}
			
			var center = editor == null;
			__xx_xx__xxxx__x_x_xx_xx((Widget)editor, attachment, mode, location, center);
		}
		
		public static void __xx_xx__xxxx__x_x_xx_xx(Widget parent, 
			WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x attachment, 
			_xx__x___x__x__xx____x__.__xxx____x____x__xx_x__ mode, 
			Point location, 
			bool center)
		{
			// These locals start as null and are assigned only inside the rename callback, which
			// reads them after assigning them.
			List<___x_____x____xxxxx_xxx> links = null;
			List<_x__xx__xxx_xxxxxx___x> otherLinks = null;

			_xxx_______x_________x__ dlg;
			var index = -1;

			if (mode == __xxx____x____x__xx_x__.___xxx_xx__xxxx______x__)
			{
				dlg = new _xxx_______x_________x__(parent, newName =>
				{
					// An unchanged name does nothing, so confirming the dialog without edits makes
					// no calls.
					if (newName != attachment.____xx___x_xx_x__xx_xx_)
					{
						WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ result;
						// Only kinds other than WebLink go through the sanitizer; when the
						// sanitized text differs from what was typed, the method shows a two-part
						// translated message and returns without renaming.
						if (attachment.___xxx___xx_xxxxxx__xx_ 
							!= WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.WebLink)
						{
							var sanitizedName = WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._x____xxx__xxx___x____xx(newName, false, true);
							if (newName != sanitizedName)
							{
								_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
									WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
										DecodeString("¾c}q^pQITH(<6x\u0008\n\u0018\u0013\u001FåÄæôîÂÉÅÝÍµ\u009Aµ©\u008C\u0080\u009E\u0090", "JÒ1¬À\u00023\u008C?"), 
										0,
										false), 
									WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
										DecodeString("Npl~oC@^%;9#'K9\u001D\tàîêÕõÅÙÓÚ´¢¼¦\u008B\u0082\u0098\u009F\u0091n`", "¡Qn¨"), 
										1,
										false));
								return;
							}
						}

						// Collects both kinds of linked objects from the item's path before the
						// rename call, while that path still holds the value it had before the
						// call.
						links = 
							___x_____x____xxxxx_xxx.__xxxx_xxx_____xx_xxx_(attachment.__xx__xxx__x_______xx__);
						otherLinks = 
							_x__xx__xxx_xxxxxx___x.
							__x_xxxxx__x_____xx_x_xx(attachment.__xx__xxx__x_______xx__);
						
						// When the static handler is set, the rename goes through it; otherwise it
						// goes through the other object, which takes its arguments in the opposite
						// order.
						if (_xxx__x_____x_xxx___x__._xx_x_x_xx_xxx_xx___ != null)
						{
							result = _xxx__x_____x_xxx___x__._xx_x_x_xx_xxx_xx___.__x_____x_x____x_xxxx(
								attachment._xxxx_____x__x__x__x___, newName);
						}
						else
						{
							result = _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._x_xx_x_xxxxx__x_x__xx__(
								newName, attachment._xxxx_____x__x__x__x___);
						}

						// When the result's check returns true, the method shows the result's
						// first error, then calls a method on each link collected before the
						// rename, passing the item's path as it reads after the call.
						if (((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__>)result).__xx_xx_xx__x___x_____x_())
						{
							_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
								WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", ""), 0, false),
								((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__>)result).Errors[0]);
							foreach (var link in links)
							{
								link._x____x_xxxxx_xx__x__x(attachment.__xx__xxx__x_______xx__);
							}

							foreach (var otherLink in otherLinks)
							{
								otherLink._x_xxx__x_x__xxx_x__xxxx(attachment.__xx__xxx__x_______xx__);
							}
						}
					}
				}, attachment.____xx___x_xx_x__xx_xx_, null, 150);

				// For the four file kinds, the dialog's index is the last position of a decoded
				// one-character string in the name; when that text is not found, or for any other
				// kind, the next step uses the full length.
				if (attachment.___xxx___xx_xxxxxx__xx_
					== WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.ExternalFile
					|| attachment.___xxx___xx_xxxxxx__xx_
					== WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.InternalFile
					|| attachment.___xxx___xx_xxxxxx__xx_
					== WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.ExternalFileShortcut
					|| attachment.___xxx___xx_xxxxxx__xx_
					== WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.InternalFileShortcut)
				{
					index = attachment.____xx___x_xx_x__xx_xx_.LastIndexOf(
						DecodeString("\u0018", "Ùþpì]%\u000BhÐÃ\u0014\u0095,µ"));
				}

				if (index == -1)
				{
					index = attachment.____xx___x_xx_x__xx_xx_.Length;
				}
			}
			else
			{
				dlg = new _xxx_______x_________x__(parent, newLabel =>
				{
					if (newLabel != attachment.___x__x__x__xxx_xx_x_x_x)
					{
						// In label mode, the static handler takes priority and the return stops
						// the fallback call; an unchanged label makes no call.
						if (_xxx__x_____x_xxx___x__._xx_x_x_xx_xxx_xx___ != null)
						{
							_xxx__x_____x_xxx___x__._xx_x_x_xx_xxx_xx___.__xx_x____xxx__x_x(
								attachment._xxxx_____x__x__x__x___,
								attachment.___xxx___xx_xxxxxx__xx_, newLabel);
							return;
						}
						
						_x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._xx_x___xx_xxx_x____x_x_
							(newLabel, attachment.___xxx___xx_xxxxxx__xx_, 
							attachment._xxxx_____x__x__x__x___);
					}
				}, attachment.___x__x__x__xxx_xx_x_x_x, null, 1024);
				
				index = attachment.___x__x__x__xxx_xx_x_x_x.Length;
			}

			// Centering subtracts half the dialog's size: a 300×120 dialog at (500,400) is placed
			// at (350,340).
			if (center)
			{
				location.X -= ((WindowFrame)dlg).Width / 2;
				location.Y -= ((WindowFrame)dlg).Height / 2;
			}
			
			((WindowFrame)dlg).Location = location;
			// Passes the Screen of a static object's window frame to the dialog before it is
			// shown.
			dlg.__x_xxx_x__xxxx__x_xxx_x(((WindowFrame)___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx).Screen);

			((WindowFrame)dlg).Show();
			// Runs after Show with start 0 and the index computed above, so in name mode for file
			// kinds it stops at the found position rather than the end.
			dlg._xx___x_x_xx__xx_xx_____(0, index);
		}

		/// <summary>
		/// Unscrambles a literal. The seed is the sum of the key's first four characters, and
		/// character i is XORed with (seed + 7·i) % 255, because % binds tighter than ^. With a
		/// seed of 100, character 0 uses 100, character 1 uses 107 and character 37 uses 104. A key
		/// shorter than four characters throws IndexOutOfRangeException.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	/// <summary>
	/// Mirrors the rename toolbar class: it inherits show-in-folder behaviour, but its first
	/// override always returns true and both of its properties always return false.
	/// </summary>
	[___xxxx___xx_x_xx_x__x("Attachment.ShowInFolderToolbar")]
	public class __x_xx_xx_xx_xx___x_xxx_ : _xx_xx_xxx_xx_x_x___x__
	{
		public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context)
		{
			return true;
		}
		
		public override bool ___xx___x__xx_xx_x__xxx { get { return false; } }
		public override bool __xx_x__x_x____x__xx___x { get { return false; } }
	}

	[___xxxx___xx_x_xx_x__x("Attachment.ShowInFolder")]
	public class _xx_xx_xxx_xx_x_x___x__ : _xxx__x_____x_xxx___x__
	{
		/// <summary>
		/// Needs both the inherited flag and exactly one selected item, which guards the [0] access
		/// in Execute; the check below uses only the flag.
		/// </summary>
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			return _xx_xxx___x____x_____x__ && 
				__x____xxxx_x_x_________.Count == 1;
		}
		
		public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context)
		{
			return _xx_xxx___x____x_____x__;
		}

		public override string ___x__x__xxxxx_xx_xxxxx
		{
			get
			{
				// Builds the text from two decoded pieces around an inherited value, and chooses
				// different pieces on Mac.
				if (global::WelreLio.Common.PlatformInfo.IsMac)
				{
					return DecodeString("", "r]{\u008Cc\u0082N1Eæ") + __xxx___xx_xxx__xx___x__ + DecodeString("÷â×Þ", "%D\\â¶.]\u009C");
				}
				return DecodeString("", "") + __xxx___xx_xxx__xx___x__ + DecodeString("×Øÿó", "¡\n\u0006ÖJ£\u007F");
			}
		}
		
		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			var attachment = __x____xxxx_x_x_________[0];
			
			// Accepts either a file or a directory at the item's path; when neither exists, the
			// method shows a translated two-part message instead of calling the helper.
			if (File.Exists(attachment.__xx__xxx__x_______xx__) ||
				Directory.Exists(attachment.__xx__xxx__x_______xx__))
			{
				_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx_x_xxxx__x_x__x____xx(attachment.__xx__xxx__x_______xx__);
			}
			else
			{
				_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
					WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "Ô¬\u0090Có¯\u0085.}#t"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
						DecodeString("ÐÁØÁØ§¢à\u0094¨\u0097\u008B\u0092\u0090mb`a2`K_VP2\u0002$>\u000C$\u0019\u0004\rìâôÜÈÄÊ", "Â§\u0087«\u0099>\u0019EW&ôå¾"), 
						1,
						false));
			}
		}

		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[___xxxx___xx_x_xx_x__x("Attachment.TemplateInfo")]
	public class _x___x______xxx_xxx____x : _x_x_____xx_xxxx__x__xx_
	{
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			return _x_x__x_xx_xx_xx__xx.___x__xx____x_x_xx____;
		}
		
		/// <summary>
		/// Shows a prompt with two translated options and acts only when the returned text equals
		/// the first option, so cancelling or any other result does nothing.
		/// </summary>
		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			var openFolderOption = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString(
				"wI7>>6q?\u0008\u0007", "u\u009Cv¬½ïíÓ"), 0, false);
			var cancelOption = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString(
				"F~fmOI\0{S", ""), 0, false);
			if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
				WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString(
					"ò×Ñ²¨º¯´\u0080\u0095\u0080ÐGip5vL]GR$86)'\u0007\u0003\u0012\u0018öÂüÿÏóÇÁÐ¦", "a5HÒµüû×.S"), 
					0, false),
				WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0091Ò²>"), 0, false), 
				new[] { openFolderOption, cancelOption }) == openFolderOption)
			{
				var templatesFolder = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.__x_xxx_xx__x___xxx_x();
				// Directory.CreateDirectory does nothing when the folder already exists, so the
				// helper always receives an existing folder.
				Directory.CreateDirectory(templatesFolder);
				_____x______xx______xxxx.____x____xx_x___x_x___x_(templatesFolder);
			}
		}

		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		
		/// <summary>
		/// The logger is created once for the type, when static fields are initialized, from a
		/// decoded name.
		/// </summary>
		private static readonly ILogger Logger = 
			_x___xxxx_x_____xxx.GetLogger(DecodeString(
				"í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004rWR+,:?\u0011G$\u0012\u0013õàòîÄáÁÐÒ\u0087¤¿´\u0081\u0089\u008A", "Aôä\u009Eµ×"));
	}

	[___xxxx___xx_x_xx_x__x("Brain.AddNotesBOM")]
	public class __xx___xx_____x_x__xx_x_ : __xx_xxxx_xxx_xx__x___x_
	{
		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			// Builds the updater from one property of the base type and runs it on another
			// property of the same type.
			var notesUpdater = new _xxx__x____xxx_x_xx__x(_x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_);
			notesUpdater.___xx_x_x___x__xx__xx_(_x_x_____xx_xxxx__x__xx_.__xxxx__xxx_xxx__xx___xx);
		}
		
		/// <summary>
		/// Allows the command only when the inherited flag and the class's other condition are both
		/// true.
		/// </summary>
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			return _x_x_____xx_xxxx__x__xx_._x_x_xx_xx_x__x______xx && _xxxxx_x_____xxx_xxx_xxx;
		}
	}
}
