/*
 * Creates a brain at a path the user picks and fills it from a template embedded in the assembly.
 * The execute method shows a path dialog that starts at the storage location of the current view.
 * It then gives a shared state object to a worker that runs on the thread pool. The worker uses
 * Application.Invoke to show progress, open the brain and close progress on the UI thread. Brain
 * creation and template import stay on the background thread. The state object carries the path
 * from the dialog callback to the worker, and the created brain from the worker to the opening
 * step.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._xxx__xxxxxx___xx___;
using WelreLio._x_xx____x_____x_xx_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxx__x_xx____xxx_xxxx;
using WelreLio._xxx__x___xxxx_x_xx;
using WelreLio._xxx__x_xxx_x_x_____;
using WelreLio._xxx_x_xx_x__x_xxx_xx;
using WelreLio._xxx_x_x_xx__x_xxx_x;
using WelreLio._xxx_xxx__x____xx_xxx_;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Brain.CreateBrainWithHelp")]
public class CreateBrainWithHelpContextAction : _x_x_x__xx__xxx___x_xx__
{
    /// <summary>
    /// The logger name passes through Unscramble while the type initializes.
    /// </summary>
    private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Unscramble("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\ri^UR'#0(L*\u0002\u0012\u001FñéÑèÀÁÁáÔ°£\u009A¼\u008C\u0097\u00AD\u009A\u0091ij|}", ""));

	/// <summary>
	/// A sentinel identifier returns null without any search. Any other identifier is matched
	/// against the known storage locations.
	/// </summary>
	private WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__ FindStorageLocation(Guid locationId)
	{
		if (locationId == WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx)
		{
			return null;
		}
		// SingleOrDefault yields null when nothing matches and throws if two entries share the
		// identifier.
		WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__ location = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.SingleOrDefault((WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__ candidate) => candidate.__x__x___x_x_x__x_xxx_x_ == locationId);
		if (location == null)
		{
			// A missing location is logged. The null return leaves the caller with no default
			// path.
			Log.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("?ìÿýü¿ÈÂÀ\u009B¡»µ¶ª\u0080Ì\u0087\u008Fvfb~\u007FI\u000CGR.=(>)\u0017K\u0010\u001Cãæûæù\u0083ÞÙÝ\u009F´¨¥®\u008B\u009B\u0095\u0093Þ`dx~Q\tTX\u001E+#'z\u0004\u0010\u0006\u0005\t¤êæ¹", ""), new object[] { locationId }), 29);
		}
		return location;
	}

    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx _xx____x_x___xx________x)
    {
		CreateBrainState state = new CreateBrainState();
		__xxx__xx_x___xxx_x_x_x_ currentView = ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_._x_xx_xxx_xxxxx____xxxxx._x__x_x_x_xxx_xx_x_x_x.__x_xxxxx____x_x_x___x as __xxx__xx_x___xxx_x_x_x_;
		// The as-cast gives null for any other view type, and this line expects the current view
		// to be of the cast type.
		WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__ location = FindStorageLocation(currentView.___xx___xx___xxxxxxxxx_x);
		string defaultPath = null;
		if (location != null)
		{
			defaultPath = location._x__x__xxxx__x___xx_xx_;
		}
		// Reset before the dialog, so a dialog that yields no path leaves it null and the worker
		// never starts.
		state.SelectedPath = null;
		// The dialog reports the chosen path through the SetSelectedPath callback on the shared
		// state. It runs against the base-class window object.
		new _x_xxx_____x_x_x__x____x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("ÕñþÊÂÓ\u0095\u0081»µ¶ª\u0080®\u0081\u009Bkg>CwQ@V", "Ù¨á-òO\u0008@f"), 0, false), _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("8êëý÷ø\u0088îÆÞ£½µ\u0095¬\u0084\u0085\u009DÔ@{q~pkM^_", ""), 0, false), defaultPath, 140, new Action<string>(state.SetSelectedPath), false){__xxx_x_xxx_x_xxx_xxxxx_ = _x_xxx__xx_xxx___.BrainFileLocalization.Open}._x__x_____x_x_xx_xxxx__x(_x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x);
		state.Brain = null;
		if (!string.IsNullOrWhiteSpace(state.SelectedPath))
		{
			// The progress dialog is created here but is shown and closed only through
			// Application.Invoke inside the worker.
			CreateBrainWorker worker = new CreateBrainWorker();
			worker.State = state;
			worker.ProgressDialog = new _xx___x_x__x____x_xx_x_(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u0019\r\n\u001E\u0016ç©ÍçùÂÞÔúÍ§¤º\u008C\u008B\u009D\u0098¿\u009Bj}:XPLQCW++\u0002/\u0008\u000B\u0004%\tåùæÛÒÆÇÛ", "\u000E,LÖä©Å&\u000EÍ&("), 0, false));
			// Task.Run moves creation and import off the UI thread. The task is passed to the
			// exception-logging helper rather than awaited, so this method returns right away.
			_x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x.EnableExceptionLogging(Task.Run(new Action(worker.Run)));
		}
    }

	/// <summary>
	/// Fills a newly created brain from the embedded template. It needs an existing folder, loads
	/// the brain's data, imports the template, sets one brain setting, and processes URL entries.
	/// Its last step passes false to the data object.
	/// </summary>
	private static void PrepareHelpBrain(WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ brain)
	{
		string folder = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xxxx____xxxxxxx__xxx__();
		// If the folder is missing, the brain stays as created without the template; this is only
		// logged.
		if (!Directory.Exists(folder))
		{
			Log.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("?ìÿýü¿ÈÂÀ\u009B¡»µ¶ª\u0080Ì\u0087\u008Fvfb~\u007FI\u000CGR.=(>)\u0017K\u0010\u001Cãæûæù\u0083ÞÙÝ\u009F´¨¥®\u008B\u009B\u0095\u0093Þ`dx~Q\tTX\u001E+#'z\u0004\u0010\u0006\u0005\t¤êæ¹", "") + folder + Unscramble("\u000B", "³ÎB`¿N´7"), Array.Empty<object>()), 79);
			return;
		}
        WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx brainData = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx>();
        brainData._xxx_xx_xxxx_x_x_xx__xx(brain, null, false);
        brainData._x_xxxxx_xxx___x__x_(brain.__x_x_xx_xxxxxx_xxxx_x__);
		byte[] templateBytes;
        // The whole resource is copied into a byte array, which the template parse method then
        // reads.
        using (Stream resourceStream = typeof(CreateBrainWithHelpContextAction).Assembly.GetManifestResourceStream(Unscramble("", "\u0001Ø?Glq¯p")))
        {
            using MemoryStream buffer = new MemoryStream();
            resourceStream.CopyTo(buffer);
            templateBytes = buffer.ToArray();
        }
		WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__ template = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__._x_____x__xx_x_x__xx__x(templateBytes);
        // The resolver factory receives the template's value and the folder before the import on
        // the next line runs.
        __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<__x_xxxxx_xx_xxx____xxx_.IBrainFilePathResolverFactory>()._x_x_x________xx____x__x(template.__x____xx_x_xx_____x_._x__x__xxxxxxxxxx_x, folder);
        brainData._xx_xxx_xxx_x_x___x_x__x(brain.__x_x_xx_xxxxxx_xxxx_x__, template, false, false);
        brainData._xx_x_x__xx___x__xxx_xxx(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.BrainSettingKey.ExcludeHttpIdeasFromRecording, Unscramble("þ¤¤\u009D³¤", "ýëúÕÝ¼Ì"));
		// Only entries whose Kind is Url are passed to the helper, each together with the brain
		// data.
		foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ entry in ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xxx___x_x___x_xx_x_<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>)brainData.__x_x_x_xx_xx_xxx__x___x()).____xx_x___x_x_x__x_xx_().Where((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ item) => item.Kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Url))
		{
			_x_______x_xx_xxx_x_x_x_._xxxx_xxx_________xx_(brainData, entry);
		}
		// The final step, after import and URL processing are done.
		brainData._x__x____xx_xx_____(false);
    }

	public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx ___xxx_x_xx_x__x_xxx_xx_)
	{
		// Enabled only when note generation is idle, the application flag is set and the
		// base-class window object exists.
		if (_x_xxxxxxxxx_xxx_x_xx_x.IsNoteGenerationInProgress || _x_xxxxxxxxx_xxx_x_xx_x.IsNoteGenerationPendingConfirmation)
		{
			return false;
		}
		if (__x__x_xx__x_x_xx___x_x._x__x_xxx_x_xxxxx_xxx___)
		{
			// The path dialog in the execute method is run against this window object, so the
			// action needs it to be present.
			return _x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x != null;
		}
		return false;
	}

	/// <summary>
	/// XORs each character with a position-based mask. c is the sum of the first four key
	/// characters, and the character at index i is XORed with (c + 7i) mod 255. For example, if the
	/// key characters sum to 400, index 0 uses 145 and index 1 uses 152. Since XOR undoes itself,
	/// running it twice with the same key gives back the input.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Shared across threads. SelectedPath is written by the dialog callback before the worker
	/// starts. Brain is written by the worker before OpenBrain is queued on the UI thread.
	/// </summary>
	private sealed class CreateBrainState
	{
		public WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ Brain;
		public string SelectedPath;

		internal void SetSelectedPath(string path)
		{
			SelectedPath = path;
		}

		internal void OpenBrain()
		{
			// Uses the host object when it exists, otherwise the static fallback. It is queued
			// only when Brain is non-null.
			if (______x_xxx____xx__xx_xx.__xx__xx__x_x_xx__xxx___ != null)
			{
				______x_xxx____xx__xx_xx.__xx__xx__x_x_xx__xxx___.____x_x____xxxx__xxx_xx(Brain);
				return;
			}
			______x_xxx____xx__xx_xx._____x_xx__xxxxxxx__x__x(Brain, null, null);
		}
	}

	private sealed class CreateBrainWorker
	{
		public _xx___x_x__x____x_xx_x_ ProgressDialog;
		public CreateBrainState State;

		internal void Run()
		{
			// Shows progress on the UI thread before the long creation step starts on this thread.
			Application.Invoke(ShowProgress, true);
			State.Brain = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x_x____xx___xx_x__xxx__(__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_, State.SelectedPath);
			if (State.Brain != null)
			{
				// Template import runs on this worker thread, not the UI thread.
				PrepareHelpBrain(State.Brain);
				Application.Invoke(State.OpenBrain, true);
			}
			// Runs whether or not creation returned a brain, so the progress dialog also closes
			// when nothing was created.
			Application.Invoke(CloseProgress, true);
		}

		internal void ShowProgress()
		{
			ProgressDialog._x__x_____x_x_xx_xxxx__x(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_);
		}

		internal void CloseProgress()
		{
			ProgressDialog.Close();
		}
	}
}
