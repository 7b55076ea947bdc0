/*
 * Wraps a general WindowState for desktop use. It copies window geometry and flags, and turns each
 * source tab into a DesktopTabState held in DesktopTabs, which takes the place of the inherited
 * Tabs list.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop {
	public class DesktopWindowState : WindowState {
		/// <summary>
		/// Reading Tabs always throws and setting it does nothing, so tab data is reached only
		/// through DesktopTabs.
		/// </summary>
		public override List<TabState> Tabs { get => throw new InvalidOperationException(DecodeText("üÎÔî°ª¦¼\u0093Ç\u008F\u0087\u0099$e}m\0F^EP*)0:3\u0003M\0\u0014¢ßñû÷ÁûÚÔ¥§¸\u0085©\u0085\u009F\u0097×", "")); set { } }
		public List<DesktopTabState> DesktopTabs {
			get;
			set;
		}

		static string DecodeText(string encoded, string seed) {
			// The key is the sum of the seed's first four characters, and each character is XORed
			// with (key + 7 × index) % 255. The % is applied before the ^.
			var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
			}

			return new(chars);
		}

		public DesktopWindowState(WindowState source) {
			WindowX = source.WindowX;
			WindowY = source.WindowY;
			WindowWidth = source.WindowWidth;
			WindowHeight = source.WindowHeight;
			Tabs = null;
			IsMaximized = source.IsMaximized;
			SelectedTabIndex = source.SelectedTabIndex;
			IsFullScreen = source.IsFullScreen;
			DesktopTabs = new();
			foreach (var tab in source.Tabs) DesktopTabs.Add(new(tab));
		}
	}
}
