/*
 * A dialog for choosing how a chat-user request is resolved: link to a new account, pick an
 * existing user, or link to a person. The constructor builds the controls, then loads the request,
 * which hides the option matching the request's current kind and preselects another one. The
 * description label follows the active radio button through UpdateDescription. On confirm, the
 * selected kind and the request id go to the chat service and the dialog is disposed.
 */
using System;

using WelreLio;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class LinkChatUserDialog : _xxxx_x____x_xx_x____x_x
	{
		private _xx__x_xx__xx_x_____xx chatService;

		private __x_x__xx_x__xxx_x_x____ request;

		private Label headerLabel;

		private Label descriptionLabel;

		private RadioButtonGroup radioGroup;

		private RadioButton newAccountRadio;

		private RadioButton pickUserRadio;

		private RadioButton personRadio;

		/// <summary>
		/// Maps the active radio button to a kind. Any state other than the pick-user or person
		/// button, including no active button, falls back to linkChatUserToNewAccount.
		/// </summary>
		private ____x_x_xxxxxxx__x__xx_x SelectedKind
		{
			get
			{
				if (this.radioGroup.ActiveRadioButton == this.pickUserRadio)
				{
					return ____x_x_xxxxxxx__x__xx_x.linkChatUserToAccountPickUser;
				}
				if (this.radioGroup.ActiveRadioButton == this.personRadio)
				{
					return ____x_x_xxxxxxx__x__xx_x.linkChatUserToPerson;
				}
				return ____x_x_xxxxxxx__x__xx_x.linkChatUserToNewAccount;
			}
		}

		private int dialogWidth = 400;

		/// <summary>
		/// Field initializers run before the constructor body, so the localized title is ready when
		/// BuildLayout assigns it.
		/// </summary>
		private string dialogTitle = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("·\u0093ce\u007Fp0fDRT&-\u0004?3\0/\u001B\u0018ìèé»ÈÊÞÝÝ", "`\u00056X¶gÏ¸I"), 0, false);

		public LinkChatUserDialog(_xx__x_xx__xx_x_____xx chatService, __x_x__xx_x__xxx_x_x____ request)
		{
			this.chatService = chatService;
			this.request = request;
			// BuildLayout has to run before LoadRequest, because LoadRequest writes to the label
			// and radio buttons that BuildLayout creates.
			this.BuildLayout();
			this.LoadRequest(request);
			this._xx___x__x_xx_xxxxx___x();
			this._x_xx__x___x_x__x__x__x_(new Action(this.OnConfirm));
		}

		private void OnConfirm()
		{
			// Sends the kind from the radio group, not request.Kind. Given how LoadRequest hides
			// options, this is normally a kind different from the request's own.
			this.chatService._xxx__x____x_xx_x__xxx_(this.SelectedKind, this.request.Id);
			base.Dispose();
		}

		private void LoadRequest(__x_x__xx_x__xxx_x_x____ newRequest)
		{
			this.request = newRequest;
			this.headerLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("¾kh|xy\u000Bo[[//*\u001D4\n\u000F6\u0010áëáò²÷ÂÞÍØ®¹\u009Dµ\u0084\u0086", ""), new string[]
			{
				this.request.___x_xxx_x_xx__x__x_x
			});
			// Hides the option equal to the request's current kind and activates a visible one.
			// For example, a linkChatUserToPerson request hides personRadio and selects
			// newAccountRadio.
			if (this.request.Kind == ____x_x_xxxxxxx__x__xx_x.linkChatUserToNewAccount)
			{
				this.newAccountRadio.Visible = false;
				this.pickUserRadio.Active = true;
			}
			else if (this.request.Kind == ____x_x_xxxxxxx__x__xx_x.linkChatUserToPerson)
			{
				this.newAccountRadio.Active = true;
				this.personRadio.Visible = false;
			}
			else if (this.request.Kind == ____x_x_xxxxxxx__x__xx_x.linkChatUserToAccountPickUser)
			{
				this.newAccountRadio.Active = true;
				this.pickUserRadio.Visible = false;
			}
			else
			{
				// Any other kind throws with the kind's name appended, so construction fails
				// before the dialog is shown.
				throw new Exception(DecodeText("", "×ÑZ3þ×") + this.request.Kind.ToString());
			}
			// Refreshes the description for the option that was just preselected.
			this.UpdateDescription();
		}

		private void BuildLayout()
		{
			base.Title = this.dialogTitle;
			base.Width = (double)this.dialogWidth;
			this.headerLabel = new _x_xx__xx_x__xxx_xx_x_x();
			this.radioGroup = new RadioButtonGroup();
			this.newAccountRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false))
			{
				Group = this.radioGroup,
				MarginLeft = 20.0
			};
			this.pickUserRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "Æ|ä±\u0099ñ\u0006M-"), 0, false))
			{
				Group = this.radioGroup,
				MarginLeft = 20.0
			};
			this.personRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "&Ä¶@\u001A\u001D«8("), 0, false))
			{
				Group = this.radioGroup
			};
			this.descriptionLabel = new _x_xx__xx_x__xxx_xx_x_x
			{
				Wrap = WrapMode.Word,
				MarginLeft = 20.0,
				MarginRight = 20.0,
				WidthRequest = (double)(this.dialogWidth - 100)
			};
			VBox layout = new VBox();
			HBox optionsBox = new HBox
			{
				MarginBottom = 20.0
			};
			layout.PackStart(this.headerLabel);
			optionsBox.PackStart(this.newAccountRadio);
			optionsBox.PackStart(this.pickUserRadio);
			optionsBox.PackStart(this.personRadio);
			layout.PackStart(optionsBox);
			layout.PackStart(this.descriptionLabel);
			// Keeps the description in step with the user's later choices. The direct call below
			// sets the initial text.
			this.radioGroup.ActiveRadioButtonChanged += delegate(object sender, EventArgs e)
			{
				this.UpdateDescription();
			};
			this.UpdateDescription();
			base.Content = layout;
		}

		/// <summary>
		/// Sums the first four key characters into c, then XORs each character at index i with (c +
		/// 7i) mod 255. For example, with c = 100, index 2 uses 114. The key needs at least four
		/// characters. An empty text returns an empty string. Applying the transform twice with the
		/// same key gives back the input.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)(c + i * 7) % 255u);
			}
			return new string(array);
		}

		/// <summary>
		/// Picks the localized description from SelectedKind. Any kind other than pick-user or
		/// person gets the new-account text.
		/// </summary>
		private void UpdateDescription()
		{
			if (this.SelectedKind == ____x_x_xxxxxxx__x__xx_x.linkChatUserToAccountPickUser)
			{
				this.descriptionLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "\u0006Ñô>òhm\u0011àÈP"), 0, false);
				return;
			}
			if (this.SelectedKind == ____x_x_xxxxxxx__x__xx_x.linkChatUserToPerson)
			{
				this.descriptionLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false);
				return;
			}
			this.descriptionLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÛÏÌØÔ¥ç\u0093¿¿\u008B\u008B\u0096±kgtSwD@\\]o\u0006 $0\u0005\u00076\u001Cóäüüì×ÃÞÖ", "ú\u009EÎ7Ò"), 0, false);
		}
	}
}
