using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;

namespace Ixlerio.____x_xx____xxxxxx___x
{
	/// Represents a document.
	public partial class __________x____x__xx__x
	{
		void _______xxx____x_x_xxxx(object sender, ElapsedEventArgs e)
		{
			lock (___xxx__xx_x___xx_xx_x_x)
			{
				if (_xx__x__x_xx_x__xxx___x_)
				{
					foreach (____xxx_x_xx_xx_x_xxx__ zone in _xx__x_xxxxxxxxxxxx____x.ToList())
					{
						if (zone._xxxxxx___xxxx____x_x__ == _____x_xxx__xxx_x_xxx__x._x__xx_x_x__xxxxx__x__)
						{
							_x_xx_xx____xx_x_x_x_(zone._xxx__xx_xx_x__xxx___xx_, DocumentChangeSource.__x_____x___xx__xxx_x___, null);
						}
					}
					_xx__x__x_xx_x__xxx___x_ = false;
				}

				__x__x__x___xx_xx__xx_x_.Elapsed -= _______xxx____x_x_xxxx;
			}
		}

		/// Raise a change event for a single branch.
		public void _x_xx_xx____xx_x_x_x_(int branch, DocumentChangeSource source, __x____x_x__x__x_xxx_x__ context)
		{
			if (branch < _x_x_xx_x_x__x__x_xx_x)
			{
				_x____xx_x_xxxx_x__x_x_x?.Invoke(
					this, new __x_xx___x___x_x__xxx__x(
						_xx___xx_x_xxxx____x_xx_.__xx____xxx_xx_xx___x__x, branch, 1, false, true, source, context));
			}
		}

		void _x__xxxxx_xxxx_xx_x_x___(int firstBranch, int count, DocumentChangeSource source, __x____x_x__x__x_xxx_x__ context)
		{
			_xx___x_xxxxxxxxxx___x?.Invoke(
				this, new __x_xx___x___x_x__xxx__x(
					_xx___xx_x_xxxx____x_xx_.__xxxxxxxxxx_xxx_____x, firstBranch, count, true, true, source, context));
		}

		void _____x______xx_______(
			int firstBranch, int count, DocumentChangeSource source, __x____x_x__x__x_xxx_x__ context)
		{
			__x____x___x__x__x_x_x_[__xx___xx__xx__xxxxx__xx(firstBranch)]._xxxxx____x_x___xxx_xxx_ = true;
			_____xxx___x___xxx____xx?.Invoke(
				this, new __x_xx___x___x_x__xxx__x(
					_xx___xx_x_xxxx____x_xx_.__xxxxxxxxxx_xxx_____x, firstBranch, count, true, true, source,
					context));
		}

		/// <summary>
		/// Insert text in the document as user input.
		/// </summary>
		/// <param name="position"> The location of the insert. </param>
		/// <param name="text"> The text to insert. </param>
		/// <param name="inserted"> True if the text was inserted. </param>
		/// <param name="bulletAdded"> True if a bullet was added. </param>
		public ___x__x_xx__x_____x__x_ _x_xxxx___x_x_x__xxxx___(
			___x__x_xx__x_____x__x_ position, string text, __x____x_x__x__x_xxx_x__ context, out bool inserted, out bool bulletAdded,
			bool force = false)
		{
			return _x_xxxx___x_x_x__xxxx___(position, text, DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_, context, out inserted, out bulletAdded, false, force);
		}

		public ___x__x_xx__x_____x__x_ ___x__xx__xxx_xxxx____x(
			___x__x_xx__x_____x__x_ position, string text, __x____x_x__x__x_xxx_x__ context, out bool inserted, out bool bulletAdded,
			bool force = false)
		{
			return _x_xxxx___x_x_x__xxxx___(position, text, DocumentChangeSource.__x_xx_x_____xxx_x_xx, context, out inserted, out bulletAdded, false, force);
		}

		public ___x__x_xx__x_____x__x_ __x__x_xx_x___x__x_xxx__(
			___x__x_xx__x_____x__x_ position, string text, __x____x_x__x__x_xxx_x__ context, out bool inserted,
			out bool bulletAdded)
		{
			return _x_____x__x_x_x___x_x___(position, text, true, true, DocumentChangeSource._xxxxxx____x_x_x___xxxxx, context, out inserted, out bulletAdded, false);
		}

		///	<summary>
		///     Insert Text in the document.
		/// </summary>
		/// <param name="position"> The location of the insert. </param>
		/// <param name="text"> The text to insert. Line indicator can be either \r\n or \n. </param>
		/// <param name="completeBranches">
		/// Indical that the input branches are a complete set of the inserted text (all the text related to the branches).
		/// This is useful when the insert is actualy a set of delete & insert of a few lines.
		/// </param>
		/// <param name="force"> Internal use only. </param>
		internal ___x__x_xx__x_____x__x_ _x_xxxx___x_x_x__xxxx___(
			___x__x_xx__x_____x__x_ position, string text, DocumentChangeSource source, __x____x_x__x__x_xxx_x__ context, out bool inserted, out bool bulletAdded,
			bool completeBranches = false, bool force = false)
		{
			return _x_____x__x_x_x___x_x___(
				position, text, false, force, source, context, out inserted, out bulletAdded, completeBranches);
		}

		/// <summary>
		/// Insert Text in the document.
		/// </summary>
		/// <param name="position"> The location of the insert. </param>
		/// <param name="text"> The text to insert. Line indicator can be either \r\n or \n. </param>
		/// <param name="raw"> if true, no tag conversion will be done. </param>
		/// <param name="force"> Internal use. </param>
		/// <param name="source"> Internal use. </param>
		/// <param name="inserted"> True if the text was inserted. </param>
		/// <returns> The position after the inserted text. </returns>
		___x__x_xx__x_____x__x_ _x_____x__x_x_x___x_x___(
			___x__x_xx__x_____x__x_ position, string text, bool raw, bool force,
			DocumentChangeSource source, __x____x_x__x__x_xxx_x__ context, out bool inserted, out bool bulletAdded, bool completeBranches = false)
		{
			lock (_x__xx_xx___x__xxxx_x)
			{
				bulletAdded = false;

				if (text.Length == 0 || (!force && __xxxx_xx_xx_x_x_x_xx_xx(position, true, false)))
				{
					inserted = false;
					return position;
				}

				// Normalize \r to \n.
				text = text.Replace("\r\n", "\n").Replace('\r', '\n');
				if (_xxx__xx____xx_x____xx(position))
				{
					// Security safe guard, all markup tags should not have new lines.
					if (text == _x________xx___x_xxxxx_x("\u0014", "¶^ñ\u0017Z$ô\u0094"))
					{
						inserted = false;
						return position;
					}

					text = text.Replace('\n', ' ');
				}

				inserted = true;

				if (!raw)
				{
					// Convert all relevant markup start/end markups.
					text = __xx__x_xx_xx___x______x._xxx_x__x_xx_____xx_xx_(text);
				}

				string branchText = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);

				// Construct the full result text.
				string fullText;
				if (string.IsNullOrEmpty(branchText))
				{
					fullText = text;
				}
				else
				{
					fullText = branchText.Substring(0, position.__x__xxxxx_xxxx_x__x_xx) + text +
						  branchText.Substring(position.__x__xxxxx_xxxx_x__x_xx);
				}

				// Split to branches.
				string[] lines = fullText.Split(new[] { '\n', }, StringSplitOptions.None);

				int length, delta;
				if (source == DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_)
				{
					if ((text == _x________xx___x_xxxxx_x("b", "") || text == __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x)
						&& _xx_x__xxx___x_x__x__x_x && !completeBranches)
					{
						string head, tail;
						___x__x_xx__x_____x__x_ bulletPosition;

						int level, otherLevel, contentEnd;
						_x__x_x__xx___x_x__ endTag;
						int endTagIndex;
						___x__x_xx__x_____x__x_ target;
						string pipes;
						bool dummyInserted, dummyBullet;
						if (
							__x_x_x___x__xxx_xx_x_x_._xxx__xx__xxxx___x_x_x_(branchText, out level) ||
							__x_x_x___x__xxx_xx_x_x_._xxx__xx__xxxx___x_x_x_(fullText, out otherLevel))
						{
							contentEnd = branchText.Length;

							// Get the markup end tag at end of current node.
							endTag = __x_x_x___x__xxx_xx_x_x_._xxxxx_x_xx__x____xx_(branchText, out otherLevel, out endTagIndex);
							if (endTag != null)
							{
								contentEnd = branchText.Remove(branchText.LastIndexOf(endTag.ToString())).Length;
							}

							if (position.__x__xxxxx_xxxx_x__x_xx == contentEnd)
							{
								// At the end of the branch.
								target = position;
								if (endTag != null)
								{
									target = new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx,
													   position.__x__xxxxx_xxxx_x__x_xx +
													   endTag.ToString().Length);
								}

								// Check if this is delete of a tag.
								pipes = new string('|', level - 1);
								if (branchText != pipes || !_x_xxx_x_xx_x__x(position._____xxxx__x___x___x_xxx - 1))
								{
									return _x_xxxx___x_x_x__xxxx___(target, text + pipes, source, context, out dummyInserted, out dummyBullet, true);
								}
								else
								{
									___x__x_xx__x_____x__x_ start =
										new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, 0);
									_xxx_x_x_____xxxxxx__xx(start, pipes.Length, context, out dummyBullet);
									return start;
								}
							}
							else if (position.__x__xxxxx_xxxx_x__x_xx == 0)
							{
								head = null;
								tail = null;
								bulletPosition = ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;
							}
							else
							{
								// Split at insert position.
								string plain = __x_x_x___x__xxx_xx_x_x_.___xxxxxx____x__xxxx__xx(branchText);

								// Split before the tag itself.
								int from = plain.LastIndexOf('|', position.__x__xxxxx_xxxx_x__x_xx - 1);
								int to = plain.IndexOf('|', position.__x__xxxxx_xxxx_x__x_xx);
								if (from != -1 && to != -1 && from < position.__x__xxxxx_xxxx_x__x_xx)
								{
									from++;

									// Handle top mark ups after node opening.
									int markStart = plain.LastIndexOf(__x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x, position.__x__xxxxx_xxxx_x__x_xx);
									if (markStart != -1)
									{
										markStart += __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x.Length;
									}

									if (markStart > from)
									{
										from = markStart;
									}

									int markEnd = plain.IndexOf(__x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x, position.__x__xxxxx_xxxx_x__x_xx);
									if (markEnd != -1 && markEnd < to)
									{
										to = markEnd;
									}

									head = branchText.Substring(from, position.__x__xxxxx_xxxx_x__x_xx - from);
									tail = branchText.Substring(position.__x__xxxxx_xxxx_x__x_xx, to - position.__x__xxxxx_xxxx_x__x_xx);
									bulletPosition = new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, from);
								}
								else
								{
									head = null;
									tail = null;
									bulletPosition = ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;
								}
							}
						}
						else
						{
							head = lines[0];
							tail = lines.Length > 1 ? lines[1] : null;
							bulletPosition = lines.Length > 1 ? new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, 0) : ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;
						}

						// Do action.
						if (bulletPosition != ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x)
						{
							// Is it a bullet?
							string bullet = __x_x_x___x__xxx_xx_x_x_.__x_x_x___xxxx__xx___(head);
							if (bullet.Length > 0)
							{
								bulletAdded = true;

								// Is this current is pure char insert?
								if (head.Length == bullet.Length && tail.Length == 0 && !__x_x_x___x__xxx_xx_x_x_.____x___xxxx__x__xxx_x_(bullet))
								{
									_xxx_x_x_____xxxxxx__xx(bulletPosition, bullet.Length, source, context, out dummyBullet);
									return bulletPosition;
								}
								else
								{
									return _x_xxxx___x_x_x__xxxx___(position, text + bullet, source, context, out dummyBullet, out dummyInserted, true);
								}
							}
						}
					}
				}

				// Is it bullet / toc / format edits.
				if (source == DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_ || source == DocumentChangeSource.__x_xx_x_____xxx_x_xx)
				{
					_xx_xx__xxx___xx_xx__xx(context, _x________xx___x_xxxxx_x("", ""), false);
				}

				__xx_x_____xxxxxx__xxx();

				_x____xx__xx__x__xxxx_xx(position._____xxxx__x___x___x_xxx, lines[0]);

				______x_x____x____x__x_.__xx_x_xxx_x_xxx_xxxx___(
					__xxxxx__x_xx_x__x_xx_xx._xx____xx_x_x__x__x_x_(position, text.Length, context), source);

				if (lines.Length > 1)
				{
					_x__xxxxx_xxxx_xx_x_x___(position._____xxxx__x___x___x_xxx + 1, lines.Length - 1, source, context);

					// Set the text of the new branches.
					for (int i = 1; i < lines.Length; i++)
					{
						_xx_x_x_x_x_x__x_x_xx__x(position._____xxxx__x___x___x_xxx + i, lines[i]);
					}

					_____x______xx_______(position._____xxxx__x___x___x_xxx + 1, lines.Length - 1, source, context);
				}

				// Calculate the number of chars inserted / delete.
				length = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					length += _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx + i).Length;
				}
				length += lines.Length - 1; // Add the represended \n.
				delta = length - branchText.Length; // Real number of diffs.

				__xxxx____x__xxxx_____x?.Invoke(this, __xx__x_xxx_xx____xxxx_._____x_xx____x__xx_x____(position, delta));

				for (int branch = _xxx_x_____xxx_x__x_(position._____xxxx__x___x___x_xxx, source, context) + 1;
					 branch < position._____xxxx__x___x___x_xxx + lines.Length;
					 branch = _xxx_x_____xxx_x__x_(branch, source, context), branch++)
				{
				}

				_x____x_x__x______xx___(source, context);

				if (source == DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_ || source == DocumentChangeSource.__x_xx_x_____xxx_x_xx)
				{
					__x_xxx___x_x_xxx__x__(context, _x________xx___x_xxxxx_x("åÝÉ¤º»\u0082¸\u009C\u009F»\u0097um}x|H", "R\u009FKo@"));
				}

				// Calculate the number of chars inserted / delete.
				length = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					length += _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx + i).Length;
				}
				length += lines.Length - 1; // Add the represended \n
				delta = length - branchText.Length; // Real number of diffs.

				_xxxxx___xx__xx_xx____(__xx__x_xxx_xx____xxxx_._____x_xx____x__xx_x____(position, delta));

				return ___x_x____xx_____xxxx__x(position, delta, true);
			}
		}

		/// <summary>
		/// Move the caret by the provided number of chars.
		/// </summary>
		/// <param name="start"> Starting caret position. </param>
		/// <param name="offset"> Chars displacement. Can be positive(forward) or negative(backward). </param>
		/// <param name="userText"> if true, markup text will be converted to user text. </param>
		/// <returns> The resting caret. </returns>
		public ___x__x_xx__x_____x__x_ ___x_x____xx_____xxxx__x(___x__x_xx__x_____x__x_ start, int offset, bool userText = true)
		{
			if (offset == 0)
			{
				// No move was requested.
				return start;
			}

			// Get node index and char index.
			int branch = start._____xxxx__x___x___x_xxx;
			int charIndex = start.__x__xxxxx_xxxx_x__x_xx;
			int remaining = offset;

			// Go forward from char index.
			if (offset > 0)
			{
				string text;
				do
				{
					text = userText ? ______xxx_x__x__xx_x_xxx(_x___xxx__x_xx___x______(branch), branch) : _x___xxx__x_xx___x______(branch);

					int available = text.Length - charIndex;

					if (available >= remaining)
					{
						return new ___x__x_xx__x_____x__x_(branch, charIndex + remaining);
					}

					remaining -= available + 1; // Remove a char for the line break.
					branch++;
					charIndex = 0;
				} while (branch < _x_x_xx_x_x__x__x_xx_x);

				return new ___x__x_xx__x_____x__x_(branch - 1, text.Length);
			}
			else //The caret is negate and thus we move backward.
			{
				remaining = -remaining;
				do
				{
					int available = charIndex;

					if (available >= remaining)
					{
						return new ___x__x_xx__x_____x__x_(branch, charIndex - remaining);
					}

					remaining -= available + 1;
					branch--;
					if (branch < 0)
					{
						return __x___x__x____x__x__xx_x;
					}
					charIndex = (userText ? ______xxx_x__x__xx_x_xxx(_x___xxx__x_xx___x______(branch), branch) :
						_x___xxx__x_xx___x______(branch)).Length;
				}
				while (true);
			}
		}

		/// <summary>
		/// Return final user text of a branch.
		/// </summary>
		public string ______xxx_x__x__xx_x_xxx(string text, int branch)
		{
			if (text == ___x_xxx_xx_x_x_)
			{
				return ____xxx_x__xxx_xxx__xxx_(__xx___xx__xx__xxxxx__xx(branch), branch);
			}

			return text;
		}

		/// <summary>
		/// Return the markup text of the data branches of a zone.
		/// </summary>
		public string ____xxx_x__xxx_xxx__xxx_(Guid zone, int fromBranch)
		{
			StringBuilder builder = new StringBuilder();

			___x__x_xx__x_____x__x_ start, end;
			_x__xxxxx__xxx_x_x__xxx(zone, false, out start, out end);
			if (start._____xxxx__x___x___x_xxx == end._____xxxx__x___x___x_xxx) //Empty case.
			{
				return ___x_xxx_xx_x_x_;
			}

			if (fromBranch < start._____xxxx__x___x___x_xxx)
			{
				fromBranch = start._____xxxx__x___x___x_xxx;
			}

			// Find the indent of the lowest level data node.
			int minLevel = int.MaxValue;
			int baseIndent = int.MaxValue;
			int number;
			for (int branch = fromBranch; branch <= end._____xxxx__x___x___x_xxx; branch++)
			{
				___x__x_x___xxxxxxx_ node = __x_x__xxxxx_x_x____x_x[branch];
				if (node._x__xx_____xx___xxxxx == _xxxxxx__x__x__xxx_x___x._x_x____x_xxx____x_x__x_ &&
					node.___xxx_x___x__x___xxxx_ <
					minLevel)
				{
					minLevel = node.___xxx_x___x__x___xxxx_;
					baseIndent = __x_x_x___x__xxx_xx_x_x_._x_x__xx__x__x__x_______(_x___xxx__x_xx___x______(branch));
				}
			}

			number = 1;
			for (int branch = 0; branch <= end._____xxxx__x___x___x_xxx; branch++)
			{
				if (__x_x__xxxxx_x_x____x_x[branch]._x__xx_____xx___xxxxx == _xxxxxx__x__x__xxx_x___x._x_x____x_xxx____x_x__x_)
				{
					if (branch >= fromBranch)
					{
						if (builder.Length > 0)
						{
							builder.Append(__x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x);
						}

						string branchText = _x___xxx__x_xx___x______(branch);
						int indent = __x_x_x___x__xxx_xx_x_x_._x_x__xx__x__x__x_______(branchText);
						string line;

						string[] parts;
						line = __x_x_x___x__xxx_xx_x_x_.___x_xxx_x_xxx__xxx_xx_x(branchText, out _x__x__xxx_xx___ tag, out string rest);

						// Split the lines internally.
						parts = line.Split(new[] { _x________xx___x_xxxxx_x("¯øÓ\u0096", "vl9w¢ø\u0088"), }, StringSplitOptions.RemoveEmptyEntries);
						for (int i = 0; i < parts.Length; i++)
						{
							line = parts[i];

							if (i > 0)
							{
								builder.Append(__x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x);
							}

							string label;

							for (int j = baseIndent; j < indent; j++)
							{
								builder.Append(_x________xx___x_xxxxx_x("þç", "@èé\u00ADi"));
							}

							if (indent == baseIndent)
							{
								line = __xxxxx___xxxx__xx_x_x_x._xxxx_x__x___x_x_x_(line);
								line = _x________xx___x_xxxxx_x("«¢", "Èx!\u001FÍAôî×÷Á") + line.Trim() + _x________xx___x_xxxxx_x("øó", "%ðª\u0012ÅüaJüÎ\u0097Yï=");
							}

							while (true)
							{
								List<MarkdownFinderBase.MarkdownFinderMatch> encodings = _xxx_x____x____x__x__x_x._xx_____x_x_xxxx___x_x(line);
								if (encodings.Count == 0)
									break;

								line = line.Replace(encodings[0].Value, encodings[0].Groups[1].Value);
							}

							label = _x________xx___x_xxxxx_x("¨¢¯±µ\u008D\u008DÜ", "") + number.ToString();
							builder.Append(_x________xx___x_xxxxx_x("©", "\u0011g\u0005u<eG") + line + _x________xx___x_xxxxx_x("äèä", "p\u009E\r\u009DBx|") + label + _x________xx___x_xxxxx_x("[", "") + "\uF401");
						}
					}

					number++;
				}
			}

			return builder.ToString();
		}

		internal int __xx__xxxxxx__xxx_xxxxx_(int number)
		{
			int count = 1;

			// Data nodes are always first nodes in document.
			for (int branch = 0; branch < __x_x__xxxxx_x_x____x_x.Count; branch++)
			{
				if (__x_x__xxxxx_x_x____x_x[branch]._x__xx_____xx___xxxxx == _xxxxxx__x__x__xxx_x___x._x_x____x_xxx____x_x__x_)
				{
					if (count == number)
					{
						return branch;
					}

					count++;
				}
			}

			return -1;
		}

		internal int _x_xx_xx__x_x__x____(int branch)
		{
			int count = 0;

			for (int i = 0; i <= branch; i++)
			{
				if (__x_x__xxxxx_x_x____x_x[i]._x__xx_____xx___xxxxx == _xxxxxx__x__x__xxx_x___x._x_x____x_xxx____x_x__x_)
				{
					count++;

					if (i == branch)
					{
						return count;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Test if indicator is top line.
		/// </summary>
		/// <returns>True if top line.</returns>
		static bool ___x_xxxx_x__xx__xx_x___(string text) => text == ___x_xxx_xx_x_x_;


		/// <summary>
		/// Test if branch is top line.
		/// </summary>
		public bool _xx_xxxx_______x_x___xxx(int branch) => ___x_xxxx_x__xx__xx_x___(_x___xxx__x_xx___x______(branch));

		public int ____xxxx_x_______x__x(___x__x_xx__x_____x__x_ first, ___x__x_xx__x_____x__x_ second)
		{
			if (first._____xxxx__x___x___x_xxx == second._____xxxx__x___x___x_xxx)
			{
				return (second.__x__xxxxx_xxxx_x__x_xx - first.__x__xxxxx_xxxx_x__x_xx); // Same branch, no line break in between.
			}

			if (first > second)
			{
				___x__x_xx__x_____x__x_ swap = first;
				first = second;
				second = swap;
			}

			int count = 0;
			count += _x___xxx__x_xx___x______(first._____xxxx__x___x___x_xxx).Length - first.__x__xxxxx_xxxx_x__x_xx + 1;

			for (int branch = first._____xxxx__x___x___x_xxx + 1; branch < second._____xxxx__x___x___x_xxx; branch++)
			{
				count += _x___xxx__x_xx___x______(branch).Length + 1;
			}

			count += second.__x__xxxxx_xxxx_x__x_xx;

			return count;
		}

		public ___x__x_xx__x_____x__x_ _xxx_x_x_____xxxxxx__xx(
			___x__x_xx__x_____x__x_ start, ___x__x_xx__x_____x__x_ end, __x____x_x__x__x_xxx_x__ context, out bool changed,
			bool force = false)
		{
			return _x_x____x_x_x__x____x_x_(start, end, DocumentChangeSource.__x__x___xxxxxxx_x_x_xx_, context, out changed, force);
		}
	}
}
