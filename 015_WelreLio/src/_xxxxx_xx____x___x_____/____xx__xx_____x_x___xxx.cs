/*
 * An Xwt VBox panel, acting as an IIxlerioNotesEditor, that writes log and export files and
 * inserts thought links into the editor. Logging builds a file path inside a directory it first
 * ensures exists, then hands path, image path and option objects to the value returned by
 * _xx_x___x_x_xx_____xx_(). Exporting runs in two stages: the one-argument overload asks the user
 * for a target file and then calls the four-argument overload, which drives the exporter and
 * reports progress through a Notice. Link insertion formats a thought either as a plain link or
 * with a title around it. Compiled regexes and dictionaries held in static fields are shared by
 * every instance.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Ixlerio.____xxxxxx__x___x__x___;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using Xwt;


namespace WelreLio._xxxxx_xx____x___x_____;

public partial class ____xx__xx_____x_x___xxx : VBox, IIxlerioNotesEditor
{
	/// <summary>
	/// Directory.CreateDirectory does nothing when the folder already exists, so calling this
	/// method again does not fail at that step. The file name is the prefix field, a separator, an
	/// ending chosen by _____x_xxx__xx_____xx_xx, and a suffix.
	/// </summary>
	internal void _xx_xx_xx__x__xxx______x()
	{
		var inpMemoryLogsPath = _x_xxx____x___x__x_____x._____x__xxx___x__x___xx._xxx_xxxx_xx_______xx_();
		Directory.CreateDirectory(inpMemoryLogsPath);

		// When the flag is set the ending is a constant. Otherwise the ending is derived from
		// __x_x_x___xxxx__x_xxx.Name, so files for different sources get different names.
		var fileNameEnd = _____x_xxx__xx_____xx_xx ? __x____xx_xxx_____xx_x_x("", "") : _x_xx_xx__x__x_x_xx____.__x_xxxxxxx__xxx_xx___x_(__x_x_x___xxxx__x_xxx.Name, __x____xx_xxx_____xx_x_x("h\\P&", "¿\u0016¹\u009Eº"));
		var fileName = $"{_x__xx_xx___x__x__x_x___}{__x____xx_xxx_____xx_x_x("9", "ú\u0007ÇJjiÌê")}{fileNameEnd}{__x____xx_xxx_____xx_x_x("7HSCY", "0Êx¥'")}";
		var filePath = System.IO.Path.Combine(inpMemoryLogsPath, fileName);

		// Exactly one import target is passed: the current view item's Id and its related value,
		// with the None mode.
		var thoughtIds = new List<___x_x_xxxx_x__xx__xxxx_.ImportTarget>
		{
			new(_x__x_xxx__xx_x_xx_x__x_.View._xxxx_____x___xx__x__xx.Id,
				_x__x_xxx__xx_x_xx_x__x_.View._xxxx_____x___xx__x__xx._x__xxx_____x___xx_xx___, ___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___.None),
		};

		var loggerOptions = _xx___xx_xx_xx_x___x_xx_(_x__x_xxx__xx_x_xx_x__x_, true, _xxx__x_xxx________xx_x, thoughtIds, inpMemoryLogsPath);
		var thoughtsOptions = _x_x_____xx__x__x_x___(___xxxxx_xxxxx_xxxx_xxx_.__xx_x_x_x__x_x___xx_x._xx___xx_xx_x_x_xx__x_x, _x__x_xxx__xx_x_xx_x__x_, _xxx__x_xxx________xx_x, inpMemoryLogsPath);

		// The same flag-dependent image path expression is repeated in the export methods, so a
		// change here should be made in all three places.
		var imgPath = _____x_xxx__xx_____xx_xx ? _x__x_xxxxxx____xxxx__x.__x_____x_xx_xx__x_x___(_x__xx_xx___x__x__x_x___, _x__xxx_x_xx___xx____xx) : __x_x_x___xxxx__x_xxx.Name;
		_xx_x___x_x_xx_____xx_()._xxxxx__x__xx_x__xx__x_(filePath, imgPath, ___xxxxx_xxxxx_xxxx_xxx_._x_x____xx__x__x_xxxx_x_, thoughtsOptions, loggerOptions);
		_x_xx_xx__x__x_x_xx____.___x_x_x__xxx_xx_x___x_(__x____xx_xxx_____xx_x_x("©¿±\u0081ÑÝÖ", "") + filePath, true);
	}

	/// <summary>
	/// Exports to a name from the helper with ignoreCache true. The lambda runs only after the
	/// exporter reports completion, so _xxxxx_xx_x__x_xx__x__x gets a file that has already been
	/// written.
	/// </summary>
	internal void ___xxxx__xx_x_____x_x__x()
	{
		var name = _x_xxx____x___x__x_____x._____x__xxx___x__x___xx.__x_xx_x_x__x__xxxx_xx(__x____xx_xxx_____xx_x_x("³³\u0091Ç\u0081\u008Aiiz;lGL", ""));
		var imgPath = _____x_xxx__xx_____xx_xx ? _x__x_xxxxxx____xxxx__x.__x_____x_xx_xx__x_x___(_x__xx_xx___x__x__x_x___, _x__xxx_x_xx___xx____xx) : __x_x_x___xxxx__x_xxx.Name;

		var reg = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx__x__x__x_x_x___x__xx.___xxx__xx____x_x_x_x__x(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__, _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___);
		__xxxx___xx_x___xxx_____(imgPath, name, true, () =>
		{
			_x___x__xx__x_______x_x_._xxxxx_xx_x__x_xx__x__x(name, reg);
		});
	}

	internal void __xxxx___xx_x___xxx_____(bool ignoreCache)
	{
		// Builds the save dialog. The initial name is built from the image path, a constant, the
		// current local time in a fixed format and another constant.
		var saveFileDialog = new SaveFileDialog(_x___x_xx____xxx_x_xxx__.GetText(__x____xx_xxx_____xx_x_x("", ""), 0, false));
		var imgPath = _____x_xxx__xx_____xx_xx ? _x__x_xxxxxx____xxxx__x.__x_____x_xx_xx__x_x___(_x__xx_xx___x__x__x_x___, _x__xxx_x_xx___xx____xx) : __x_x_x___xxxx__x_xxx.Name;
		saveFileDialog.InitialFileName = _x_xx_xx__x__x_x_xx____.__x_xxxxxxx__xxx_xx___x_(imgPath, "") + __x____xx_xxx_____xx_x_x("\u001D\n$&<\u0013G", "Øð\u0086ìßÛ\"¯N") + DateTime.Now.ToString(__x____xx_xxx_____xx_x_x("", "ëãÁã\u008E1«\u001Cji\u0001nd")) + __x____xx_xxx_____xx_x_x("\u0003D_$", "Eþ\u001BÍ\u0081\u000F1½y");
		var filter = new FileDialogFilter(__x____xx_xxx_____xx_x_x("¦¹C,UsMM", "¥×§ÑJ+\u0016á"), new[] { __x____xx_xxx_____xx_x_x("a|)\u0004\u0001", "8òGØ¶") });
		saveFileDialog.Filters.Add(filter);
		saveFileDialog.ActiveFilter = filter;
		// Run returns false when the dialog is dismissed, and then nothing is exported and no
		// notice is shown.
		if (!saveFileDialog.Run(_xx_x___xxx__x_x_x_xx_x_.Current))
		{
			return;
		}

		var fileExt = __x____xx_xxx_____xx_x_x("", "");
		var fileName = saveFileDialog.FileName;
		// The extension is appended only when it is missing, compared case-insensitively, so a
		// name that already ends with it in other letter case is not extended twice.
		if (!fileName.EndsWith(fileExt, StringComparison.InvariantCultureIgnoreCase))
		{
			fileName += fileExt;
		}

		// onCompleted is null here, and that is allowed because the completion callback invokes it
		// with ?.
		__xxxx___xx_x___xxx_____(imgPath, fileName, ignoreCache, null);
	}
	/// <summary>
	/// Creates an exporter bound to the same object the logging method uses and copies a setting
	/// from the editor onto it before passing the current value from _x_xxxxx_x__xx___xxxx__. The
	/// notice is shown as InProgress before the export starts.
	/// </summary>
	internal void __xxxx___xx_x___xxx_____(string imagePath, string fileName, bool ignoreCache, Action onCompleted)
	{
		var exporter = _xx_x_xxx_xxx_x__x___xxx.__xxxxx_xxx___x__x_x____(this._xx_x___x_x_xx_____xx_());
		exporter._xx_x_xxx__x__xxxxx_xx__ = this.___xxxxx_xxxxx_xxxx_xxx_._xx_x_xxx__x__xxxxx_xx__;
		exporter._x_x____xxx_x_xxxxx_xxxx(this._x_xxxxx_x__xx___xxxx__(), ignoreCache);
		var exportLog = Notice.Create(_x___x_xx____xxx_x_xxx__.GetText(__x____xx_xxx_____xx_x_x("", "°ªÝ+\u0097ÅeãÇrÕ"), 0, false), this._x__x_xxx__xx_x_xx_x__x_.DisplayName, Notice.NoticeKind.InProgress, NoticeOptions.Export);
		_x_xxx____x___x__x_____x.Dialogs.ShowNotification(exportLog);

		var manifestIO = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx__x__x__x_x_x___x__xx.___xxx__xx____x_x_x_x__x(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__, _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___);
		// progress is treated as a fraction: 0.429 is shown as 42, because the int cast truncates
		// rather than rounds. Each step re-shows the same notice object and also writes the step
		// to the console.
		exporter._x_xx__xx___xx_x__x__x__(fileName, imagePath, _xxxx_x_x_xx_x___x____x._x____xx_x_x__xx____xx, manifestIO, 75, false, (step, progress) =>
		{
			exportLog._xx___x___x_xxxxxx_xxxxx = (int)(progress * 100);
			_x_xxx____x___x__x_____x.Dialogs.ShowNotification(exportLog);

			Console.WriteLine($"{__x____xx_xxx_____xx_x_x("", "")}{step}{__x____xx_xxx_____xx_x_x("v-\u0005\u000C\u0017\n\u00A0¯", "§3\tr\u0011j<")}{(progress * 100).ToString(__x____xx_xxx_____xx_x_x("¹Ï", "-ä\u000BÚÖ"))}{__x____xx_xxx_____xx_x_x("vs", "\u008D?7O\u001B¦\r\u008CFÔ")}");
		}, () =>
		{
			// On completion the notice kind changes to Exported and is re-shown before the
			// caller's callback runs.
			exportLog._x_xx____x_x__xxxx___ = Notice.NoticeKind.Exported;
			_x_xxx____x___x__x_____x.Dialogs.ShowNotification(exportLog);
			onCompleted?.Invoke();
		});
	}

	internal _x__xx___xxx_xxxxxx_____ _x_xxxxx_x__xx___xxxx__()
	{
		return ___xxxxx_xxxxx_xxxx_xxx_._x_x____xx__x__x_xxxx_x_;
	}

	/// <summary>
	/// A null thought is ignored. A title is looked up only when the editor flag is set, and the
	/// plain-link form is used when that lookup gives an empty or null title or when plainLink is
	/// true.
	/// </summary>
	public void _______xx_xxxxx_____xx_x(__x___x_x_xxx_x_xx_x thought, bool plainLink)
	{
		if (thought == null)
		{
			return;
		}

		var title = "";
		if (___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
		{
			title = _xxx__x_xxx________xx_x._xxx__x___xxx__xx_x_x_(___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, ___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, false);
		}

		if (string.IsNullOrEmpty(title) || plainLink)
		{
			___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(__xx_xxx_xx_xxxxxxx__x_(thought), out _, false);
		}
		else
		{
			___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(__x____xx_xxx_____xx_x_x("\u0099", "") + title + __x____xx_xxx_____xx_x_x("bn", "mJa&ÇR") + _xx_xx_x___xx__xxxxxx_xx(thought) + __x____xx_xxx_____xx_x_x("\u0018", ""), out _, false);
		}
	}

	/// <summary>
	/// Concatenates constants, the thought's converted field and its date text, so the result
	/// always ends with the date text and a closing constant.
	/// </summary>
	public string __xx_xxx_xx_xxxxxxx__x_(__x___x_x_xxx_x_xx_x thought)
	{
		return __x____xx_xxx_____xx_x_x("|", "qà$°¨Ú\u0012¦\u0018Ûµ") + Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(thought.___xx_x__xxxxxx_xxxxxxx, true) + __x____xx_xxx_____xx_x_x("\u009Fá", "äáë\u0010µÂzµ") + _xx_xx_x___xx__xxxxxx_xx(thought) + __x____xx_xxx_____xx_x_x("o", "\u000B-\u0012û¢À¦");
	}

	/// <summary>
	/// Resolves INativeClientUtilities from the service locator on every call and delegates the
	/// conversion of value to it.
	/// </summary>
	public string _xxxxxxxx_xxxxx_xxxx(long value)
	{
		return _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<INativeClientUtilities>().__________x_x__x___x(value);
	}
	
	/// <summary>
	/// A thought from the current BrainId gets date text without extra context. One from another
	/// brain passes a value derived from the view item and true, which adds that context.
	/// </summary>
	private string _xx_xx_x___xx__xxxxxx_xx(__x___x_x_xxx_x_xx_x thought)
	{
		string dateText;
		if (thought.BrainId == _x__x_xxx__xx_x_xx_x__x_.BrainId)
		{
			dateText = _x__x_xxx__xx_x_xx_x__x_._x___x_x_x_xxx_xx_x__x__(thought, null, false);
		}
		else
		{
			dateText = _x__x_xxx__xx_x_xx_x__x_._x___x_x_x_xxx_xx_x__x__(thought, _x_xx_xx__x__x_x_xx____.____xxx___xx___xxx_xx_xx(_x__x_xxx__xx_x_xx_x__x_), true);
		}

		return dateText;
	}

/// <summary>
/// A single logger shared by all instances.
/// </summary>
private static readonly ILogger ____x_____xx_____xxxxxxx = ______xx_x__x___xxxx_xxx.GetLogger(__x____xx_xxx_____xx_x_x("", "aßµÒ|\u0016üÆ\u0004"));
/// <summary>
/// An immutable record of an id and two floats, stamped with UtcNow when it is constructed, so its
/// age can be measured.
/// </summary>
private class _x_xxx_xx_____xx__x__x__
{
	public readonly Guid _____xxxx_xxx__x_xx;
	public readonly float _x____xxxxxx__xxx__xxx_;
	public readonly float __x___xxxxx__x___xx_;
	public readonly DateTime _xx______x_x_x__xxx__x;
	public _x_xxx_xx_____xx__x__x__(Guid id, float first, float second)
	{
		_xx______x_x_x__xxx__x = DateTime.UtcNow;
		_____xxxx_xxx__x_xx = id;
		_x____xxxxxx__xxx__xxx_ = first;
		__x___xxxxx__x___xx_ = second;
	}
}
/// <summary>
/// Static, so the flag is shared across every instance and starts false.
/// </summary>
private static bool __xx_xxxxxx______xx__x = false;
private static readonly string __xx___xx__xxxx__xx_xx__ = __x____xx_xxx_____xx_x_x("h\u0014j\u001C\u000Bgs\\1XSÝ§§ÔÆ\u0094\u0086\u008Bäëî\u0092úô¸ÚÜÁA*Ht1EwJ\0Bk\u0016dv[(]1\u001F¨êÎá\u0095Õ\u0082í\u008Déò\u0093ô¦\u0086Ã\u0093¡\u007F?o4{\u0017\u0003\u000C}n\u000C0u9;\u0016@\u0006¯Ò\u00A0º§ä\u0081õÛì®\u0092\u00ADìÖ\u0096Û¥.&kwiEw\u001DT$j'8=\u0004\u000F\u0002$P®Ö¤¶\u009Bè\u009Dñßèª\u008E¡Ù\u0095Â\u00ADÍ(5R7gI\u0002P`?\u007F/t;WCL=®ÌðµùûÖ\u0080Æï\u0092àúç¤Áµ\u009B/oMl*X\u0001h\nlq\u000E{\u001B\u0005F\u0014$û¶¼èµÿ\u0084\u0099ÈÑ¡±£¾\u0080\u0099\u008C\u009D\u008EaqgmEUW^Xl", "");
/// <summary>
/// The pattern is compiled once, when the type initializes, and reused by all instances.
/// </summary>
private static readonly Regex _xxx_xx___xx_x__xxx_x__ = new(__xx___xx__xxxx__xx_xx__, RegexOptions.Compiled);
/// <summary>
/// The key pairs a Guid with an int and the value pairs a DateTime with an int. The dictionary
/// lives for the whole process because it is static.
/// </summary>
private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> ___x_xxx_xxxxx_xx__xx_xx = new();
private static readonly string _x___x__xx____x____x_ = __x____xx_xxx_____xx_x_x("", "$[EzÖÞ·");
private static readonly Regex _x_____x_x_xxxx_xxx___x = new(_x___x__xx____x____x_, RegexOptions.Compiled);
private static Dictionary<Guid, _xx_x_xxxxx__x_xx_xx> _xx__x_xx_x__x_xx___x = new();
private static readonly string __xx_x_x_xxx_x__x_x_ = __x____xx_xxx_____xx_x_x("", "");
/// <summary>
/// A private enum with six members.
/// </summary>
private enum __x_xx_x_x_____x___x_x_
{
	___xx_xx_xxx___xxxxx__xx,
	__xx_xxxxx_xxx_x___xx_x_,
	___xxxxx_x___xx_x_xxxx__,
	__xx__x_xxxx_x__x____xx,
	_x_xx___xxxx__xx_x__x___,
	_xx_xxxxx__x_x_x__xxx__x,
}

/// <summary>
/// An internal enum with four members, visible elsewhere in the assembly.
/// </summary>
internal enum _x_xxxx_x_xxxx_xx__x_xx_
{
	__x__x______x_x_xx___xx,
	_x___xx_x_xxx_xxxxx_x_xx,
	__x_x_xxxxx_xx_____xx___,
	__xxx__x_x_x_x______x_xx,
}
}
