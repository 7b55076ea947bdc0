/*
 * Adds saving, exporting and title display to the partial class. ExportBackup writes an export
 * into a folder it creates and then opens the written path, while SaveSnapshot and SaveAs each
 * pick a path and title and hand both to SaveTo. SaveTo runs an exporter over the view from
 * GetCurrentView and publishes a progress object as it goes. The title is chosen the same way in
 * every path, by the same boolean field. ShowThoughtTitle and GetThoughtLabel build display text
 * for a thought, and both append the link from GetBelleRen. Static fields are shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WelreLio._x_x_x_________xx_____x
{
	public partial class _xx__x_x_x__xx__xxx___xx
	{
		/// <summary>
		/// Fetched once per type, when the type is initialized; its name comes from the
		/// two-argument string helper.
		/// </summary>
		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(_xx_xx___xx__xxxx_x_x__("", ""));
		private static bool isInitialized = false;
		private static readonly string LinkPattern = _xx_xx___xx__xxxx_x_x__("¨Ô+_J(2\u001Fp\u001F\u0012\u001Efx\u0015\u0005UAJ'ª¡Ó¹µÿ\u009B\u009F\u0080\u0081ê\u0088´ñ\u0085·\u008AÀ}*U%1\u001Ak\u001C~^k+\t V\u0014],N¨µÒ·çÉ\u0082Ðà¿ÿ¯ô»×ÃÌ½)Ms4FzU\u0001An\u0011auf'@2\u001A¯ïÍì¯\u0097Ñ\u009Aæîæ«·©\u0085·Ý\u0094e%f{|CNAeoo\u0015eqZ+\\>\u001E«ëÉà\u009AÔ\u009Dì\u008Eèõ\u0092÷§\u0089Â\u0090\u00A0~8n7z\u0018\u0002\u000F|i\r3t\u0006:\u0015A\u0001®Ñ¡µ¦ç\u0080òÚï¯\u008D¬ê\u0098Á¨Ê/0Q:XD\u0001Ug:y}+t8EZ\tîàòâùÁÚÍÒÏ¡±§\u00AD\u0085\u0095\u0097\u009E\u0098/", "Älâà\u008F\u0001\u00AD");
		/// <summary>
		/// Compiled once during type initialization, so an invalid pattern string would make the
		/// first use of the type throw a TypeInitializationException.
		/// </summary>
		private static readonly Regex LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled);
		/// <summary>
		/// Tuple overrides Equals and GetHashCode, so two keys with the same Guid and int find the
		/// same entry even when they are different objects.
		/// </summary>
		private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> requestTimes = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();
		private static readonly string TagPattern = _xx_xx___xx__xxxx_x_x__("", "&\u001D2¯¥¤2aûÀ");
		/// <summary>
		/// Built the same way as LinkRegex, and carries the same type-initialization risk if its
		/// pattern does not parse.
		/// </summary>
		private static readonly Regex TagRegex = new Regex(TagPattern, RegexOptions.Compiled);
		/// <summary>
		/// Static, so every instance of the class reads and writes one shared map keyed by Guid.
		/// </summary>
		private static Dictionary<Guid, __xxx_xx_xx_xx___x__x_x_> previewCache = new Dictionary<Guid, __xxx_xx_xx_xx___x__x_x_>();
		private static readonly string FileSuffix = _xx_xx___xx__xxxx_x_x__("\u00A0½¶¹\u0080\u009F", "æVHDløÅ");

		internal void ExportBackup()
		{
			string folder = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___xxxxxxx_________x_x();
			// Directory.CreateDirectory does nothing when the folder already exists, so repeated
			// exports reuse it. It must run before the two name-building calls and the writer
			// below use the folder.
			Directory.CreateDirectory(folder);
			// The boolean field chooses between a fixed name and one derived from the other title
			// field. The same field chooses the title further down, so the two stay consistent.
			string name = __xx___xxx_xxxxxx____xx_ ? _xx_xx___xx__xxxx_x_x__("lFDRM", "åJ,ÅÞ\u0097\u0082b%") : ___x_xx___xxxxxxx__x_x_._xxxx__xx__xxxxx_xx_xx__(_xx_xxx_x__xx__xx_x___.__xxx__x_xx_x__xx_x___xx, _xx_xx___xx__xxxx_x_x__("\u0089¿±\u0081", ""));
			// The file name is the field value, a separator, the chosen name and a fixed suffix,
			// all joined in that order.
			string filename = $"{___xx__xxx_x_xx_xxx__x}" + _xx_xx___xx__xxxx_x_x__("\u001B", "") + name + _xx_xx___xx__xxxx_x_x__("/`{{q", "");
			string path = Path.Combine(folder, filename);

			var organizers = new List<WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___>();
			// The list holds exactly one organizer, built from this object's Id and its other
			// property, with the All option.
			organizers.Add(new WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___(_x_xx_x__xxx__xx__x__x_._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.Id, _x_xx_x__xxx__xx__x__x_._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.__xx__x__xxxxxx______xx, WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x.______x_x__xxxx_xx__x__x.All));
			// Both name maps receive the same folder, so whatever they produce is tied to the
			// export location.
			Dictionary<string, string> thoughtNames = _xxxx_x_x__xxx_x_xx__xxx(_x_xx_x__xxx__xx__x__x_, true, __xxxx_x__xx_xx_x_____x_, organizers, folder);
			Dictionary<string, string> linkNames = __xx_xxx_x__x_x_xx_x_x_x(_xxxx__xxx__xxxx_xx___xx._x_x______xx_x_xx__x_x_x.__x______x_____x__x_x__, _x_xx_x__xxx__xx__x__x_, __xxxx_x__xx_xx_x_____x_, folder);

			string title = __xx___xxx_xxxxxx____xx_ ? ___xxx_________x_x______.____x_x_x_x______xxxx_x_(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx) : _xx_xxx_x__xx__xx_x___.__xxx__x_xx_x__xx_x___xx;
			// The path, the title and both name maps go to the writer together. The open call
			// below runs only after this call returns.
			____xxx_xxx__xxx___x_x_x()._xxxxx_xx_xxx___x_x_x__x(path, title, _xxxx__xxx__xxxx_xx___xx._x_xx__x____xxx__x__xxx, linkNames, thoughtNames);
			// Opens the written file, using a fixed prefix joined to the full path.
			___x_xx___xxxxxxx__x_x_.OpenUrl(_xx_xx___xx__xxxx_x_x__("", "î\u000Cv\u007Fí\u008AU¾") + path, true);
		}

		internal void SaveSnapshot()
		{
			// The target path is built from a fixed name rather than chosen by the user, so each
			// snapshot goes to the same place.
			string path = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(_xx_xx___xx__xxxx_x_x__("\u0019éÿ¹ëÐÀÞÃ\u0090µ¨µ", ""));
			string title = __xx___xxx_xxxxxx____xx_ ? ___xxx_________x_x______.____x_x_x_x______xxxx_x_(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx) : _xx_xxx_x__xx__xx_x___.__xxx__x_xx_x__xx_x___xx;
			Ixlerio._x_xx__xxxx_x__x__x___.__xx__xx__x__x__x__x_x version = Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x.__xx____x__x__xx__xxxxx_(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_);
			// The callback that records the path with the version runs only when the export
			// reports completion, after the progress object has been marked Completed.
			SaveTo(title, path, true, () =>
			{
				_xxx_x__x__x__x___x_x._x__x__x__x__x_x____xxx(path, version);
			});
		}

		internal void SaveAs(bool exportAll)
		{
			Xwt.SaveFileDialog dialog = new Xwt.SaveFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("5\u000F\u000EêþçÞÈÉÃÙÚê\u0098·µ\u0085\u0084\u009A³\u0095hnVpAKARh*>==", ""), 0, false));
			string title = __xx___xxx_xxxxxx____xx_ ? ___xxx_________x_x______.____x_x_x_x______xxxx_x_(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx) : _xx_xxx_x__xx__xx_x___.__xxx__x_xx_x__xx_x___xx;
			// The initial name is the processed title, a separator, the local time in a fixed
			// format and a trailing string.
			dialog.InitialFileName = ___x_xx___xxxxxxx__x_x_._xxxx__xx__xxxxx_xx_xx__(title, "") + _xx_xx___xx__xxxx_x_x__("", "Q\u0007T\u001Aã;") + DateTime.Now.ToString(_xx_xx___xx__xxxx_x_x__("øñöï°éæ\u009FÝ¤ç¦½ñ\u008E\u0087Ü\u008Bs", "çø¨÷\u008D×¥")) + _xx_xx___xx__xxxx_x_x__("\u0092³®·", "");
			Xwt.FileDialogFilter filter = new Xwt.FileDialogFilter(_xx_xx___xx__xxxx_x_x__("×ÊÓ¼åÃÝÝ", "Dß\u0006]<\u000C±ý51W"), new string[] { _xx_xx___xx__xxxx_x_x__("yt\u0011\u000C\t", "") });
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;
			// If the user cancels, Run returns false and nothing is exported.
			if (!dialog.Run(__x_xx__xxxx_x___xxxx__.Current))
				return;

			string extension = _xx_xx___xx__xxxx_x_x__("B\u0003\u001Eç", "+gòæ\u009E(ÍscZé");
			string path = dialog.FileName;
			// The extension is added only when it is missing. For example, "notes" gets the
			// extension appended, while a name that already ends in it, in any letter case, is
			// left unchanged.
			if (!path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
				path += extension;

			// Passes no completion action, so nothing runs after this export beyond the progress
			// update.
			SaveTo(title, path, exportAll, null);
		}

		internal void SaveTo(string name, string path, bool exportAll, Action completed)
		{
			Ixlerio._xx__xx___x___xx__x_xx_x.__x____xx_xx__xxxxx_x_x_ exporter = Ixlerio._xx__xx___x___xx__x_xx_x.__x____xx_xx__xxxxx_x_x_.__x____xx_xxx_____x__x_x(____xxx_xxx__xxx___x_x_x());
			exporter.__x_x__xxx__x_x_xxxxxx_x = _xxxx__xxx__xxxx_xx___xx.__x_x__xxx__x_x_xxxxxx_x;
			// The exporter is given the current view and the scope flag before the export starts.
			exporter.________x__xxxx__x______(GetCurrentView(), exportAll);

			WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx progress = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx._xx___xxx_x___x_xx_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "ÕÌ³\u0099§±`mKá"), 0, false), _x_xx_x__xxx__xx__x__x_.__x_x__xxx_xx_x_xx__x_x_, WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Running, WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.Export);
			// The progress object is published once in the Running state before any export work,
			// so it is visible from the start.
			__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(progress);

			Ixlerio._x_xx__xxxx_x__x__x___.__xx__xx__x__x__x__x_x version = Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x.__xx____x__x__xx__xxxxx_(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_);
			// Progress arrives as a fraction from 0 to 1. The cast truncates, so 0.456 gives 45
			// and the value reaches 100 only at exactly 1.
			exporter.__xx____xxx___x_xx____x(path, name, _xx_x_x_xx__x_x__x______._x_x_xx_______x_x_x___, version, 75, false, (int count, float fraction) =>
			{
				progress.__x__xx_xx____x_xx____ = (int)(fraction * 100f);
				__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(progress);
				Console.WriteLine(_xx_xx___xx__xxxx_x_x__("", "\">\u0015Ð0ò\u0095") + $"{count}" + _xx_xx___xx__xxxx_x_x__("", "L\u0013\u0098íÅ®") + (fraction * 100f).ToString(_xx_xx___xx__xxxx_x_x__("Ó\u0095", "ä\u0012\u001F\u0087mqÕ sðñ\u008AAÐýº©\u00A0")) + _xx_xx___xx__xxxx_x_x__("41", "I0\t\u008EÁ+Ëï\u0001"));
			}, () =>
			{
				progress._xxxx__x_xx_x__xx__xx_x_ = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Completed;
				__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(progress);
				// The completed action is optional. A null value is skipped, which is how SaveAs
				// calls this method.
				completed?.Invoke();
			});
		}

		internal Ixlerio._xx__xx___x___xx__x_xx_x.__xxx____x___xxxx_xxx___ GetCurrentView()
		{
			// Returns the field itself, so ExportBackup, which reads the same field directly, and
			// SaveTo work on the same view.
			return _xxxx__xxx__xxxx_xx___xx._x_xx__x____xxx__x__xxx;
		}

		public void ShowThoughtTitle(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought, bool plainOnly)
		{
			// A null thought returns before any text is shown.
			if (thought is null) return;

			string value = "";

			if (_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
			{
				value = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____, false);
			}

			bool handled;
			// An empty lookup result or plainOnly both fall back to the plain label. Otherwise the
			// looked-up value is wrapped together with the thought's link.
			if (String.IsNullOrEmpty(value) || plainOnly)
			{
				_xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(GetThoughtLabel(thought), out handled, false);
				return;
			}

			_xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(_xx_xx___xx__xxxx_x_x__("û", "Èy_þ\u0013?ÞWÆÒ\u0004") + value + _xx_xx___xx__xxxx_x_x__("\u001Do", "M®ÒqEº\u001A") + GetBelleRen(thought) + _xx_xx___xx__xxxx_x_x__(".", "3ÅJÃ4"), out handled, false);
		}

		public string GetThoughtLabel(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought)
		{
			// The label joins helper strings around a call on the thought's field, passing true,
			// followed by the link from GetBelleRen.
			return _xx_xx___xx__xxxx_x_x__("^", "\u001Ap²ÇÝE\u0002ÓP") + Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___x_______x_xx___xxxx__(thought._______xx______xx_______, true) + _xx_xx___xx__xxxx_x_x__("Ã\u008D", "/+|Ç\r\u009Eìäs¯S") + GetBelleRen(thought) + _xx_xx___xx__xxxx_x_x__("\n", "");
		}

		public string FormatValue(long value)
		{
			// The INativeClientUtilities instance is looked up again on every call, and the
			// formatting is delegated to it.
			return __x_xxx_xx_x_xxxxxxxx_._xxx_xxxx_xx__xxxxxx_x__.__x__x_xx_x___xx__xx_xx_<WelreLio.__x__x_xx____x______x_x_.INativeClientUtilities>()._xxx___x_xx_________x_xx(value);
		}

		private string GetBelleRen(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought)
		{
			string link;
			// When the thought's BrainId matches the field, the link call passes null and false.
			// Any other thought gets a value derived from the same object, with true.
			if (thought.BrainId == _x_xx_x__xxx__xx__x__x_.______xx_x_x_x_xxxx__x)
				link = _x_xx_x__xxx__xx__x__x_._xxx____xxxxx___xxxxxx__(thought, null, false);
			else
				link = _x_xx_x__xxx__xx__x__x_._xxx____xxxxx___xxxxxx__(thought, ___x_xx___xxxxxxx__x_x_.___xx_x_x_xxxx__xx____x_(_x_xx_x__xxx__xx__x__x_), true);
			return link;
		}

		/// <summary>
		/// Immutable after construction. Created is stamped in UTC when the object is made, so ages
		/// can be compared across time zones.
		/// </summary>
		private class ScrollMark
		{
			public readonly Guid ThoughtId;
			public readonly float X;
			public readonly float Y;
			public readonly DateTime Created;

			public ScrollMark(Guid thoughtId, float x, float y)
			{
				Created = DateTime.UtcNow;
				ThoughtId = thoughtId;
				X = x;
				Y = y;
			}
		}

		/// <summary>
		/// The values are explicit, so a stored integer maps back to the same state even if the
		/// members are reordered.
		/// </summary>
		private enum PanelState
		{
			None = 0,
			Loading = 1,
			Ready = 2,
			Editing = 3,
			Saving = 4,
			Closed = 5,
		}

		/// <summary>
		/// The values are explicit, with None as the zero default that an uninitialized field
		/// takes.
		/// </summary>
		internal enum ExportScope
		{
			None = 0,
			Selection = 1,
			Thought = 2,
			All = 3,
		}
	}
}
