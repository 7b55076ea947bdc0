/*
 * Builds a notification panel from decoded, localized texts and hands onClosed to the base
 * constructor. It adds one button that closes the panel and then publishes a ShowSettingsEvent for
 * the RecentlyClosed settings page. The event goes through the EventAggregator obtained from
 * ServiceLocator.
 */
using System;
using Xwt;

using WelreLio.Localizations;
using WelreLio.Ui;
using WelreLio.Desktop.Events;

namespace WelreLio.Desktop
{
	public class RecentlyClosedOptionsDialog : NotificationPanel
	{
		public RecentlyClosedOptionsDialog(Action<string> onClosed) : base(Localizer.GetText(Decode("\0\"35\u000F\0@6\u000EæëåýÝÔÌÝÕì\u009D¹£²\u0080", ""), 0, false), Localizer.GetText(Decode("", ""), 0, false), null, 140, onClosed, false)
		{
			AddButton(Localizer.GetText(Decode("t^_)#4t\"\u001A\n\u0017\táÉàøÉÉ\u0080üÑ³¥£¬", "BòN¬\u000E¬x¾×"), 0, false), () =>
			{
				// Close is called before Publish, so closing happens first when the button is
				// pressed.
				Close();
				ServiceLocator.Get<WelreLio.Desktop.Events.EventAggregator>().Publish(new ShowSettingsEvent(SettingsPage.RecentlyClosed));
			});
		}

		/// <summary>
		/// XORs each char with (seed + 7x) % 255, where the seed is the sum of the first four key
		/// chars.
		/// </summary>
		static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1]
				+ key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
				chars[x] = (char)(chars[x] ^
					((seed + (x * 7)) % 0xFF));
			return new string(chars);
		}
	}
}
