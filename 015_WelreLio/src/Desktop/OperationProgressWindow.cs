/*
 * Shows a translated message while a maintenance operation runs, then closes and reports how many
 * items were processed and fixed. The work starts only after the window is shown, and RunOperation
 * runs it to the end. All visible text passes through Unscramble before it is translated.
 * HelpLinkPanel is a separate fixed-size panel whose link opens the getting-started help topic.
 */
namespace WelreLio.Desktop;

using Controls;
using Commands;
using Help;
using Windows;
using Services;
using WelreLio.Operations;
using Common.Extensions;
using Common;

public class OperationProgressWindow : DialogWindowBase
	{
		readonly Operations.MaintenanceOperation? _operation;

		public OperationProgressWindow (Operations.MaintenanceOperation? operation) : base ()
		{
			_operation = operation;
		    InitializeComponents ();
		}
		void InitializeComponents ()
		{
			 var scrambled = new string[]
			{
				Unscramble("bNUvP2('\u0019-$4\u001E\u001Féãô´õÁÛÚØ", "Ê\tÐ~ÉðÕ|\u0002"), 
				Unscramble("NryjDF\\3\u0005\u0001\u0018\u0018\n\u000B\u001D\u0017\u0018¨ÉñèÁÛÙÇÊ¬£½", "5õ´/û)")
			};
			Title = Localization.Strings.Translate (scrambled [0], 0, false);
			Width = 600;
			var messageLabel = new TextLabel (Localization.Strings.Translate (scrambled [1], 0, false));
			messageLabel.Wrap = Xwt.WrapMode.Word;
			var layout = new Xwt.VBox ();
			Content = layout;
			layout.PackStart (messageLabel);
 
			// Deferring to RunWhenShown puts the message label on screen while Execute works; a
			// direct call here would run the operation before ShowCentered displays the window.
			RunWhenShown (() => {
				RunOperation ();
			});
			ShowCentered();
		}

		void RunOperation ()
		{
			_operation.Execute (out var processedCount, out var fixedCount);
			// The progress window is closed before the summary message is shown.
			Close ();
			Dialogs.Messages.ShowInformation (Localization.Strings.Translate (Unscramble("¶\u009AbC{oGZrxs\u0001%26\u000E\u000FA\"\u0014ðç÷", "^¸$¼\u0087(\u009C%R"), 0, false), 
			Localization.Strings.Translate (Unscramble(">âéÚôÖÌÃõñ\u0088\u0088º»\u008D\u0087\u0088Ø²uia{UA@X~+&\"5\u0005\u0013\u000B", "zÎ\r)\u0083B@"), 
			processedCount.ToString(Unscramble("\u0080å", "ûBR>D")), 
			fixedCount.ToString(Unscramble("\u001Bl", "s(ú¾/ùT\u0094q\u0094Ì\u0096vQ"))));
		}

		
		static string Unscramble (string text, string key)
		{
			// Only the first four key characters matter: their sum, wrapped to a 16-bit char,
			// seeds the mask.
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray ();
			 for (int i    = 0; i < chars.Length; i++)
			 {
				// Each character is XORed with (seed + 7i) % 255; for example, seed 250 at index 1
				// gives the mask 257 % 255 = 2. The mask depends only on the key and the index, so
				// a second call with the same key restores the input.
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
		  return new string (chars);
		}
        static readonly Common.Logging.ILogger Log =  Common.Logging.LogManager.GetLogger (Unscramble("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\toQX\r%%=,$\"9?ëèüøù", ""));

	}

public class HelpLinkPanel : Xwt.VBox
	{

 
		public HelpLinkPanel (ICommandRunner commands)
		{
			HeightRequest = 170;
			WidthRequest = 400;
			var text = Localization.Strings.Translate (Unscramble("÷Ó\u00A0¤\u00A0±ó¨\u0084\u0095\u0090o&XwtPB\\^\u0006(<\u00101\u0002\u0003\u001D;\u0010èëýéÏÈÄÞÑ«", "ÊS\u000B\u008AYÁ¯[õ"), 0, false);
			var descriptionLabel = new TextLabel (text) {Wrap = Xwt.WrapMode.Word, TextAlignment = Xwt.Alignment.Center};
			var helpLink = new Xwt.LinkLabel (Localization.Strings.Translate (Unscramble("", ""), 0, false))
			{
				HorizontalPlacement = Xwt.WidgetPlacement.Center, MarginTop = 10
			};
			helpLink.NavigateToUrl += (	sender, e) => 
			{
				// Clicking the link runs ShowHelpCommand for HelpTopics.GettingStarted through the
				// injected runner.
				commands.
				Run<ShowHelpCommand>(HelpTopics.GettingStarted);
			};

			PackStart (descriptionLabel, false);
			// Only the link is packed with expand set, so it takes any height left over after the
			// label.
			PackStart (helpLink, true);
		}
		/// <summary>
		/// This is the same transform as OperationProgressWindow.Unscramble, whose copy is private
		/// to that class.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray ();
			 for (int i    = 0; i < chars.Length; i++)
			 {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
		  return new string (chars);
		}

	}
