/*
 * The code creates, links, copies, deletes and looks up items through the service object
 * _x_x___xxxx_xxxx_xx___, then updates selection and shared view state. It passes either the
 * ___x__x_xxxx__x__xxx__x_ field or the fixed ____xxx______x_xx______x value as the first argument
 * to the service. After a successful change, several methods follow the same order: read
 * _xxx__x_x__x_xx__xx_x_, push the new ids, push the value that was read, then call
 * ___x_xx_xx_xxxx_xxx__xx_ once. A private helper sorts link text by whether it exists as a file
 * or a directory and can show a message for each kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._xx_x_____x___x
{
	public partial class _xx_xx_x_xxx_xxxxxxxxxx
	{
		/// <summary>
		/// A null or empty argument gets an error result without calling the service. Any other
		/// string is passed on unchanged.
		/// </summary>
		public ___xxx_xxxxx_x__xx__x_xx ____x_x_x_x___x___x___x(string __x_x_xx_x__x_x_x____xx)
		{
			if (String.IsNullOrEmpty(__x_x_xx_x__x_x_x____xx))
			{
				return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new string[1] { ___xxx_xxx____xxxxx____("Na{HF\u000FX\\).r<\r\u0017\u001A\u000C]", "\r\"Û\u0001±|\r^") });
			}
			return _x_x___xxxx_xxxx_xx___._xxxxxx__xxx__x_x_xxx(___x__x_xxxx__x__xxx__x_, __x_x_xx_x__x_x_x____xx);
		}

		public ___xxx_xxxxx_x__xx__x_xx __xxxx__x_x__xxx_x__x___(Guid _x_xx_x___x_xx___xxx_xx_)
		{
			// No check is made on the lookup result, so both ids below are stored even if the
			// lookup finds nothing.
			___xxx_xxxxx_x__xx__x_xx actionItem = _x_x___xxxx_xxxx_xx___.__x_x__x__xx______xxxxxx(___x__x_xxxx__x__xxx__x_, _x_xx_x___x_xx___xxx_xx_);
			__x____x__xxx__xx_x__x_.____x__x___x_x_xxx_x__xx._x_x_____xxx_xxx_x_xx__ = _x_xx_x___x_xx___xxx_xx_;
			__x____x__xxx__xx_x__x_.___xxxx_x__xx__x_xx__xx.__x_xx_x____xxxx__x____x = _x_xx_x___x_xx___xxx_xx_;
			return actionItem;
		}

		public void ___xx__x_x____xxxx_x__x_(Guid _____xx__xx___xxx_x__x__)
		{
			Selection.______xx_x_xxxx____xx___(_____xx__xx___xxx_x__x__);
		}

		public void __xx_x______x_xx_x____x(bool __x___x_xxx_x_x_xxxxxxx)
		{
			// Logs a formatted message under code 3071 before the refresh.
			__x__x_______x_x_xx_x___._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(___xxx_xxx____xxxxx____("", "µ\u008Fz'r®×ù\u000E~Ç\u0097ÀT"), new object[] { __x__xxxxxx_x_xx____x___ }), 3071);
			__x____x__xxx__xx_x__x_.___x_xx_xx_xxxx_xxx__xx_();
			// The flag goes straight through to _x__________x_xxxx_x__xx with this instance as the
			// source.
			_x__________x_xxxx_x__xx._x___x_x__xxxxxx_xx_xx__(this, __x___x_xxx_x_x_xxxxxxx);
			// Selection can be null at this point, and the null-conditional then skips the call.
			Selection?.__xx__x_xx_x_x__x___x_();
			____xxxx_x_xxx__x_x_(EventArgs.Empty);
		}

		public ______xx_xxx____xxx_____ ____x_xxxx__xxxxx__x(Guid _xxx_xx__xxxx_xx, ___x_xxxxxx__x_x_x_x__ ___xxx_x__x__xx_x_____xx, string _x_xxxxx___x_x_x__xxxx, __xxx_xx_x______x____x__ _____xxxx____xx____xx__x, Guid? _____x_x__xx_xxxxx_____, bool __xxx_____x___xx_xx_xxxx, bool _x_x___x_xxx__xx_x_x__x, bool _xxx__x____xx__x__x__)
		{
			______xx_xxx____xxx_____ actionItem = new ______xx_xxx____xxx_____();
			string text = _x_xxxxx___x_x_x__xxxx.Replace(___xxx_xxx____xxxxx____("õ", "¯\u0093½Íx\u0099"), "");
			if (!string.IsNullOrEmpty(text) && _xxxx_xxxxxxxx______x___.___x_x_x_x_xx_x__xxx__x(text, false))
			{
				// The single cleaned text is passed both inside the first argument and as the
				// trailing array.
				___xx__x_xx___x__x_xx___ linkItem = __xxx____xxxx____x_xxxxx(__x__xx_xxxxxx_xx___x(_x__x__x__x____x__xx__.None, new string[] { text }), ___xx_x___xxxx__x_x_x_xx._x_x_xx__xx_x___x__xxx__, false, false, new string[] { text });
				if (linkItem._x_xx_x______xxxxx__x___())
				{
					actionItem.Errors.AddRange(linkItem.Errors);
				}
				else
				{
					List<_xx_xxxx_x___x__x_x_xx__> thoughts = new List<_xx_xxxx_x___x__x_x_xx__>();
					foreach (___x_____xxx__x_x_______ attachment in linkItem.Data.Attachments)
					{
						// Attachments whose SourceId resolves to no thought are skipped and do not
						// appear in the result.
						_xx_xxxx_x___x__x_x_xx__ thought = FindThought(attachment.SourceId).Thought;
						if (!(thought is null))
						{
							// With a type id given, the thought takes that type and is also linked
							// under it as a Child.
							if (_____x_x__xx_xxxxx_____.HasValue)
							{
								thought.TypeId = _____x_x__xx_xxxxx_____;
								_x__x____xx__xxx__x_xx_(_____x_x__xx_xxxxx_____.Value, thought.Id, ___x_xxxxxx__x_x_x_x__.Child);
							}
							// The active id is taken from the first member of Selection when it is
							// set. Otherwise the fallback id is used.
							Guid activeId = Selection._xx__xxxx_x_____x__x?.Id ?? Selection.___x_xxx_xxx_x_____x__x_;
							if (activeId != _xxx_xx__xxxx_xx)
							{
								___xxxx__xx_x_x_xx__x___(thought.Id, _xxx_xx__xxxx_xx);
							}
							// No link is made for None. Child is skipped only when the target is
							// already active. For example, Child with active equal to the target
							// makes no link, while Child with a different active id links the
							// target to the thought.
							if (___xxx_x__x__xx_x_____xx != ___x_xxxxxx__x_x_x_x__.None && (___xxx_x__x__xx_x_____xx != ___x_xxxxxx__x_x_x_x__.Child || activeId != _xxx_xx__xxxx_xx))
							{
								_x__x____xx__xxx__x_xx_(_xxx_xx__xxxx_xx, thought.Id, ___xxx_x__x__xx_x_____xx);
							}
							thoughts.Add(thought);
						}
					}
					// Replaces any earlier list, so only the thoughts resolved here are returned.
					actionItem.Thoughts = new List<_xx_xxxx_x___x__x_x_xx__>();
					actionItem.Thoughts.AddRange(thoughts);
				}
			}
			else
			{
				actionItem = _x_x___xxxx_xxxx_xx___.__xx___x_____xxx__xxx__(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, _x_xxxxx___x_x_x__xxxx, ___xxx_x__x__xx_x_____xx, _____xxxx____xx____xx__x, _xxx_xx__xxxx_xx, _____x_x__xx_xxxxx_____, __xxx_____x___xx_xx_xxxx, _x_x___x_xxx__xx_x_x__x);
			}
			if (!actionItem._x_xx_x______xxxxx__x___())
			{
				if (_xxx__x____xx__x__x__)
				{
					// First() throws if a successful result has no thoughts.
					ActivateThought(actionItem.Thoughts.First().Id, true, null);
				}
				else
				{
					// The value is read before the pushes so it can be pushed again last. With a
					// value X and new thoughts A and B, the order is A, B, X.
					Guid? add = _xx_xxxxxxx_x__xx___x._xxx__x_x__x_xx__xx_x_();
					foreach (_xx_xxxx_x___x__x_x_xx__ thought in actionItem.Thoughts)
					{
						__x____x__xxx__xx_x__x_.___xx__xx_x_xxxx_x__xx__.__x_x_xx__x_x_xxx_xx_x__(thought.Id);
						_xx_xxxxxxx_x__xx___x.__x_x_xx__x_x_xxx_xx_x__(thought.Id);
						__xxx__x____xx__x_._____xx_x_x_x___x_x_(thought.Id);
					}
					if (add.HasValue)
					{
						_xx_xxxxxxx_x__xx___x.__x_x_xx__x_x_xxx_xx_x__(add.Value);
						__xxx__x____xx__x_._____xx_x_x_x___x_x_(add.Value);
					}
					// The refresh runs once, after all the pushes.
					__x____x__xxx__xx_x__x_.___x_xx_xx_xxxx_xxx__xx_();
				}
			}
			return actionItem;
		}

		public ______xx_xxx____xxx_____ _x_xx_____xxxxx_xx_xxxxx(List<Guid> _xxxxxxx_xx____xx_xx__, Guid _xxxxxxxxxxxx__xxxxx_xxx, Dictionary<Guid, Guid> _x_x__x___x____xxx, bool _xxxx_xxx___xxx_xxxxx__x)
		{
			// The callback maps each id through _xx__x_x__xxxxxx_xx while the service processes
			// the id list together with the dictionary.
			______xx_xxx____xxx_____ actionItem = _x_x___xxxx_xxxx_xx___._xxx____x______x_xxx_xx(___x__x_xxxx__x__xxx__x_, _xxxxxxx_xx____xx_xx__, _xxxxxxxxxxxx__xxxxx_xxx, _x_x__x___x____xxx, (Guid ________x_xx_xx__xx_x_x) => _xx__x_x__xxxxxx_xx(________x_xx_xx__xx_x_x));
			if (actionItem.IsSuccess())
			{
				_xx_xxxx_x___x__x_x_xx__ firstThought = actionItem.Thoughts[0];
				// Activation happens when the caller asks for it, or whenever ForgottenDateTime is
				// set, whatever the flag says.
				if (_xxxx_xxx___xxx_xxxxx__x || _xxxx_xx____x_xxx_xx.ForgottenDateTime.HasValue)
				{
					ActivateThought(firstThought.Id, true, null);
				}
				else
				{
					Guid? @if = _xx_xxxxxxx_x__xx___x._xxx__x_x__x_xx__xx_x_();
					__x____x__xxx__xx_x__x_.___xx__xx_x_xxxx_x__xx__.__x_x_xx__x_x_xxx_xx_x__(firstThought.Id);
					_xx_xxxxxxx_x__xx___x.__x_x_xx__x_x_xxx_xx_x__(firstThought.Id);
					if (@if.HasValue)
					{
						_xx_xxxxxxx_x__xx___x.__x_x_xx__x_x_xxx_xx_x__(@if.Value);
					}
					__x____x__xxx__xx_x__x_.___x_xx_xx_xxxx_xxx__xx_();
				}
				// Runs after either branch, but only on success.
				Selection._xx_xx__xx_x___xxx___xx_();
			}
			return actionItem;
		}

		public ___xxx_xxxxx_x__xx__x_xx __x_x_x___xxx______x_x_(List<Guid> __x_x__x_x__x_____x_x__x)
		{
			// The service outcome is not inspected. The returned result is always built from a
			// null Hashtable.
			_x_x___xxxx_xxxx_xx___._x_x__xxx___x__x_x_x___(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, __x_x__x_x__x_____x_x__x);
			___xx_xx_x__xx_xxxx_();
			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(default(Hashtable));
		}

		/// <summary>
		/// The result stays File when the path exists as neither a file nor a directory, and in
		/// that case no message is shown.
		/// </summary>
		private __x_x_x_x_x_xxxx__x_x _xx_x___xx_x_xxxxxxx_xxx(string ____x__xxx______x_xxx__, bool _x_x_xxxxxxx____xxx__xxx, bool _________xx_x_____xx_xx_ = true)
		{
			__x_x_x_x_x_xxxx__x_x linkExamineResult = __x_x_x_x_x_xxxx__x_x.File;
			string location = "";
			if (File.Exists(____x__xxx______x_xxx__))
			{
				linkExamineResult = _x_x_x_______x____x__xx.____x_x_xx___x_xxxx_xx_x(____x__xxx______x_xxx__);
			}
			else if (Directory.Exists(____x__xxx______x_xxx__))
			{
				// Examining a directory can fill location, which then replaces the path used in
				// messages.
				linkExamineResult = _x_x_x_______x____x__xx._xx_xx_xx__xx__x_xx_x(____x__xxx______x_xxx__, ref location);
			}
			// A File result never shows a message. Passing false as the last argument silences
			// every message while still returning the classification.
			if (linkExamineResult != __x_x_x_x_x_xxxx__x_x.File && _________xx_x_____xx_xx_)
			{
				____x__xxx______x_xxx__ = (string.IsNullOrEmpty(location) ? ____x__xxx______x_xxx__ : location);
				// Only the file-name part goes into the messages.
				string fileName = Path.GetFileName(____x__xxx______x_xxx__);
				// The second flag chooses between two sets of message texts for the same three
				// classifications.
				if (_x_x_xxxxxxx____xxx__xxx)
				{
					if (linkExamineResult == __x_x_x_x_x_xxxx__x_x.URL)
					{
						___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("WD[\\WZ!e\u0013-\u0014\u0006\r\u001D\u0011æäå¶ÒÉÛÑý«¥µ\u009E°ª\u0099\u0087¸phyy", ""), 1, false), string.Format(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("ÛðÈÙÑÕ¶\u009F¹²©Ëª\u009A\u0096gE\u007Ftu@H", "°{c\t)¯Ë{ "), 0, false), fileName));
					}
					else if (linkExamineResult == __x_x_x_x_x_xxxx__x_x.FullDocPath)
					{
						___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText("Invalid Link Text for Windows Document Location {0}", 1, false), string.Format(__xx__x___x__x__x_x____x.GetText("The path {0} appears to be to a Windows document but it doesn't exist", 0, false), fileName));
					}
					else
					{
						___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u0016\u0007\u001A\u0003\u0016\u0019à¢ÒîÕÉÌÞÐ¡¥¦÷\u00AD\u0088\u0098\u0090ºmgwPNh[A~1+86", ""), 1, false), string.Format(__xx__x___x__x__x_x____x.GetText("The link address {0} appears to be a valid document but is in an unsupported or unrecognized format. It'll be opened by Brain supplied windows file handler.", 0, false), fileName));
					}
				}
				else if (linkExamineResult == __x_x_x_x_x_xxxx__x_x.URL)
				{
					___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("rWQ2(:/4\0\u0015\0PÁéÿÿÕÍ", "\u0012Å$5òD©\u008C\u0006C¢sÏdÐ"), 1, false), string.Format(__xx__x___x__x__x_x____x.GetText("The URL {0} isn't valid. Please copy the full link address (both http and https are allowed).", 0, false), fileName));
				}
				else if (linkExamineResult == __x_x_x_x_x_xxxx__x_x.FullDocPath)
				{
					___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("pU/<*8)2\u0002\u0017\u000E®Ãëùù×Ï", "tê¬'Ao"), 1, false), string.Format(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("wT,=59*3\u0005\u0016\r¯Úê÷ùëÅÞÀ\u0086®¢°", "Ïä¤Úócé}·@È"), 0, false), fileName));
				}
				else
				{
					___xx___x____x___xx__x__.ShowMessage(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("i^VK## \r\u000B\u000C\u0007Y:ààöîÄ", "\u00952÷j¢\u0090Ø+Ú³¸k5\u001C"), 1, false), string.Format(__xx__x___x__x__x_x____x.GetText("The link address {0} appears to be a valid document but is in an unsupported or unrecognized format. It'll be opened by Brain supplied windows file handler.", 0, false), fileName));
				}
			}
			return linkExamineResult;
		}

		public ___xxx_xxxxx_x__xx__x_xx ____xxx___xxxx__xxx__xxx(Guid ___xxxx_x_xx__x_____)
		{
			// Everything below runs inside the scope object created with null, which is disposed
			// on every return path.
			using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
			{
				___xx__x_xx___x__x_xx___ actionItem = _x_x___xxxx_xxxx_xx___.__x____xxxx_xx___xx_x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, ___xxxx_x_xx__x_____, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Text);
				if (actionItem._x_xx_x______xxxxx__x___())
				{
					// A failed lookup returns an error result with a null message list.
					return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
				}
				// Only the four link-like attachment types are examined. ToList takes a snapshot
				// of the filtered attachments before the loop runs.
				foreach (___x_____xxx__x_x_______ item in actionItem.Data.Attachments.Where((___x_____xxx__x_x_______ __x_x___x____xxxx____xx_) => __x_x___x____xxxx____xx_.Type == _xxxx_x_x__xxx___xx___.URL || __x_x___x____xxxx____xx_.Type == _xxxx_x_x__xxx___xx___.FullDocPath || __x_x___x____xxxx____xx_.Type == _xxxx_x_x__xxx___xx___.TextDocPath || __x_x___x____xxxx____xx_.Type == _xxxx_x_x__xxx___xx___.TextURL).ToList())
				{
					// Only URL and TextDocPath attachments are mapped to a local path. Attachments
					// of these types whose path is missing are not checked.
					if (item.Type == _xxxx_x_x__xxx___xx___.URL || item.Type == _xxxx_x_x__xxx___xx___.TextDocPath)
					{
						string filePath = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__._xx_x_xxxx_xx____x______(item);
						if (File.Exists(filePath))
						{
							// The read-only attribute is cleared before the path is examined.
							new FileInfo(filePath).IsReadOnly = false;
							if (_xx_x___xx_x_xxxxxxx_xxx(filePath, _x_x_xxxxxxx____xxx__xxx: false) != __x_x_x_x_x_xxxx__x_x.File)
							{
								return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
							}
						}
					}
				}
				// The service receives the single id wrapped in a one-element list.
				return _x_x___xxxx_xxxx_xx___._x_xxxxxx_x_x_xx_xxx_x__(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, new List<Guid> { ___xxxx_x_xx__x_____ });
			}
		}
	}
}
