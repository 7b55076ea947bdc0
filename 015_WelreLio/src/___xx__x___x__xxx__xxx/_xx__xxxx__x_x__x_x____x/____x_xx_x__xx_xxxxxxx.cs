/*
 * Creates a new brain, optionally seeded from a built-in brain, and fills it with content from a
 * template embedded in the assembly. Execution first resolves the built-in brain named by the
 * current settings and uses its name as the dialog's default. It then asks for a name and, if one
 * is given, creates and populates the brain on a background task. Every UI call from that task is
 * marshalled back with Xwt.Application.Invoke. PopulateBrain reads the embedded template, imports
 * it into the brain's store, sets the brain ID setting, processes items of one kind and finishes
 * the store.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;

[___x_________xxxx______x("Brain.CreateBrainWithHelp")]
public class ____x_xx_x__xx_xxxxxxx : _x___xx_x_xx__xxx___xx_x
{
	/// <summary>
	/// The logger name is stored XOR-encoded and is restored by Decode when the class is first
	/// initialised.
	/// </summary>
	private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger =
		WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x
			._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("", "5|\u0089eÊv\u00068x.ë"));

	/// <summary>
	/// Returns null both for the sentinel Guid and when no built-in brain matches; only the
	/// no-match case is logged.
	/// </summary>
	private WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ GetBrainInBuiltIn(Guid brainId)
	{
		if (brainId == WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______)
			return null!;
		// SingleOrDefault yields null when nothing matches but throws if two built-in brains share
		// the same id, so ids in that collection must be unique.
		var builtInBrain = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_
			.SingleOrDefault(candidate =>
				candidate._x__x____x_xxxx____xx__x == brainId);
		if (builtInBrain == null)
			Logger.__xxxx_x_xxxxxxx__x_x_x_(
				WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
					Decode("OrtOG[\u0016Q+(3-\u0005G\u000F\u0016\u001Fìÿÿì¿ÀÂÆ\u009B¹ù\u00ADù", "(s£Ì\u0006X"), brainId));
		return builtInBrain;
	}

	protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
	{
		var settings = _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx._xx___xx_x____xxxx_x___._xxx_xxx____x__xxxxx__xx._xx_xxx__xxxxxxxxxx___x_ as ___x_xxx_x_x______x__x_x;
		// The settings object is cast with "as", so a settings object of another type gives null
		// here and the property access on the next line throws.
		var builtInBrain = GetBrainInBuiltIn(settings._x_x_xxxxxx_____x_xx____);
		// A null built-in brain leaves the dialog with no default name.
		var defaultName = builtInBrain?._____xxxxx___x_xxxx__x_x;
		var brainName = (string?)null;
		// The callback runs only when the dialog supplies a name, so brainName stays null if the
		// user cancels.
		new _x_x_____xx___x____xxxx_(
				WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode("", "")),
				WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode("ÙÍÊÞÖ§é\u008D§¹\u0082\u009E\u0094ºrfg{2aXPQQ\u0008,9>",
						"pÔ»\u009CÜ6")),
				defaultName,
				140, name => { brainName = name; }, false)
			{
				___x_x_____xxxxx_____x_x = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode(
						"cGTP,-\u007F\u001B-\u0003\u000C\0\u001EÀûñþðòÅÇÒ\u0089\u00AD£¦ó\u00AD\u0085\u0094\u0096senbtKE", ""))
			}.____xx_______xxx_xxx_xx_(
				_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
		// A blank or whitespace name means nothing is created.
		if (!string.IsNullOrWhiteSpace(brainName))
		{
			var progressWindow = new ___x_x___x_xxx__xx____x_(
				WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode("", "\u0083\u0082FÔºªrê)2)")));
			// EnableExceptionLogging wraps the background task so that its failures are logged
			// instead of being lost.
			WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(Task.Run(() =>
			{
				// The progress window is shown through Invoke because this lambda runs on a
				// thread-pool thread, not on the UI thread.
				Xwt.Application.Invoke(() =>
				{
					progressWindow.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
				}, true);
				// The brain is created and populated off the UI thread, so a long template import
				// does not freeze the window.
				var brain = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._xxx_x_x_x_xx__x_x____(_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__, brainName);
				if (brain != null)
				{
					PopulateBrain(brain);
					Xwt.Application.Invoke(() =>
					{
						// If a handler object is present it receives the new brain; otherwise the
						// fallback method opens it.
						if (_x_xxx____x_x_x_xxxx_xxx._xxxx_x__x__x__x____xx_ != null)
						{
							_x_xxx____x_x_x_xxxx_xxx._xxxx_x__x__x__x____xx_._x____x_xx_x_xx_x__x_xx.Invoke(brain);
							return;
						}
						_x_xxx____x_x_x_xxxx_xxx._xx_x_x__xxxxx_xxxxxxxx(brain);
					}, true);
				}
				// The progress window is closed whether or not a brain was created, so a null
				// result still dismisses it.
				Xwt.Application.Invoke(() =>
				{
					progressWindow.Close();
				}, true);
			}));
		}
	}

	/// <summary>
	/// The command is disabled while note generation is running or waiting for confirmation.
	/// Otherwise it also needs the flag and a non-null main window reference that the dialogs use
	/// as their parent.
	/// </summary>
	public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
	{
		if (__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationInProgress ||
			__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation)
			return false;
		return _xx_____xx_xxxx_xx__xxx_._x__xx__xx__xx_x___xxxxx && _x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx != null;
	}

	private static string Decode(string value, string key)
	{
		// The seed is the sum of the first four key characters. Because the addition is cast to
		// char, the sum wraps modulo 65536.
		var seed = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = value.ToCharArray();
		// Each character is XORed with (seed + index*7) % 255. For example, with a seed of 400,
		// index 0 uses 145 and index 1 uses 152. XOR is its own inverse, so the same routine also
		// encodes.
		for (var index = 0; index < chars.Length; index++)
			chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
		return new string(chars);
	}

	/// <summary>
	/// Runs on the background task and writes into the new brain's store, so it must finish before
	/// the brain is handed to the UI.
	/// </summary>
	private static void PopulateBrain(WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ brain)
	{
		var brainsPath = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx_x_xx______x_x__xx();

		// Without the brains directory nothing is imported; the brain stays created but empty and
		// only a log entry records it.
		if (!Directory.Exists(brainsPath))
		{
			Logger.__xxxx_x_xxxxxxx__x_x_x_(
				WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
					Decode("´\u0091sap;LFD\u0017]7)2.\u0004H\u001B\u0003\tëùûøÌ\u0087ÚÝÓ¶\u00AD¹¬¬Æ\u008F\u0091\u0098b\u007Fb}?REQ\u001B0,!\"7\u0017\t\u0017Zçáãóî\u0084ÏÝ\u0099®¨ºõ¹\u009B\u0083\u0082\u008C fz5",
						"ÊqËïî\"L8EXeU") + brainsPath + Decode("¨", "=ûÛq\u0019èNÛvÛ")));
			return;
		}

		// The store is taken from the generic service lookup, and the following two calls set it
		// up for this brain before anything is imported.
		var brainStore =
			_xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx>();
		brainStore.___________x_xxxx_____(brain, (string?)null, false);
		brainStore._xx__x_x__xxx_xx_x_____(brain.___x__xx_x___x_xx_x_xx__);

		byte[] templateData;
		// The template is an embedded resource copied fully into memory. The null-forgiving
		// operator means a missing resource throws on CopyTo.
		using (var resourceStream = typeof(____x_xx_x__xx_xxxxxxx).Assembly.GetManifestResourceStream(Decode("", "ÍÃ\u00A0êÇËÛÞ"))!)
		using (var memoryStream = new MemoryStream())
		{
			resourceStream.CopyTo(memoryStream);
			templateData = memoryStream.ToArray();
		}

		// ---- READ BRAIN -----
		var template =
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x
				.__x_____x___x_x__x__(templateData);

		// The path resolver is configured with a value from the parsed template and the brains
		// path before the import, so that file paths in the template resolve under that directory.
		_xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio._x_x___xxx_xx___xxx__x_
			._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory>()
			._x_____xxxx_x_x__x(template.__x____x___xx_xxxxx___xx.__x_xxx__x_x_x_____x___,
				brainsPath);

		brainStore._x_x__xxx_x_xxx_xxxx_x_(brain.___x__xx_x___x_xx_x_xx__, template, false,
			false);

		// The brain ID setting is written explicitly after the import, which would otherwise leave
		// the template's value in place.
		brainStore.___xx_xx_x_x___xx__x(
			WelreLio.Core.Model.BrainSettingKey.BrainID,
			Decode("KsqvNK", "ukìA\u008DìwWÓ"));

		// The store's collection is cast to the generic collection type, and only items of one
		// Kind are passed to the per-item processing method.
		foreach (var item in ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
				         .__xx_x_xx__xxx__x_xxx_xx<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>)
			         brainStore._xx___x_x_xx_x____x___xx())._x____xx___xx__xxx_xxx_().Where(candidate =>
				         candidate.Kind ==
				         WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.__x_xxx_x___xx___xx__))
			_x____xxxx____x___x_xxx._xx___xxx_xxx___xx_x_x_(brainStore, item);

		// Completes the store work once every matching item has been processed.
		brainStore.__x_xxxxxx_x____xx____x(false);
	}
}
