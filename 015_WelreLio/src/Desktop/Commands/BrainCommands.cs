/*
 * Creates and deletes local brains from desktop commands. CreateBrainCommand asks for a name,
 * creates an empty brain, opens it and may show a random tip. CreateBrainWithHelpCommand takes the
 * template from the selected tile, creates the brain on a background task and imports a packaged
 * template into it. DeleteLocalBrainCommand pauses sync, refuses if the brain is open, then
 * deletes the brain file and record after confirmation. Each command that creates a brain is
 * disabled while note generation is running or waiting for confirmation.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Brains;
using WelreLio.Common.Brains.Packages;
using WelreLio.Common.Storage;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using WelreLio.Model.Templates;
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[Command("Brain.CreateBrain")]
	public class CreateBrainCommand : DesktopCommand
	{
		/// <summary>
		/// Holds the dialog from the latest Post; each Post replaces it.
		/// </summary>
		private CreateBrainDialog _dialog;

		public override bool CanPost(CommandContext context)
		{
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			return AppServices.IsReady;
		}

		protected override void Post(CommandContext context)
		{
			string brainName = null;
			// The callback only records the name. If it is never called or gets only whitespace,
			// nothing is created.
			_dialog = new CreateBrainDialog(new Action<string>(name => {
				brainName = name;
			}));
			_dialog.Run(DesktopCommand.MainWindow);
			if (!string.IsNullOrWhiteSpace(brainName))
			{
				// A null result skips opening a window, but the tip logic below still runs.
				Brain brain = AppServices.Brains.CreateBrain(AppServices.LocalContainer, brainName);
				if (brain != null)
				{
					// An open BrainWindow receives the brain through its BrainReady delegate
					// instead of opening a new view.
					if (BrainWindow.Instance != null)
					{
						BrainWindow.Instance.BrainReady.Invoke(brain);
					}
					//This condition determines what to do at the end of the command.
					else if (DesktopCommand.MainWindow != null)
					{
						DesktopCommand.MainWindow.OpenBrain(brain, true);
					}
					else
					{
						BrainWindow.Show(brain, null, null);
					}
				}
				Tip[] tips = Tip.GetTips(null);
				if (tips.Length != 0)
				{
					// Next(Length) gives an index from 0 to Length-1; with 3 tips, one of 0, 1 or
					// 2.
					Tip tip = tips[new Random().Next(tips.Length)];
					tip.MarkShown();
					// The tip is marked shown before this check, so when only one tip exists it is
					// marked without any window appearing.
					if (tips.Length > 1)
					{
						AppServices.CurrentTipWindow = new TipWindow(DesktopCommand.Host, TipWindow.DisplayMode.NewBrain, tip);
						AppServices.CurrentTipWindow.SetOwner(DesktopCommand.MainWindow);
						AppServices.CurrentTipWindow.Show();
					}
				}
			}
		}
	}

	[Command("Brain.CreateBrainWithHelp")]
	public class CreateBrainWithHelpCommand : DesktopCommand
	{
		private static readonly ILogger Logger = LogManager.GetLogger(Decrypt("", "|\u0098äÅy\u0092.%án!\u0004Ó³o"));

		/// <summary>
		/// A blank template id returns null without logging. An unknown id is logged and also
		/// returns null. SingleOrDefault throws if two templates share the id.
		/// </summary>
		private BrainTemplate FindTemplate(Guid templateId)
		{
			if (templateId == BrainTemplate.BlankTemplateId)
			{
				return null;
			}
			BrainTemplate template = AppServices.Brains.Templates.SingleOrDefault(t => t.Id == templateId);
			if (template == null)
			{
				Logger.Log(LogText.Format(Decrypt("eLZU-=p;1\u0006\r\u0007\u001F¡éìõòÑÅÆ\u0099¦¨¼õ§Ó\u0097ß", "÷zû·<"), new object[] { templateId }), 29);
			}
			return template;
		}

		protected override void Post(CommandContext context)
		{
			// The template comes from the tile selected in the brain window's view.
			TemplateTile tile = BrainWindow.Window.View.Selection.Item as TemplateTile;
			BrainTemplate template = FindTemplate(tile.TemplateId);
			string defaultName = null;
			if (template != null)
			{
				defaultName = template.Name;
			}
			string brainName = null;
			new TextInputDialog(Strings.Localize(Decrypt("J|}OEV\u0016|4(5/\u0007+\u0002\u0016\u0017ë¢ÇóÕÄÊ", "oÜÞâÕÖ"), 0, false), Strings.Localize(Decrypt("QuBF^_\u0011\u0005?1:\u0016\u000C2\u0005\u001Fìâ½ØÓÉÆØó¥¦·", "\u000C-ýÝâ\u001C\u0011$"), 0, false), defaultName, 140, new Action<string>(name => {
				brainName = name;
			}), false)
			{
				Description = Strings.Localize(Decrypt("ÎøùóÉÊ\u009Aø°¬±£»§\u009E\u0092\u0093l^ycvmI_Jo\u0001!02\u0016\u0006\u0013\réèà", ""), 0, false)
			}.Run(DesktopCommand.MainWindow);
			Brain brain = null;
			if (!string.IsNullOrWhiteSpace(brainName))
			{
				ProgressDialog progress = new ProgressDialog(Strings.Localize(Decrypt("\"\u0004\u0015\u0017íî¾ÔìÀÍÇß\u0083º®¿³³\u0082\u0086\u0091Imcf3gYWX4. 2\r\u0016\u0003\u0012\u0013,òìæïàÛÑÞÐ", ""), 0, false));
				// Creation and import run off the UI thread, and each UI call is sent back through
				// Application.Invoke. TaskLogging records exceptions from the task.
				TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					Application.Invoke(() => progress.Run(BrainWindow.Window), true);
					brain = AppServices.Brains.CreateBrain(AppServices.LocalContainer, brainName);
					if (brain != null)
					{
						// The template is imported before the brain is shown, so the window opens
						// on filled content.
						ImportTemplate(brain);
						Application.Invoke(() =>
						{
							if (BrainWindow.Instance != null)
							{
								BrainWindow.Instance.BrainReady.Invoke(brain);
								return;
							}
							BrainWindow.Show(brain, null, null);
						}, true);
					}
					// The progress dialog closes whether or not creation succeeded.
					Application.Invoke(() => progress.Close(), true);
				}));
			}
		}

		/// <summary>
		/// XORs each char with (seed + i*7) % 255, where seed is the sum of the key's first four
		/// chars, wrapped to 16 bits. For example, with seed 300, index 2 uses (300+14)%255 = 59.
		/// Applying the same key twice restores the input.
		/// </summary>
		private static string Decrypt(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Opens the new brain's store, imports an embedded package into it, sets the template name
		/// setting, attaches template data to every Type-kind thought, then closes the store. If
		/// the templates directory is missing, it logs and leaves the brain empty.
		/// </summary>
		private static void ImportTemplate(Brain brain)
		{
			string templatesDirectory = AppServices.Paths.GetTemplatesDirectory();
			if (!Directory.Exists(templatesDirectory))
			{
				Logger.Log(LogText.Format(Decrypt("³\u0098\u008Bji4uM]\u0010TL -'?A\u001C\u001A\u0002\u0012öâóõ\u0080ÓÆÚÉ¤¢¥«ÿ\u0084\u0088\u0097\u009Avyt8kNH\u0014I'8%>,\0\u0008S\u001Cèäêå½ÀÄ\u0092×¯³î°¤\u008A\u0099\u0085Øas.", "²t¦#y¶Õ") + templatesDirectory + Decrypt("Þ", "\rò\u001BÕ_¼\"O"), Array.Empty<object>()), 80);
				return;
			}
			BrainStore store = AppServices.Services.Resolve<BrainStore>();
			// The store must be open and the brain's data selected before Import and SetSetting
			// act on it.
			store.Open(brain, (string)null, false);
			store.Select(brain.DataId);
			byte[] data;
			using (Stream resource = typeof(CreateBrainWithHelpCommand).Assembly.GetManifestResourceStream(Decrypt("", "")))
			using (MemoryStream buffer = new MemoryStream())
			{
				resource.CopyTo(buffer);
				data = buffer.ToArray();
			}
			BrainPackage package = BrainPackage.Load(data);
			// Associates the package's own brain id with the templates directory before the import
			// runs.
			AppServices.Services.Resolve<IBrainFilePathResolverFactory>().Register(package.Info.BrainId, templatesDirectory);
			store.Import(brain.DataId, package, false, false);
			store.SetSetting(BrainSettingKey.TemplateName, Decrypt("ºcaF~[", "{+\u0098¿\u0087oi\u0001'LBSX"));
			foreach (Thought thought in ((ThoughtTable<Thought>)store.GetThoughts()).All().Where(t => t.Kind == ThoughtKind.Type))
			{
				TemplateThoughts.Attach(store, thought);
			}
			store.Close(false);
		}

		public override bool CanPost(CommandContext context)
		{
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			// Unlike plain creation, this also needs a main window.
			return AppServices.IsReady && DesktopCommand.MainWindow != null;
		}
	}

	[Command("Brain.DeleteLocalBrain")]
	public class DeleteLocalBrainCommand : BrainCommand
	{
		protected override void Post(CommandContext context)
		{
			Brain brain = CurrentBrain;
			// Sync is paused before the open-brain check, so it is paused even when the command
			// stops there.
			AppServices.Sync.Pause();
			// A brain open in any window cannot be deleted; the user gets a message instead.
			if (AppServices.OpenBrains.FindByBrainId(brain.Id).Count() > 0)
			{
				AppServices.Dialogs.ShowMessage(Strings.Localize(Decrypt("", "¿»-®àv×\u009A;0"), 0, false), Strings.Localize(Decrypt("ÊüýÏÅÖ\u0096û£¡±¯\u0087«\u0082\u0096\u0097h#ViC@^~P\u0010?6", ",Âå¹\u0008å\r¦"), 0, false));
				return;
			}
			ConfirmDeleteDialog dialog = new ConfirmDeleteDialog(brain.Name, false);
			// Deletion goes ahead only if the dialog returns the localized confirm label.
			if (dialog.Run(DesktopCommand.MainWindow) == Strings.Localize(Decrypt(">öþå÷ñ\u0088éÑ×§½µ", ""), 0, false))
			{
				TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					Guid activityId = AppServices.Activity.Start(Strings.Localize(Decrypt("", "\u0084\u0003\u000BÓö?ì"), 0, false));
					// A missing file is not an error; the brain record is still deleted under the
					// sync lock.
					string path = AppServices.Paths.GetBrainFilePath(brain.FileKey, false);
					if (File.Exists(path))
					{
						File.Delete(path);
					}
					SyncLock syncLock = AppServices.Services.Resolve<SyncLock>();
					using (syncLock.Acquire((Tuple<Guid, Guid>)null))
					{
						AppServices.Brains.DeleteBrain(brain.Id, brain.Name, syncLock, true);
					}
					AppServices.Activity.Finish(activityId);
				}));
			}
		}

		public override bool CanPost(CommandContext context)
		{
			// Only offline or local brains can be deleted this way.
			return HasCurrentBrain && (CurrentBrain.Location == BrainLocation.Offline || CurrentBrain.Location == BrainLocation.Local);
		}

		public override bool SkipsEnvironmentDetection
		{
			get
			{
				return false;
			}
		}

		public override bool AllowsConcurrentExecution
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Same XOR transform as in CreateBrainWithHelpCommand.
		/// </summary>
		private static string Decrypt(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
