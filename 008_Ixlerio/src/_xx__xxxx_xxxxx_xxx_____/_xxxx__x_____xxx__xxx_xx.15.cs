/*
 * Inserts content into a Markdown editor from either a list of items or a string, and picks one of
 * a few outcomes: wrap the selection and a URL together, insert as is, write straight into a table
 * sheet, or hand the rest to a background task. The string path first normalises the text, turns
 * regex-recognised references and byte data into generated text, adjusts it for table context and
 * rewrites link targets before inserting it. Helpers collect TextEditReplacement edits against the
 * unchanged input and apply them with a single ApplyAll call. Oversized files, conversion errors
 * and invalid tables are reported through a message call with a numeric code, and the method then
 * stops without inserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Ixlerio._x_x_x__x__x_x___x_xx_;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____; 


public partial class _xxxx__x_____xxx__xxx_xx
{
	/// <summary>
	/// Inserts a list of items. It looks up the first element whose key matches a value on the
	/// current state and passes it with the list to a registration call. After that, exactly one
	/// path runs: a placement callback, a URL wrapped around the selection, an immediate URL insert
	/// followed by a background list insert, or a plain list insert at the selection.
	/// </summary>
	public void ___xxx___xxxx__xx___x__(List<__xxxx__x_x__x_x_____x_> _xx__xx__xx_______x_x_)
	{
		var word = __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx._____x____xxxxx__xxxx_xx
			(
				__x__xxx_________x__x_xx, false, false, false
			)
			.First()
			._x___x_xxx_xx__x_x_xxx
			.FirstOrDefault
			(
				word => word.__x___xxxx_____x_____ == __x___xxx_________x__x_xx.___x__xx___x_x__x__x
			);
		
		__xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_xxxx__x_xxxx
		(
			_xx__xx__xx_______x_x_,	word
		);
		
		// When this check passes, the list is added through the callback with a fixed horizontal
		// placement and no other path runs.
		if(__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
		{
			_x_xxx_x_xxx_________xx_(default, (editOrg, saveMode) =>
			{
				editOrg.Add(_xx__xx__xx_______x_x_, HorizontalPlacement.__xxx_x_x___xx__x____);
			});
			
			return;
		}
		
		// Only the first item's text is read. The URL branches below also require exactly one
		// item, so this text stands for the whole list there.
		var _xxxx_xxx_____xx__xx___ = _xx__xx__xx_______x_x_[0].____x_x_x_xxxx___xxxxx_(false, false);
		
		if
		(
			___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ &&
			__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.HasSelection &&
			
			MarkdownRegexHelper.IsUrl(_xxxx_xxx_____xx__xx___) &&
			__xx_xx___xx_x__xx__x_x_._x_x___xxx_x_x__xxx_xx_
			(
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_
			) 
			&&
			_xx__xx__xx_______x_x_.Count == 1
		) 
		{
			var _xxx_xxx__xxx_xxx__x_ = ___x_xxx___xxx_x_x___x__.GetText
			(
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,
				false
			);
			var _x__x_xxxxxxx___xx__xx = _xxxx_xxx_____xx__xx___;
			// The selected text and the URL are joined between three fixed fragments, so the
			// selection is replaced by one string that holds both.
			var _xxxxxxx_x__xxx_xxx___ = 
				_________xx_x_x__x__x__x("Ú", "¦-Âên\u0096\u00ADû") + _xxx_xxx__xxx_xxx__x_ + 
				_________xx_x_x__x__x__x("7Y", "@v\u008D&A\u0096A©X") + _x__x_xxxxxxx___xx__xx + 
				_________xx_x_x__x__x__x("\u0010", ";÷ò\u0013Ñq\u007FC");
			
			__xx_xx___xx_x__xx__x_x_._x_xx_x_x___x___xxxx_(_xxxxxxx_x__xxx_xxx___, out _, false);
			
			return;
		}
		
		// With no selection and the setting on, the URL text is inserted at once and the list
		// insert runs later on a pool thread.
		if
		(
			___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ &&
			!__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.HasSelection  &&
			
			MarkdownRegexHelper.IsUrl(_xxxx_xxx_____xx__xx___) &&
			MarkdownParserSettings.__xx_xx___xxx_xx__xx_xx &&
			_xx__xx__xx_______x_x_.Count == 1
		)
		{
			// The selection is read into a local before the insert and before the task starts, so
			// the task works with the value read at this point.
			var _xx__xxx__xxx__xx_xxx___ = __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx;
			_x_xx__x_x_xxx___x_xxx__(_xxxx_xxx_____xx__xx___, out _, out _, false);

			Task.Run(() =>
			{
				// Inside the task, the schema call runs before the list insert.
				IMediaSchema.___x_xxx___x__x__x__x__x_(__xxxx_x_x__x_x_____x_.__x___xxxx_____x_____);
				__xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.__xxx__x________xx____x(_xx__xx__xx_______x_x_, _xx__xxx__xxx__xx_xxx___);
				return Task.CompletedTask;
			});

			return;
		}

		// Default path: the list is inserted at the current selection.
		__xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.__xxx__x________xx____x(_xx__xx__xx_______x_x_, __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx);
	}

	/// <summary>
	/// Rewrites each link target the parser reports. Three regex helpers are tried in order to
	/// recognise the target and extract a second value; the third one is bounded by 1000. If none
	/// matches, the target is cut at one marker and the value is taken from the last occurrence of
	/// another. An edit is recorded only when the converter returns something different, so
	/// unchanged links add no edits.
	/// </summary>
	string ___x_x___x__x____xx_x
	(
		string ______x___xxx_xx__x_x___, 
		____xxx_xx__x_x__xxx____ _xxx_xxxxx___xx_xx__x_
	)
	{
		var _xx_x_xx__xxx_______x = new List<TextEditReplacement>();

		MarkdownLineParser.ForEachLinkTarget
		(
			______x___xxx_xx__x_x___, 
			(_xxxxx___xxx__xxxx_, _x_xxxx__xxxxx_xxx_xx_) =>
			{
				bool _xx_x__xx_x_xx__xxx_xxx_;
				string _xx_x_xxx_x_xx_xxxx_x__;
				
				_xx_x__xx_x_xx__xxx_xxx_ = MarkdownRegexHelper._xx_xx____x_xx__________
				(
					_x_xxxx__xxxxx_xxx_xx_, out _xx_x_xxx_x_xx_xxxx_x__
				);

				if (!_xx_x__xx_x_xx__xxx_xxx_)
				{
					_xx_x__xx_x_xx__xxx_xxx_ = MarkdownRegexHelper.__x__xxx_xx_x__xx_xx___
					(
						_x_xxxx__xxxxx_xxx_xx_, out  _xx_x_xxx_x_xx_xxxx_x__
					);
				}

				if (!_xx_x__xx_x_xx__xxx_xxx_)
				{
					_xx_x__xx_x_xx__xxx_xxx_ = 
					MarkdownRegexHelper.__x_xx_x____xx_____
					(
						_x_xxxx__xxxxx_xxx_xx_, 1000, out  _xx_x_xxx_x_xx_xxxx_x__
					);
				}

				if (!_xx_x__xx_x_xx__xxx_xxx_)
				{
					var cut = _x_xxxx__xxxxx_xxx_xx_.IndexOf(_________xx_x_x__x__x__x("Ã", ""));

					// After this cut, the replacement below covers only the shortened target's
					// length, so text after the cut stays in place.
					if (cut != -1)
						_x_xxxx__xxxxx_xxx_xx_ = _x_xxxx__xxxxx_xxx_xx_.Remove(cut);

					// The value runs from the last marker to the end, marker included. With no
					// marker, it keeps whatever the last matcher wrote into it.
					cut = _x_xxxx__xxxxx_xxx_xx_.LastIndexOf(_________xx_x_x__x__x__x("\u0010", "\u009CÀ{eô\u0001+"));

					if (cut != -1)
						_xx_x_xxx_x_xx_xxxx_x__ = _x_xxxx__xxxxx_xxx_xx_.Substring(cut);
				}

				string _xx_xx_x___x_x___x_xxx_ = __x__xx__x__xx_x__xxx_x_
				(
					_x_xxxx__xxxxx_xxx_xx_, 
					_xxx_xxxxx___xx_xx__x_, 
					_xx_x__xx_x_xx__xxx_xxx_, 
					_xx_x_xxx_x_xx_xxxx_x__, 
					out _, 
					_x_xxxxxxx________xx_xxx
				);

				if (_xx_xx_x___x_x___x_xxx_ != _x_xxxx__xxxxx_xxx_xx_)
				{
					_xx_x_xx__xxx_______x.Add(new TextEditReplacement
					(
						_xxxxx___xxx__xxxx_,
						_x_xxxx__xxxxx_xxx_xx_.Length,
						_xx_xx_x___x_x___x_xxx_
					));
				}
			}
		);

		// All edits are collected first and applied at once, so each recorded offset refers to the
		// input string rather than a partly edited one.
		______x___xxx_xx__x_x___ = Ixlerio._x_x_x__x__x_x___x_xx_.TextEditReplacement.ApplyAll(______x___xxx_xx__x_x___, _xx_x_xx__xxx_______x);
		return ______x___xxx_xx__x_x___;
	}

	/// <summary>
	/// Deletes every span the parser reports by recording an empty replacement over its length,
	/// then applies all of them together.
	/// </summary>
	string __xxxx___x_xx__x_x_xx_x_(string _x__x_x___xx___x___xx_xx)
	{
		var __x___x_x__xx__xx_x___x = new List<TextEditReplacement>();

		MarkdownLineParser._xxx____x__x_x__xxx_x___
		(
			_x__x_x___xx___x___xx_xx, 
			(_xxxxx___xxx__xxxx_, ____xxxxx_____x__xxx____) =>
			{
				__x___x_x__xx__xx_x___x.Add(new TextEditReplacement
				(
					_xxxxx___xxx__xxxx_,
					 ____xxxxx_____x__xxx____.Length,
					 ""
				));
			}
		);
		
		_x__x_x___xx___x___xx_xx = Ixlerio._x_x_x__x__x_x___x_xx_.TextEditReplacement.ApplyAll(_x__x_x___xx___x___xx_xx, __x___x_x__xx__xx_x___x);
		return _x__x_x___xx___x___xx_xx;
	}

	/// <summary>
	/// Collapses text shaped as [X](X), with both halves equal, to X; anything else comes back
	/// unchanged. For example, "[abcd](abcd)" has length 12 and half 6, so the inner length is 4.
	/// The code checks '[' at 0, ']' at 5, '(' at 6 and ')' at 11, compares Substring(1,4) with
	/// Substring(7,4), and returns "abcd". The length must be even and above 8, so each inner part
	/// is at least 3 characters.
	/// </summary>
	string __xxx___x_x___x__x___xx_(string _xx___xx____x__xx____x__)
	{
		if (_xx___xx____x__xx____x__.Length > 8 && _xx___xx____x__xx____x__.Length % 2 == 0)
		{
			var _x__xx_x_xx_ = (_xx___xx____x__xx____x__.Length/2)-2;

			var _x__xx_x_xx__ = 1;
			var _x__xx_x_xx___ = (_xx___xx____x__xx____x__.Length/2)+1;

			if 
			(
				_xx___xx____x__xx____x__[_x__xx_x_xx__-1] == '[' &&	_xx___xx____x__xx____x__[_x__xx_x_xx___-1] == '(' &&
				_xx___xx____x__xx____x__[_x__xx_x_xx__ + _x__xx_x_xx_] == ']' && _xx___xx____x__xx____x__[_x__xx_x_xx___ + _x__xx_x_xx_] == ')'
			)
			{
				var _xxxxxx___x_x_x__ = _xx___xx____x__xx____x__.Substring(_x__xx_x_xx__, _x__xx_x_xx_);
				var _xx_x_x_x_xx____xx = _xx___xx____x__xx____x__.Substring(_x__xx_x_xx___, _x__xx_x_xx_);

				if (_xxxxxx___x_x_x__ == _xx_x_x_x_xx____xx) 
					return _xxxxxx___x_x_x__;
			}
		}
			
		return _xx___xx____x__xx____x__;
	}

	/// <summary>
	/// Inserts a string at the caret, or turns it into table sheet content when the caret sits on a
	/// table line.
	/// </summary>
	public void _xxxx____xx__x_x_xxxx___
	(
		string ___x_x____xxxxx_xx_____, 
		bool _x__x_xx_x_x___x__xx_xx
	)
	{
		___x_x____xxxxx_xx_____ = ___x_x____xxxxx_xx_____.Replace(_________xx_x_x__x__x__x("C_", "Dd1tc"), _________xx_x_x__x__x__x("O", "\u0014\u0003éD£^"));

		var _x__x_xx_xxxx____x_xxxx = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;

		// Processing is skipped when the feature flag is off, when the caret line is a code line,
		// or when the caller passes true. The text is then inserted after only the first Replace.
		bool _xx_x__xx_x_xx__xxx_xxx_ = 
		(
			!___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__
			||
			___x_xxx___xxx_x_x___x__.IsCodeLine(_x__x_xx_xxxx____x_xxxx.Line)
		)
		|| 
		_x__x_xx_x_x___x__xx_xx;

		bool _xx__xx__x_xxxxx_ = false;
		bool _xxxxx_xx__xxxx___ = false;
		bool _x_xxx___x___xx_x_x__xxx = false;

		if(!_xx_x__xx_x_xx__xxx_xxx_)
		{
			// The unmodified text is kept so that File.Exists and the size check test it, not the
			// unwrapped or tab-converted version.
			var _x_xx_xxx_x_xx__xx_xx_ = ___x_x____xxxxx_xx_____;
			___x_x____xxxxx_xx_____ = __xxx___x_x___x__x___xx_
			(
				___x_x____xxxxx_xx_____
			);
			___x_x____xxxxx_xx_____ = _x_xxx__x__xx_x_xx_x_x
			(
				___x_x____xxxxx_xx_____
			);

			if (__xx_xx___xx_x__xx__x_x_._xxxxxx__x__xx_xx_x___x)
			{
				string target;

				// The first three matchers set one flag and a fourth sets another; both flags lead
				// to the same conversion. The target holds whatever the last tried matcher wrote.
				_xx__xx__x_xxxxx_ = MarkdownRegexHelper._xx_xx____x_xx__________(___x_x____xxxxx_xx_____, out target);

				if (!_xx__xx__x_xxxxx_)
					_xx__xx__x_xxxxx_ = MarkdownRegexHelper.__x__xxx_xx_x__xx_xx___(___x_x____xxxxx_xx_____, out target);

				if (!_xx__xx__x_xxxxx_)
					_xx__xx__x_xxxxx_ = MarkdownRegexHelper.__x_xx_x____xx_____(___x_x____xxxxx_xx_____, 1000, out target);

				if (!_xx__xx__x_xxxxx_)
					_xxxxx_xx__xxxx___ = MarkdownRegexHelper._xxxx__x__xxxx_x__x____x(___x_x____xxxxx_xx_____, out target);

				if (_xx__xx__x_xxxxx_ || _xxxxx_xx__xxxx___)
				{
					string title = "";
					long size = 0L;

					// If no file exists at that path, size stays 0, so the limit below never
					// blocks text that is not an existing file.
					if (File.Exists(_x_xx_xxx_x_xx__xx_xx_))
						size = new FileInfo(_x_xx_xxx_x_xx__xx_xx_).Length;

					// Only files under 50,000,000 bytes are converted. Larger files and conversion
					// errors report a message, pass the size to the optional callback and return
					// without inserting anything.
					if (size < 50000000L)
					{
						try
						{
							var replacement = __x__xx__x__xx_x__xxx_x_
							(
								___x_x____xxxxx_xx_____, 
								_x__x_xx_xxxx____x_xxxx, 
								_xx__xx__x_xxxxx_, 
								target, 
								out title, 
								_x_xxxxxxx________xx_xxx
							);

							// The title comes from the converter's out parameter and is joined
							// with the replacement between fixed fragments.
							___x_x____xxxxx_xx_____ = 
								_________xx_x_x__x__x__x("\tt", "") + title + 
								_________xx_x_x__x__x__x("=O", "}åù\u0003&") + replacement + 
								_________xx_x_x__x__x__x("r", "¨\u0015KRû®/¸À\u00138\u008EZ");
						}
						catch (Exception)
						{
							__x_x______x_xx_x_xxxx__.__xx__x_xxxxx_x_xxx__x_
							(
								WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_
								(
									_________xx_x_x__x__x__x("ú¢£½½»Æ\u0099\u009BÛBnu8VKLS^li", "1\u0016\u009EÖÀ)\t£÷Å[") + title + 
									_________xx_x_x__x__x__x(" n}5hLE\u0011T^4*1{\u0016\u0006P\u0015\u001B¥í÷þÄÌ\u0081", "\u0017Ôï$òø\u00A0¿\u0099"), 
									Array.Empty<object>()
								), 
								7121
							);
							// The callback is invoked with ?. so it is simply skipped when no
							// handler is set.
							__xx_xx___xx_x__xx__x_x_._xxxx_x__x____xx_xxxxx?.Invoke(size);
							return;
						}
					}
					else
					{
						__x_x______x_xx_x_xxxx__.__xx__x_xxxxx_x_xxx__x_
						(
							WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_
							(
								_________xx_x_x__x__x__x("", "YÓïÚ5Ô") + title + _________xx_x_x__x__x__x("", "+\u0090S·"), 
								Array.Empty<object>()
							), 
							7126
						);
						__xx_xx___xx_x__xx__x_x_._xxxx_x__x____xx_xxxxx?.Invoke(size);
						return;
					}
				}
				else if (MarkdownRegexHelper._xx_xx________xx_x__x(___x_x____xxxxx_xx_____, out _, out var data))
				{
					// Byte data found by this matcher is written to a new file. The flag then
					// allows the prefix below and rules out the background sheet task.
					_x_xxx___x___xx_x_x__xxx = true;
					___x_x____xxxxx_xx_____ = _xxxx_xx_______x_x__x(data, _x__x_xx_xxxx____x_xxxx, target);
				}
			}

			// A fixed prefix is added only on lines that pass this check, and only when one of the
			// three conversions ran.
			if
			(
				___x_xxx___xxx_x_x___x__._xx____x_xxxx____x_x_x_(_x__x_xx_xxxx____x_xxxx.Line) &&
				(_xx__xx__x_xxxxx_ || _xxxxx_xx__xxxx___ || _x_xxx___x___xx_x_x__xxx)
			) 
				___x_x____xxxxx_xx_____ = _________xx_x_x__x__x__x("ý", "(³í.ÙÙøy{åÂ\u0015") + ___x_x____xxxxx_xx_____;

			if
			(
				___x_xxx___xxx_x_x___x__.IsTableLine(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line)
			)
			{
				// This is a three-step swap. Occurrences of the first fragment are parked under a
				// placeholder so the second Replace cannot touch them, and the placeholder then
				// becomes the final fragment.
				var placeholder = _________xx_x_x__x__x__x("(1:3`BWu'\u001C.41\u0001'\u001B\u0017åª£´½", "(¸õ2»>\"");

				___x_x____xxxxx_xx_____ = ___x_x____xxxxx_xx_____.Replace(_________xx_x_x__x__x__x("\u009Fà", ""), placeholder);
				___x_x____xxxxx_xx_____ = ___x_x____xxxxx_xx_____.Replace(_________xx_x_x__x__x__x("\u0089", "[j\\a¹/"), MarkdownLineParser.__x__x_x___xxxx__x___x_);
				___x_x____xxxxx_xx_____ = ___x_x____xxxxx_xx_____.Replace(placeholder, _________xx_x_x__x__x__x("¯Ð", ""));
			}
			else
			{
				___x_x____xxxxx_xx_____ = MarkdownLineParser._x____xxx_x__x_xxxx__x
				(
					___x_x____xxxxx_xx_____
				);
			}

			if 
			(
				___x_xxx___xxx_x_x___x__.IsTableLine(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line)
			)
			{
				// The text is parsed as table lines. An invalid table reports code 7166 and stops;
				// a valid one is written into the sheet and returns before the normal insert.
				____x___xx_xx_xxxxx___
				(
					___x_x____xxxxx_xx_____, out bool found, out bool invalid, out var lines, out int lineOffset
				);

				if (found && invalid)
				{
					__x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_
					(
						WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_
						(
							_________xx_x_x__x__x__x("Óëâìú\u0086ÎÕÕ¡¬¼»»\u0081Ì\u0091\u009Fahed{\u0005O_S1* 7/\0K\u0011\u0016îóïüòÐ\u008AÓ×Ë®í\u00A0º\u0080\u0085\u0095×\u009Fhi4uMG\u001DC_' 6z\r\u0001\u0001\u0013\u000E¤üúðÃÏ\u008EÖÝ\u00AD¤¾¬ÿ\u0084\u0088Ô\u008Bbye}{\u0006DZO-i1w*\u0004\u000E\u001F\u001F¡ëêúñ", ""), 
							Array.Empty<object>()
						), 
						7166
					);
					return;
				}

				if (found)
				{
					var placement = __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line);
					// firstLine is one less than the placement's start value and lastLine is its
					// end value. Together with the line count and offset, they are passed to
					// ApplySheetLines inside the callback.
					var firstLine = placement._____x_xxx_x____xxxx____(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx) - 1;
					var lastLine = placement._____x_xx___xxx________x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx);
					var lineCount = lines.Length;

					______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_
					(
						__xx_xx___xx_x__xx__x_x_, 
						__xx__x_xxxxx__x__xx__, 
						__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, 
						sheet => ApplySheetLines(sheet, lines, firstLine, lastLine, lineCount, lineOffset)
					);
					return;
				}
			}
			else
			{
				// Outside tables, only the part before a marker is tested as a table row. A fixed
				// prefix is added when that part is a row and the caret column is not the default.
				string head;

				if (___x_x____xxxxx_xx_____.Contains(_________xx_x_x__x__x__x("%", "")))
					head = ___x_x____xxxxx_xx_____.Remove(___x_x____xxxxx_xx_____.IndexOf(_________xx_x_x__x__x__x("\u0017", "")));
				else
					head = ___x_x____xxxxx_xx_____;

				if
				(
					__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Column != default &&
					MarkdownLineParser.IsTableRow(head, out _)
				)
					___x_x____xxxxx_xx_____ = _________xx_x_x__x__x__x("Ç", "ÆQ\u008E'?\u0084öó") + ___x_x____xxxxx_xx_____;

				string tail;

				// The tail is the text after the last marker, unless the text ends with another
				// fragment. A fixed suffix is appended when the selection end differs from the
				// line-derived position and the tail is a table row.
				if 
				(
					___x_x____xxxxx_xx_____.Contains(_________xx_x_x__x__x__x("Î", "\u000B\u0018ã½Øê¯.")) && 
					!___x_x____xxxxx_xx_____.EndsWith(_________xx_x_x__x__x__x("9", "ÒÔÏ»«"))
				)
					tail = ___x_x____xxxxx_xx_____.Substring(___x_x____xxxxx_xx_____.LastIndexOf(_________xx_x_x__x__x__x("¾", "ï\u000FY\\")) + 1);
				else
					tail = ___x_x____xxxxx_xx_____;

				if
				(
					__x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_ != ___x_xxx___xxx_x_x___x__.______x_x_x_xxxxxx_xxx_(__x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_.Line) &&
					MarkdownLineParser.IsTableRow(tail, out _)
				)
					___x_x____xxxxx_xx_____ = ___x_x____xxxxx_xx_____ + _________xx_x_x__x__x__x("/", "®ån\"");
			}

			// Link targets are rewritten last, after table handling, using the caret position.
			___x_x____xxxxx_xx_____ = ___x_x___x__x____xx_x(___x_x____xxxxx_xx_____, _x__x_xx_xxxx____x_xxxx);
		}

		// This check runs even when processing was skipped. The selected text from a second text
		// source and the URL are joined between fixed fragments and inserted in place of the
		// pasted text.
		if
		(
			___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ &&
			__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.HasSelection &&
			MarkdownRegexHelper.IsUrl(___x_x____xxxxx_xx_____) &&
			__xx_xx___xx_x__xx__x_x_._x_x___xxx_x_x__xxx_xx_
			(
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_
			)
		)
		{
			var prefix = __xx_xx___xx_x__xx__x_x_._x__x_x____xxxx__x_xxxxx.GetText
			(
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
				__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,
				false
			);
			var body = ___x_x____xxxxx_xx_____;
			var combined = 
				_________xx_x_x__x__x__x("&", "äþ\u0001\u0098ÅÈ¥xÄ") + prefix + 
				_________xx_x_x__x__x__x("o\u0011", "") + body + 
				_________xx_x_x__x__x__x("o", "");

			_x_xx__x_x_xxx___x_xxx__(combined, out _, out _, false);
			return;
		}

		_x_xx__x_x_xxx___x_xxx__(___x_x____xxxxx_xx_____, out _, out _, false);

		// Sheet processing runs only when no conversion ran, processing was not skipped, the text
		// is a URL and the setting is on. The task is not awaited, so its exceptions are not
		// observed here.
		if
		(
			!_xx__xx__x_xxxxx_ && !_xxxxx_xx__xxxx___ && !_x_xxx___x___xx_x_x__xxx && !_xx_x__xx_x_xx__xxx_xxx_ &&
			MarkdownRegexHelper.IsUrl(___x_x____xxxxx_xx_____) &&
			MarkdownParserSettings.__xx_xx___xxx_xx__xx_xx
		)
		{
			Task.Run(() => ProcessSheetTextAsync(___x_x____xxxxx_xx_____, _x__x_xx_xxxx____x_xxxx));
		}
	}

	private string _xxx__xx_____x_xxxxxxxxx(string ___x__x_x_x_x_xx_xx_xxxx)
	{
		// Removes every occurrence of two fixed fragments.
		return ___x__x_x_x_x_xx_xx_xxxx.Replace(_________xx_x_x__x__x__x("Ä", ":Qe®yÕE\u0013ÍE\u0089"), "").
		Replace
		(_________xx_x_x__x__x__x("ü", ""), ""
		);
	}

	/// <summary>
	/// Turns tab-separated lines into pipe rows, and returns the input unchanged if it lacks a
	/// marker. A line counts only when a tab follows a non-tab character: "a\tb" becomes fragment +
	/// "a|b" + fragment, while "\tab" is left alone. In a counted line, every tab becomes '|',
	/// leading ones included.
	/// </summary>
	private string _x_xxx__x__xx_x_xx_x_x(string ______x_xx___xxx_x_x_)
	{
		if (!______x_xx___xxx_x_x_.Contains(_________xx_x_x__x__x__x("Ó", "oí\u0005xó%\u0016\u00A0")))
			return ______x_xx___xxx_x_x_;

		// The split is on '\n' only, so a preceding '\r' stays at the end of each line.
		string[] _xx_x__x_xxxx_x_ = ______x_xx___xxx_x_x_.Split('\n');
		bool ____xxxx_x_x_____ = false;

		for (int _xx_xxx___x_______ = 0; _xx_xxx___x_______ < _xx_x__x_xxxx_x_.Length; ++_xx_xxx___x_______)
		{
			bool __x_xx__xxx_x_x_x___x_x = false, _x___xx_x_xxx__x___x_ = false;

			string _x___xxx__x__x__x___x = _xx_x__x_xxxx_x_[_xx_xxx___x_______];
			for (int _xxxxxx_x_______xx = 0; _xxxxxx_x_______xx < _x___xxx__x__x__x___x.Length; ++_xxxxxx_x_______xx)
			{
				if (_x___xxx__x__x__x___x[_xxxxxx_x_______xx] != '\t')
				{
					__x_xx__xxx_x_x_x___x_x = true;
				}
				else if (__x_xx__xxx_x_x_x___x_x)
				{
					_x___xx_x_xxx__x___x_ = true;
					break;
				}
			}

			if (_x___xx_x_xxx__x___x_)
			{
				_xx_x__x_xxxx_x_[_xx_xxx___x_______] = _________xx_x_x__x__x__x("@", "#Æ\u009D´;ù\u001C") + _xx_x__x_xxxx_x_[_xx_xxx___x_______].Replace('\t', '|') + _________xx_x_x__x__x__x(":", "kú\u009BDaY\u0086ÇÀ");
				____xxxx_x_x_____ = true;
			}
		}

		// Lines are rejoined with a fixed separator only when at least one changed; otherwise the
		// original string is returned.
		if (____xxxx_x_x_____)
		{
			return string.Join(_________xx_x_x__x__x__x("Ì", "Q~U¡c-_nuÞ"), _xx_x__x_xxxx_x_);
		}

		return ______x_xx___xxx_x_x_;
	}

	/// <summary>
	/// Writes the bytes to a new file and returns text that refers to its path. The file name is a
	/// fresh GUID, a fixed fragment and the given name, so repeated calls with the same name do not
	/// overwrite each other. The directory is derived from the caret position plus the editor's
	/// subfolder. File.WriteAllBytes creates or overwrites the file and throws if that directory
	/// does not exist.
	/// </summary>
	private string _xxxx_xx_______x_x__x
	(
		byte[] _x_x_xxx_x__xx_x____xxx_, 
		____xxx_xx__x_x__xxx____ _xx___xxxxx_x_____xxx_x, 
		string _xxxxxxx__x_xx___x_x 
	)
	{
		var _x_xxx_x_xx__x_x_ = Guid.NewGuid();

		var _x_xxxxx__x_xxxxxx_x = string.Concat($"{_x_xxx_x_xx__x_x_}", _________xx_x_x__x__x__x("\r", ""), _xxxxxxx__x_xx___x_x);

		var _xx__xxxx_x__xx_xx_ = 
		Path.Combine
		(
			___x_xxx___xxx_x_x___x__.________xx_x___xxxxxx__
			(
				_xx___xxxxx_x_____xxx_x
			), 
			__xx_xx___xx_x__xx__x_x_.___xxxx_xxxx___xxxxxx_xx, _x_xxxxx__x_xxxxxx_x
		);

		File.WriteAllBytes(_xx__xxxx_x__xx_xx_, _x_x_xxx_x__xx_x____xxx_);
		// The full path is placed between two fixed fragments, and the caller uses the result in
		// place of the pasted text.
		return _________xx_x_x__x__x__x("", "\u0019ÆÍ\r³¼¦]Û|") + _xx__xxxx_x__xx_xx_ + _________xx_x_x__x__x__x("\n", "x8Ó\u009EéÞ\u0099ÆKtÃ");
	}
}
