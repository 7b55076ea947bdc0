/*
 * Starts the process: it hooks the .NET and Xwt unhandled-exception events, then runs the Cocoa
 * main loop. Every failure, whether caught here or raised through either event, goes to the same
 * reporting call with a message, the exception and a flag.
 */
using AppKit;
using Foundation;

using System;

using WelreLio._x_x__xxx_x____xxx_x_xx;


namespace LorroTo
{
	internal class MainClass
	{
		private static void Main(string[] args)
		{
			try
			{
				// The handlers are attached before NSApplication.Init, so failures during Cocoa
				// startup are reported too.
				System.AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
				Xwt.Application.UnhandledException += OnXwtUnhandledException;
				AppKit.NSApplication.Init();
				AppKit.NSApplication.Main(args);
			}
			catch (Exception ex)
			{
				__x_xxx__xx__xx__x__x__._______xx__x_xx_x_xxx__x(Decode("ÐÅÂÜ", "\u0004ÕpSÎ\u008FW"), ex, true);
			}
		}
		
		private static void OnXwtUnhandledException(object sender, Xwt.ExceptionEventArgs e)
		{
			__x_xxx__xx__xx__x__x__._______xx__x_xx_x_xxx__x(Decode("", ""), e.ErrorException, false);
		}

		private static void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
		{
			// ExceptionObject may be a non-Exception object; the as cast then passes null.
			__x_xxx__xx__xx__x__x__._______xx__x_xx_x_xxx__x(Decode("ßÕÜ÷Õ¬©¦¸", "áq\u001A17ÈÂ"), e.ExceptionObject as Exception, true);
		}

		/// <summary>
		/// Works the same as AppDelegate.Decode: a seed from the sum of the first four key
		/// characters, XORed as (seed + 7 * index) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
