/*
 * Builds, once, a panel of markdown text loaded from an embedded resource, followed by a column of
 * action buttons. The edition decides both the resource and the buttons. Community editions get
 * purchase, upgrade and, unless suppressed, donate. Other editions get only a support button.
 * Content stays null until Build runs, and Cleanup disposes the text view only after a build.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using WelreLio.Core.Diagnostics;
using Ixlerio.Text;
using Xwt;

namespace WelreLio.Desktop
{
	public class SupportPanel
	{
		private static string Unscramble(string text, string key)
		{
			// Generate a simple key
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			
			// Convert string to char array
			char[] chars = text.ToCharArray();
			
			// Decrypt each character with XOR operation
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			
			// Convert char array back to string
			return new string(chars);
		}
		private static readonly ILogger log = LoggingX.CreateLogger(Unscramble("", ""));
		public Widget Content { get; private set; }
		/// <summary>
		/// Guards Build so that repeated calls do not add a second set of widgets.
		/// </summary>
		private bool initialized = false; //To detect redundant calls
		private WelreLio.Desktop.Controls.MarkdownView textView;
		/// <summary>
		/// Does not reset initialized, so calling Build after Cleanup does nothing.
		/// </summary>
		public void Cleanup()
		{
			if (initialized)
			{
				textView.Dispose();
			}
		}

		public SupportPanel()
		{
			initialized = false;
		}

		/// <summary>
		/// suppressDonate only matters for the community edition, because the other branch never
		/// enables donate.
		/// </summary>
		internal void Build(bool suppressDonate)
		{
			if (!initialized)
			{
				initialized = true;

				var box = new VBox();

				// Content is published before the children are packed, which Xwt allows because
				// widgets can be added to a box at any time.
				Content = box;
				box.BackgroundColor = Theme.PanelBackground;

				textView = new WelreLio.Desktop.Controls.MarkdownView(Ixlerio.Text.TextMode.ClientWrite, false, true, false)
				{
					BackgroundColor = Theme.PanelBackground,
					MarginLeft = 60,
					MarginRight = 60,
					MarginTop = 60
				};
				// Padding is set on the viewer's page, separately from the 60-pixel margins on the
				// view itself.
				textView.Viewer.Page.SetPadding(0, 0, 5, 5);
				box.PackStart(textView);

				// Each flag starts false and is switched on only by the edition branch, so the
				// four blocks below act on these flags alone.
				string resourceName;
				bool showPurchase = false;
				bool showSupport = false;
				bool showUpgrade = false;
				bool showDonate = false;
				if (AppInfo.IsCommunityEdition == true)
				{
					showPurchase = true;
					showUpgrade = true;
					resourceName = Unscramble(":ÃÅß?:U6p", "\u007F\u0096(|Ç!tá:");
					if (!suppressDonate)
					{
						showDonate = true;
					}
				}
				else
				{
					resourceName = Unscramble("JAGQV-\"c'9\u0002\u000E\\\u0017\u0011êôºïÚÝ", "\u0017Ä6\u000B#Ìï");
					showSupport = true;
				}

				using System.IO.Stream stream = Assembly.GetAssembly(typeof(SupportPanel)).GetManifestResourceStream(System.String.Concat(Unscramble("p", "¬6\u0091\u001B¯\u0005\n»"), resourceName));
				using StreamReader reader = new(stream);
				// Reads the whole resource into one string. If the resource name is not found,
				// GetManifestResourceStream returns null and the StreamReader constructor throws.
				// Both using declarations dispose at the end of the enclosing if block.
				string text = reader.ReadToEnd();

				textView.Text = text;

				var buttonBox = new VBox()
				{
					MarginLeft = 60,
					MarginRight = 60,
					MarginTop = 30,
					Spacing = 5
				};
				box.PackStart(buttonBox);

				// Each block packs a caption above its button, with a 15-pixel bottom margin
				// separating the pairs. The support block has no caption.
				if (showPurchase == true)
				{
					var label = new CaptionLabel(Unscramble("µfou8wCAD\u001B%,$#7\u000B\u000BS\tõéýâøÀ\u0094", "À$W¿*¤\u0090L¨7Ø"));
					var button = new ActionButton(Unscramble(":òâïáù\u0083Ë\u0091éÊ¯®¿ö±\u009D\u0091\u0085\u008A&OfzKG", "ì]ü2"))
					{
						MarginBottom = 15
					};
					button.Clicked += (sender, e) => { OpenPurchase(); };

					buttonBox.PackStart(label);
					buttonBox.PackStart(button);
				}
				if (showDonate == true)
				{
					var label = new CaptionLabel(Unscramble("-_É", "ç\u008Ez\u000EåÀ"));
					var button = new ActionButton(Unscramble("ÁûüËÇ", "âKíq\u0014W÷Z¨áBj\u0010\t"))
					{
						MarginBottom = 15
					};
					button.Clicked += (sender, e) => { OpenDonation(); };

					buttonBox.PackStart(label);
					buttonBox.PackStart(button);
				}
				if (showUpgrade == true)
				{
					var label = new CaptionLabel(Unscramble("tXHD\\ \"<>@\u0001\u001C\u001A\u0011£ÞùýÝÔÌÝÕâñï", ""));
					var button = new ActionButton(Unscramble("]vRFBC\u001E$l\u0011(\0\u0001\u0001V\u001Böäÿ¹ôÏË÷Î¢£¿øç", "\"|\u0083ñ\u00160"))
					{
						MarginBottom = 15
					};
					button.Clicked += (sender, e) => { OpenUpgrade(); };

					buttonBox.PackStart(label);
					buttonBox.PackStart(button);
				}
				if (showSupport == true)
				{
					var button = new ActionButton(Unscramble("\u0011/7*:\u0015\u0005T9ðèùùí\u0085àÚÉµ", "ù86Ú°\u008Beo"))
					{
						MarginBottom = 15
					};
					button.Clicked += (sender, e) => { OpenSupport(); };

					buttonBox.PackStart(button);
				}
			}
		}
		/// <summary>
		/// Resolves the command from ServiceLocator on every click and runs it against the current
		/// workspace.
		/// </summary>
		public void OpenPurchase()
		{
			ServiceLocator.Resolve<WelreLio.Desktop.Commands.PurchaseCommand>().Execute(new CommandArgs(Workspace.Current));
		}
		public void OpenUpgrade()
		{
			ServiceLocator.Resolve<WelreLio.Desktop.Commands.UpgradeCommand>().Execute(new CommandArgs(Workspace.Current));
		}
		public void OpenDonation()
		{
			// Opens the donation link directly through Shell instead of through a command.
			Shell.ShowUrl(AppInfo.Links.GetDonateUrl());
		}
		public void OpenSupport()
		{
			ServiceLocator.Resolve<WelreLio.Desktop.Commands.SupportCommand>().Execute(new CommandArgs(Workspace.Current));
		}
	}
}
