/*
 * Defines three confirmation dialogs and a notification popup. Each dialog keeps its OK button
 * disabled until the user ticks both of two checkboxes. Each dialog constructor first builds the
 * layout, which creates the checkboxes, and only then subscribes to their Toggled events, so every
 * toggle recomputes OK sensitivity through UpdateOkButton. The dialogs differ only in content: one
 * takes a caller-supplied title and an optional note, one fills localized texts with an item name
 * in two alternative wordings, and one uses fixed texts. The popup adds one action that closes it
 * and requests navigation.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Localizations;

namespace WelreLio.Dialogs;
public class ConfirmActionDialog:ConfirmationDialog
{
	private CheckBox firstCheckBox;
	private CheckBox secondCheckBox;
	private string dialogTitle;
	private bool showNote;
	/// <summary>
	/// title is used unchanged as the window title, and showExtraNote only decides whether the
	/// extra note label is created and packed.
	/// </summary>
	public ConfirmActionDialog(string title,bool showExtraNote)
	{
		dialogTitle = title;
		showNote = showExtraNote;
		// Must run before the subscriptions below, because the checkboxes stay null until
		// BuildContent creates them.
		BuildContent();
		firstCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
		secondCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
	}
	/// <summary>
	/// OK is enabled only when both boxes are On, so having just one box checked still leaves it
	/// disabled.
	/// </summary>
	private void UpdateOkButton()
	{
		OkButton.Sensitive = firstCheckBox.State == CheckBoxState.On && secondCheckBox.State == CheckBoxState.On;
	}
	private void BuildContent()
	{
		base.Title = dialogTitle;
		base.Width = 350.0;
		SetButtons(Strings.Get("£\u0087\u0094\u0090kl<XSTGRR\u00018011!\u0018\u001D\u001F¬Èãä÷ÂÂ", 0, false), new string[1] { Strings.Get("ÀüäãñË\u0082ðÛ¯«ªº", 0, false) });
		VBox vBox = new VBox();
		Content = vBox;
		Label label = new ThemedLabel(Strings.Get("", 0, false)){
			MarginBottom = 10.0, 
			WidthRequest = 330.0,
			Wrap = WrapMode.Word
		};
		// Stays null when showNote is false, and the packing step below relies on that null to
		// leave the note out.
		Label noteLabel = null;
		if (showNote)
		{
			noteLabel = new ThemedLabel(Strings.Get("", 0, false)){
				MarginBottom = 10.0, 
				WidthRequest = 330.0,
				Wrap = WrapMode.Word
			};
		}
		firstCheckBox = new ThemedCheckBox(Strings.Get("", 0, false)){
			MarginLeft = 20.0
		};
		secondCheckBox = new ThemedCheckBox(Strings.Get("", 0, false)){
			MarginLeft = 20.0
		};
		// Packing order sets the vertical layout: the message, then the optional note, then the
		// two checkboxes.
		vBox.PackStart(label);
		if (noteLabel != null)
		{
			vBox.PackStart(noteLabel);
		}
		vBox.PackStart(firstCheckBox);
		vBox.PackStart(secondCheckBox);
		// Called once both boxes exist, so OK starts out matching their initial states before any
		// toggle happens.
		UpdateOkButton();
	}
}
public class ConfirmNamedActionDialog:ConfirmationDialog
{
	private CheckBox firstCheckBox;
	private CheckBox secondCheckBox;
	private string itemName;
	private bool useAlternateText;
	/// <summary>
	/// name is inserted into the title and header texts through the string-array overload of
	/// Strings.Get, and alternateText selects one of two texts for the title, header and message.
	/// </summary>
	public ConfirmNamedActionDialog(string name,bool alternateText)
	{
		itemName = name;
		useAlternateText = alternateText;
		BuildContent();
		firstCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
		secondCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
	}
	private void UpdateOkButton()
	{
		OkButton.Sensitive = firstCheckBox.State == CheckBoxState.On && secondCheckBox.State == CheckBoxState.On;
	}
	private void BuildContent()
	{
		base.Title = (useAlternateText ? Strings.Get("%\u0001\u000E\u001A\u0012ã¥ÖüÌÂÚÐþ±«¸¶ñ²\u0084\u0080\u0097fXtupRH", new string[1] { itemName }) : Strings.Get("ÕñþÊÂÓ\u0095\u0086¬¼²ª\u0080®\u0081\u009Bkg>CwQ@V", new string[1] { itemName }));
		base.Width = 350.0;
		SetButtons(Strings.Get("", 0, false), new string[1] { Strings.Get("sMK2\":u!\u0008\u001E\u0014\u001Bé", 0, false) });
		VBox vBox = new VBox();
		Content = vBox;
		Label headerLabel = new ThemedLabel(useAlternateText ? Strings.Get("", new string[1] { itemName }) : Strings.Get("XJK]WXh\t17\u0007\u001D\u00155\u000Cäåý´öÉÝØÔª¬", new string[1] { itemName })){
			Margin = 10.0, 
			WidthRequest = 330.0,
			Wrap = WrapMode.Word,
			TextAlignment = Alignment.Center
		};
		// The header is drawn larger, bold and in the theme's warning color, which sets it apart
		// from the message beneath it.
		headerLabel.Font = headerLabel.Font.WithSize(14.0).WithWeight(FontWeight.Bold);
		headerLabel.TextColor = ThemeColors.Warning;
		Label messageLabel = new ThemedLabel(useAlternateText ? Strings.Get("ÃçôðÌÍ\u009FüÚª¨\u00A0¾\u00A0\u009B\u0091\u009E\u0090(N{uD@BZ_1%<41\u001A\0\u001B\rðÙ÷ôÏÓË", 0, false) : Strings.Get("-\u0019\u0016\u0012êë½ÞÄÄÊÂØ\u0086¹³°\u008EÉ\u00AD\u009A\u0092bb`tASGZR\u00138>5/\u0012", 0, false)){
			MarginBottom = 10.0, 
			WidthRequest = 330.0,
			Wrap = WrapMode.Word
		};
		firstCheckBox = new ThemedCheckBox(Strings.Get("\u0088º»\u008D\u0087\u0088Ø¹``vnDj]WT*e\u0016<\u000C\u0002\u001A\u0010=ïæØöùÉßÙÚ¶\u00A0¿¹", 0, false)){
			MarginLeft = 20.0
		};
		secondCheckBox = new ThemedCheckBox(Strings.Get("SwD@\\]o\u000C*:8\u0010\u000E0\u000Báîà»ÈËÃÂûÞ¨£»¯\u00A0\u008C¥\u0099\u009Aicq", 0, false)){
			MarginLeft = 20.0
		};
		vBox.PackStart(headerLabel);
		vBox.PackStart(messageLabel);
		vBox.PackStart(firstCheckBox);
		vBox.PackStart(secondCheckBox);
		UpdateOkButton();
	}
}
public class ConfirmSimpleActionDialog:ConfirmationDialog
{
	private CheckBox firstCheckBox;
	private CheckBox secondCheckBox;
	public ConfirmSimpleActionDialog()
	{
		BuildContent();
		firstCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
		secondCheckBox.Toggled += delegate
		{
			UpdateOkButton();
		};
	}
	private void UpdateOkButton()
	{
		OkButton.Sensitive = firstCheckBox.State == CheckBoxState.On && secondCheckBox.State == CheckBoxState.On;
	}
	private void BuildContent()
	{
		base.Title = Strings.Get("ÄîïùóÄ\u0084òÐÞ¨ª±\u0099\u0090\u0088\u0099\u0099\u008DBdf~A]_EG\n:6(\u0013\u0001\u000B\u0013/áèýôÍÂÀÑÝ·£¾¶ñ²\u0084\u0080\u0097f", 0, false);
		base.Width = 350.0;
		SetButtons(Strings.Get("SmkRBZ\u0015\r?5%,\u000C\u0008\u0016", 0, false), new string[1] { Strings.Get("@|dcqK\u0002p[/+*:", 0, false) });
		VBox vBox = new VBox();
		Content = vBox;
		Label label = new ThemedLabel(Strings.Get("\u0004./93\u0004D2\u0010\u001EèêñÙÐÈÙÙÍ\u0081¥¡¿\u0082\u009C\u0080\u0084\u0084JzvhSAKSo!(=4\r\u0002\0\u0011\u001D÷ãþö±ñÌÆÕ«§·", 0, false)){
			MarginBottom = 10.0, 
			WidthRequest = 330.0,
			Wrap = WrapMode.Word
		};
		firstCheckBox = new ThemedCheckBox(Strings.Get("þ¨©£¹ºÊ¨\u009A\u0098oojToEB\\J\u0004.<0?\u0017\u0005\u0003\u00010ðèæéËÍÕåÛ¦£¾·\u0084\u0086\u008B\u0097\u0089lc}4qG@Dm!946\u0012\n\u000F\u001B\u001Fæ", 0, false)){
			MarginLeft = 20.0
		};
		secondCheckBox = new ThemedCheckBox(Strings.Get("åÁÎÚÒ£å\u0091±\u0081\u0089\u0089\u0090¾vj{wScGGY >>*&)\u001B\u0011\tðàôòÌÀÏÜ×¬\u00AD¡²¼\u0090\u0082\u009D\u0097/X`enMI^\\\u0003(<')\u0013\u001E\u0018\u0017\u0011", 0, false)){
			MarginLeft = 20.0
		};
		vBox.PackStart(label);
		// Unlike in the other dialogs, the second checkbox is packed above the first. The OK rule
		// treats both boxes alike, so only the display order changes.
		vBox.PackStart(secondCheckBox);
		vBox.PackStart(firstCheckBox);
		UpdateOkButton();
	}
}
public class ActionNotification:NotificationPopup
{
	/// <summary>
	/// callback is passed straight to the base popup, and this class only adds one action on top of
	/// it.
	/// </summary>
	public ActionNotification(global::System.Action<string>? callback)
		: base(Strings.Get("÷Ó\u00A0¤\u00A0±ó§\u0099\u0097\u0098umMd|ME\u001Cm)3\"0", 0, false), Strings.Get("AervNO\u0001uO!*&<\"\u0015\u000F\u001C\u0012\u00ADÈãùöÈãÕÖ§", 0, false), null, 140, callback, false)
	{
		AddAction(Strings.Get("", 0, false), delegate
		{
			// Closes the popup first, so the navigation request is published after the popup is
			// dismissed.
			Close();
			// Publishes with the default target through the event aggregator and leaves the actual
			// navigation to whatever handles NavigateRequested.
			EventAggregator.GetEvent<AppEvents.NavigateRequested>().Publish(new NavigationRequest(NavigationTarget.Default));
		});
	}
}
