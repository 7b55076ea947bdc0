/*
 * Installs crash reporting for the process and for the Xwt toolkit, then starts the Cocoa
 * application loop, reporting through UiScheduler any exception that escapes it.
 */
using System;
using AppKit;
using WelreLio;
using UiScheduler = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers;
using Xwt;

namespace LorroTo
{
	class AppEntry
	{
		static void Main (string[] args)
		{
			// Both handlers are attached before NSApplication.Init and Main, so failures during
			// startup are reported too.
			try {
				AppDomain.CurrentDomain.UnhandledException += (object sender, UnhandledExceptionEventArgs eventArgs) => {
					UiScheduler.ReportException (DecodeString ("\u00AE\u00EE\u008E\u0083", "\u0068\u0079\u0067\u00EC"), eventArgs.ExceptionObject as Exception, true);
				};

				Application.UnhandledException += (object sender, ExceptionEventArgs eventArgs) => {
					UiScheduler.ReportException (DecodeString ("#ÕÝ", "\u001D+7ûH¼d\u0014"), eventArgs.ErrorException, false);
				};

				NSApplication.Init ();
				NSApplication.Main (args);
			} catch (Exception exception) {
				UiScheduler.ReportException (DecodeString ("s$%=", "\u0094\u00F0\u00E1\u00B6"), exception, true);
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters; applying it twice with the same key returns the input.
		/// </summary>
		static string DecodeString (string value, string key)
		{
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = value.ToCharArray ();

			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}

			return new string (chars);
		}
	}
}
