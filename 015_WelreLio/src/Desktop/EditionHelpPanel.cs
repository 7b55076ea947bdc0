/*
 * Builds, once, a panel that shows an edition-specific help page loaded from an embedded resource,
 * with a column of label and link-button pairs under it that also depends on the edition. Build
 * picks the page and the buttons from AppState.IsCommunityEdition and the linkHidden flag. Each
 * button calls a public handler that either runs an action through ServiceHub or opens a URL.
 * Dispose releases the HTML panel only once Build has created it.
 */
using System.IO;
using System.Reflection;
using Xwt;

namespace WelreLio.Desktop
{
	public class EditionHelpPanel
	{
		public Widget Content { get; private set; }

		Controls.HtmlPanel _htmlPanel;
		/// <summary>
		/// Set by the first Build call. It turns later Build calls into no-ops and tells Dispose
		/// whether _htmlPanel exists.
		/// </summary>
		bool _isBuilt;

		public void Dispose()
		{
			if (_isBuilt)
			{
				_htmlPanel.Dispose();
			}
		}

		public EditionHelpPanel()
		{
			_isBuilt = false;
		}

		/// <summary>
		/// Content stays null until this runs. The community edition gets purchase and trial
		/// entries, plus the web link unless linkHidden is true. Any other edition gets only the
		/// register button.
		/// </summary>
		internal void Build(bool linkHidden)
		{
			if (!_isBuilt)
			{
				// Set before any widget is created, so a failure further down still blocks a
				// second attempt.
				_isBuilt = true;
				VBox root = new VBox
				    {
					    BackgroundColor = Palette.PanelBackground
				    };
				Content = root;
				_htmlPanel = new Controls.HtmlPanel(Ixlerio.Presentation.ContentMode.CloudServices, false, true, false)
				    {
					    BackgroundColor = Palette.PanelBackground,
						MarginLeft = 60.0,
						MarginRight = 60.0,
						MarginTop = 60.0
				    };
				_htmlPanel.Page.Body.SetPadding(0, 0, 5, 5);
				root.PackStart(_htmlPanel);
				string pageName;
				bool showPurchase = false,
					showLink = false,
					showTrial = false,
					showRegister = false;
				if (AppState.IsCommunityEdition)
				{
					showPurchase = true;
					showTrial = true;
					pageName = Unscramble(" A\0,ré\"Q9H̡\u0018\u0018Ø\u0087|>ûÑ\u0004<!}9U4ÝÛÊ²l`ûÁ\u001F", "ué\"Q9H\u0018\u0018Ø\u0087|>ûÑ");
					if (!linkHidden)
					{
						showLink = true;
					}
				}
				else
				{
					pageName = Unscramble("3÷ØOQ^<óïê×\u008f\n\u0005\t\"ûûðìáü[WB4Ý³\u009Fó¼q\u0086î¸YXZA\u008D", "");
					showRegister = true;
				}
				// The resource name is a fixed prefix joined to the page name chosen above. If the
				// assembly has no resource by that name, the stream is null and the StreamReader
				// constructor throws.
				using (Stream resourceStream = Assembly.GetAssembly(typeof(EditionHelpPanel)).GetManifestResourceStream(Unscramble("}XR|7-:4O,\n\u0005\u0016ðäâ·", "9,µ\u000Eük8ö¼") + pageName))
				using(var reader = new StreamReader(resourceStream))
				{
					var text = reader.ReadToEnd();
					_htmlPanel.Html = text;
				}

				VBox buttonsBox = new VBox
				{
					MarginLeft = 60.0,
					MarginRight = 60.0,
					MarginTop = 30.0,
					Spacing = 5.0
				};
				// Packed after the HTML panel, so the entries sit below the page in the order
				// purchase, web link, trial, register, each label above its button.
				root.PackStart(buttonsBox);
				if (showPurchase)
				{
					var label = new WrapLabel(Unscramble("ÿÝÚ¢í¼¾\u008E\u0099Ð\u0090\u009Bry}uE\tCC_786>^", ""));
					var button = new LinkButton(Unscramble("íÇÙ¢¾´ø¾Æ¼\u0081\u0092`a<KkG_@\u001B\0;1>0", ""))
					{
                            MarginBottom = 15
					};
					button.Clicked += (sender, e) =>
						OnPurchaseClicked(); ;
					buttonsBox.PackStart(label);
					buttonsBox.PackStart(button);
				}

				if (showLink)
				{
					var label = new WrapLabel(Unscramble("ÜøñÎÅÝÝá®\u00A0¤ý\u009D\u0084\u0087\u008B!J}wtJX\r", "8ú\u008EÎúá\u009B"));
					var button = new LinkButton(Unscramble("[qBE]", "d\u0088q¸¢"))
					{
                            MarginBottom = 15
					};
					button.Clicked += (sender, e) =>
						 OnWebPageClicked();
					buttonsBox.PackStart(label);
					buttonsBox.PackStart(button);
				}
				if (showTrial)
				{
					var label = new WrapLabel(Unscramble("", "\u001E¥ÆQ¾ó8"));
					var button = new LinkButton(Unscramble("o@DT0=p6~'\u001E\u0012\u0013ï¨éäòÉ\u008BæÑ¥\u0085¼´µ\u008DÊÉ", ""))
					{
                            MarginBottom = 15
					};
					button.Clicked += (sender, e) =>
						OnTrialClicked();
					buttonsBox.PackStart(label);
					buttonsBox.PackStart(button);
				}

				if (showRegister)
				{
					var button = new LinkButton(Unscramble("c]Y4('3B+\u0002\u0016\u0017ëÿ³ÖÈÛÛ", ""))
					{
                            MarginBottom = 15
					};
					button.Clicked += (sender, e) =>
						 OnRegisterClicked();
					buttonsBox.PackStart(button);
				}
			}
		}

        public void OnPurchaseClicked()
        {
            // Each action handler sends a request whose origin is ActionOrigin.HelpPanel.
            ServiceHub.Get<WelreLio.Desktop.Actions.PurchaseAction>().Run(
                new ActionRequest(ActionOrigin.HelpPanel));
        }

        public void OnTrialClicked()
        {
            ServiceHub.Get<WelreLio.Desktop.Actions.TrialAction>().Run(new ActionRequest(ActionOrigin.HelpPanel));
        }

		public void OnWebPageClicked()
		{
			Workspace.OpenUrl(AppState.Links.GetEditionsPageUrl());
		}


        public void OnRegisterClicked()
        {
            ServiceHub.Get<WelreLio.Desktop.Actions.RegisterAction>().Run(new ActionRequest(ActionOrigin.HelpPanel));
		}

        #region register

        static readonly
            WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Unscramble("U\x0011Vò$?þê\x0006 u5l", ""));

		/// <summary>
		/// The seed is the sum of the first four key characters, truncated to a char. Character i
		/// is XORed with (seed + 7·i) % 255; with a seed of 10, character 2 uses (10 + 14) % 255 =
		/// 24. Running the result through again with the same key restores the input, because XOR
		/// undoes itself.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		#endregion
	}
}
