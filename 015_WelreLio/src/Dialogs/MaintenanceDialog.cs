/*
 * Confirms a maintenance run in a dialog with a wrapped message and OK/Cancel buttons. OK calls
 * the service's Execute, which returns two counts, closes the dialog, and then shows a message
 * formatted with both counts. The constructor stores the service before Build, because the OK
 * handler relies on it.
 */
using System;
using Xwt;

namespace WelreLio.Dialogs
{
	public class MaintenanceDialog : DialogWindow
	{
		private WelreLio.Data.MaintenanceService maintenanceService;
		
		public MaintenanceDialog(WelreLio.Data.MaintenanceService service)
		{
			maintenanceService = service;
			Build();
		}
		
		private void Build()
		{
			Title = Localization.GetText(Decode("", "P¾ùGo$Øæ©\u008C£"), 0, false);
			Width = 600d;
			Xwt.Label messageLabel = new TextLabel(Localization.GetText(Decode("æÊÑò¬¾´«\u009D©\u00A0°\u0092bf~\u007F1bHGX0  #7\n\u0002", "oÞ\u0083Õ>~ô]"), 0, false)) { Wrap = WrapMode.Word };

			var box = new Xwt.VBox();
			Content = box;
			box.PackStart(messageLabel);

			AddOkButton(new System.Action(() => { OnConfirm(); }));
			AddCancelButton();
		}

		private void OnConfirm()
		{
			int firstCount;
			int secondCount;

			// The counts must exist before the result message is built, so Execute runs first.
			maintenanceService.Execute(out firstCount, out secondCount);

			Close();
			MessageDialogs.ShowMessage(
				Localization.GetText(Decode("", "ï<1\u0006(Z\u0012"), 0, false),
				Localization.GetText(Decode("", ""), new string[]
				{
					firstCount.ToString(Decode("\u0084á", "Õ©=\u000EÃñ2g")),
					secondCount.ToString(Decode("ø\u008D", "ù|0\u00102¾ü\u0089Ùl\u0015NÉ"))
				}));
		}

		/// <summary>
		/// Works the same as InfoLinkPanel.Decode: XOR with a mask that starts at the sum of the
		/// key's first four characters and rises by 7 per position.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly WelreLio.Core.Logging.ILogger Logger = WelreLio.Core.Logging.LogManager.GetLogger(Decode("¡\u0094aI`xII\0qY0!%7/H,\u0010\u001FÌæäòíçãþþ¨©£¹º", "}\u00869¸&Þ°"));
	}
}
