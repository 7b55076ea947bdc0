/*
 * Shows a modal form titled with the given file's name, with a multi-line description area, an
 * email entry and a consent checkbox, and exposes the entered description and email to the caller.
 * All labels and texts come from Localizer after passing through Decode. The submit button starts
 * disabled and is re-evaluated by UpdateSubmitButton whenever the email text or the checkbox
 * changes. Submit stores the default button's label in ClickedButtonLabel and closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using Ixlerio;
using WelreLio;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Dialogs;

public class FileReportDialog : BaseDialog
{
	/// <summary>
	/// Only the file name part of this path is used, and only as the argument to the title text.
	/// </summary>
	private string filePath;

	private RichTextControls.TextArea descriptionArea;

	private StyledTextEntry emailEntry;

	private StyledCheckBox consentCheckBox;

	/// <summary>
	/// Description and EmailAddress read the controls' current text on each access instead of
	/// keeping a copy.
	/// </summary>
	public string Description => descriptionArea.Text;

	public string EmailAddress => emailEntry.Text;

	private int dialogWidth = 540;

	public FileReportDialog(string path)
	{
		filePath = path;
		InitializeDialog();
	}

	private void InitializeDialog()
	{
		string fileName = Path.GetFileName(filePath);
		base.Title = Localizer.GetText(Decode("ÁåòöÎÏ\u0081óÓ§¹«©\u0094Éº\u009C\u0088hn", "fïêD\u0089¢çc\u0083Ú"), fileName);
		AddDefaultButton(Localizer.GetText(Decode("z,-?5\u0006F*\u0018\u001Eöòâí\u008EâÀÖÎºº¥", "LáÉF\u0004Á,]yy"), 0, false), Submit);
		// UpdateSubmitButton is the only code that turns this back on, and it runs from the
		// checkbox and email handlers wired below.
		DefaultButton.Sensitive = false;
		AddButton(Localizer.GetText(Decode("", "\u0082¼\u0011Lñ~ÜÖù"), 0, false), delegate
		{
			Close();
		});
		VBox vBox = new VBox();
		HBox hBox = new HBox();
		Label label = new StyledLabel(Localizer.GetText(Decode("_KH\\XYk\t=9\u0013\u0011\u001F\u0002SÔùýôÐÓ", ""), 0, false) + Decode("\u0002", "pÃî\u0015J\\"))
		{
			WidthRequest = 80.0
		};
		hBox.PackStart(label);
		descriptionArea = new RichTextControls.TextArea(TextInput.InputKind.MultiLine, false, false, false)
		{
			WidthRequest = 400.0,
			HeightRequest = 200.0
		};
		descriptionArea.Editor.SetMargins(20, 20, 5, 200);
		descriptionArea.PlaceholderText = Localizer.GetText(Decode("\u00151>\n\u0002\u0013UÇçóåçÕØ\u009Dê³§¢¦©´\u0087\u0093\u009Ad``zyAY", "íRã-"), 0, false);
		descriptionArea.Editor.AutoGrow = false;
		FrameBox frameBox = new FrameBox(descriptionArea)
		{
			BorderWidth = 1.0,
			BorderColor = ThemeColors.BorderColor
		};
		hBox.PackStart(frameBox);
		vBox.PackStart(hBox);
		hBox = new HBox();
		label = new StyledLabel(Localizer.GetText(Decode("\u0080¢³µ\u008F\u0080À°\u0092gykiT\t~TO0=>*;", "ßê\u009FZ\u0003ô?y4r"), 0, false) + Decode("£", "TN>¸z\u0090\u001D©"))
		{
			WidthRequest = 80.0
		};
		hBox.PackStart(label);
		emailEntry = new StyledTextEntry
		{
			WidthRequest = 400.0
		};
		hBox.PackStart(emailEntry);
		vBox.PackStart(hBox);
		consentCheckBox = new StyledCheckBox(Localizer.GetText(Decode("j\\]/%6v\u001A\u0008\u000E\u0006\u0002òý¾ÔñËÊÚÈ¬©»¿²\u008A", "ú'ä'}â\nqÇ"), 0, false))
		{
			MarginLeft = 80.0
		};
		// Consent starts off, so the user must toggle it before submitting.
		consentCheckBox.State = CheckBoxState.Off;
		consentCheckBox.Toggled += delegate
		{
			UpdateSubmitButton();
		};
		emailEntry.Changed += delegate
		{
			UpdateSubmitButton();
		};
		vBox.PackStart(consentCheckBox);
		base.Content = vBox;
		base.Width = dialogWidth;
		base.Shown += OnShown;
	}

	private void OnShown(object sender, EventArgs args)
	{
		descriptionArea.SetFocus();
	}

	private void UpdateSubmitButton()
	{
		// Both conditions are required: for example, a one-character email with the box off leaves
		// the button disabled. Any non-empty text counts as an email; its format is not checked.
		DefaultButton.Sensitive = emailEntry.Text.Length > 0 && consentCheckBox.State == CheckBoxState.On;
	}

	private void Submit()
	{
		// The label is recorded before closing; the second button closes without setting it here.
		ClickedButtonLabel = DefaultButton.Label;
		Close();
	}

	/// <summary>
	/// XORs each character with (s + 7·i) % 255, where s is the sum of the key's first four
	/// characters and i is the index. For example, with s = 100 the masks are 100, 107, 114, and so
	/// on. Only the first four key characters matter, and running the result through again with the
	/// same key restores the input.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char num = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
		}
		return new string(array);
	}
}
