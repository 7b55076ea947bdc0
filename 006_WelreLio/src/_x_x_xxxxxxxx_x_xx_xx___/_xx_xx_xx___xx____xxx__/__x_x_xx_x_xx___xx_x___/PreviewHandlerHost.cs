using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;

using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx______xxxxx_xx__xxx_;

using Registry = Microsoft.Win32.Registry;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__.__x_x_xx_x_xx___xx_x___
{
	public class PreviewHandlerHost : FrameworkElement, IInteractiveFilePreview
	{
		private const int PreviewHandlerTimeout = 1500;

		private readonly IntPtr windowHandle;

		private readonly Window ownerWindow;
		private FileStream fileStream;
		private IPreviewHandler previewHandler;

		public static System.Collections.Generic.IReadOnlyCollection<string> _x__xx_______xx_x___x_xx { get; private set; }

		private static readonly System.Collections.Generic.Dictionary<string, Guid> PreviewHandlerClsids = new System.Collections.Generic.Dictionary<string, Guid>();

		public PreviewHandlerHost(Window owner)
		{
			ownerWindow = owner;
			windowHandle = new WindowInteropHelper(owner).Handle;
		}

		private static readonly ___xx_x_xx__x_x_xx__x___.ILogger Logger = ___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("ÎêúÅ×ÚÜÓ\u00ADê²¹ª\u0081\u0085\u0080Ûtbxtz\u0006YFB+'7w*\nL \u001FõÚêõé\u009E\u008BÉ\u0089½", "(1Ãþ\\MË\u007FA\u008D"));

		private static string DecodeString(string encoded, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}

		private _xxxx_x__xxx__xxxxxx__xx GetPreviewBounds()
		{
			var position = TransformToAncestor(ownerWindow).Transform(Origin);

			return new _xxxx_x__xxx__xxxxxx__xx(
				(int) position.X,
				(int) position.Y,
				(int) (position.X + RenderSize.Width),
				(int) (position.Y + RenderSize.Height));
		}

		private static readonly System.Windows.Point Origin = new System.Windows.Point(0, 0);

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			if (previewHandler != null)
			{
				var bounds = GetPreviewBounds();
				try
				{
					previewHandler.___x_xx_xxx_____xx___xx_(ref bounds);
				}
				catch (Exception ex)
				{
					Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ÎêúÅ×ÚÜÓ\u00ADê²¹ª\u0081\u0085\u0080Ûtbxtz\u0006YFB+'7w*\nL \u001FõÚêõé\u009E\u008BÉ\u0089½", "÷yÚ?¥<\u0096A\u000BÔ\u000Eà£\u000C"), new object[] {ex}), 70);
				}
			}
		}

		public void _x_______xx_x_x_x__xx_xx()
		{
			try
			{
				if (previewHandler != null)
				{
					previewHandler._x__x__xxxxx__xxx__x___x();
					Marshal.FinalReleaseComObject(previewHandler);
					previewHandler = null;
				}

				if (fileStream != null)
				{
					fileStream.Dispose();
					fileStream = null;
				}
			}
			catch (Exception ex)
			{
				Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ÇÎÊÝËÅÏ×", "\u0004&ñ?Ð~/|Kßa#~Ë"), new object[] {ex}), 87);
			}
		}

		public async Task<bool> _x___xx_xxxxx__xxxx_____(string filePath)
		{
			var extension = Path.GetExtension(filePath).ToLower();

			try
			{
				_x_______xx_x_x_x__xx_xx();

				if (!PreviewHandlerClsids.ContainsKey(extension)) return false;

				var handlerType = Type.GetTypeFromCLSID(PreviewHandlerClsids[extension]);

				var timedOut = false;

				var createHandlerTask = Task.Run<IPreviewHandler>(() =>
				{
					var handlerExtension = extension;
					try
					{
						var handler = (IPreviewHandler) Activator.CreateInstance(handlerType);
						if (timedOut && handler != null) Marshal.FinalReleaseComObject(handler);
						return handler;
					}
					catch (Exception ex)
					{
						Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("h^\u0017[=/6*\u0015\u0001\0\u0018]ëèñìÒÕËÑ\u009C´¢¸´ºÆ\u0084\u009A\u0088wk\u007FlvGY]U%i %;\u0013\u0005\u0016\r¡àîøùÈÎÀ\u0099¦¨¼õ§Ó\u0097ËØ{6s", "|÷7}G\u0017\u0011¶Â"), new object[] {handlerExtension, ex}), 124);
						throw;
					}
				});

				var pendingTask = createHandlerTask;
				if (pendingTask != await Task.WhenAny(createHandlerTask, Task.Delay(PreviewHandlerTimeout)))
				{
					timedOut = true;
					Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("Áé®ôè×ÏÜÈËæ¹»û\u008B\u0087\u0083\u0083\u009Fhy}zVL\u0010CV l#(\u0004\u001E\u0006\u0013\n¤ãó÷ÄËËÇ\u009C¥¥£ø¤Ö\u0090Ô\u008Fjgt|?IX@\u0015", "¯ÇÞ*É"), new object[] {extension}), 133);
					return false;
				}

				if (createHandlerTask.IsFaulted) return false;

				previewHandler = createHandlerTask.Result;

				var fileInitializer = previewHandler as IInitializeWithFile;
				if (fileInitializer != null) fileInitializer._xx__xx____xxxxx__x___x(filePath, 0U);
				else
				{
					var streamInitializer = previewHandler as IInitializeWithStream;
					if (streamInitializer != null)
					{
						fileStream = File.OpenRead(filePath);
						streamInitializer._____x_x_xxx____x__xx__(new _x_x_xxxxxx_x_x_xxx__(fileStream), 0U);
					}
					else return false;
				}

				var bounds = GetPreviewBounds();

				previewHandler.___x__xx__xxx__xx______(windowHandle, ref bounds);
				previewHandler.__x__xx_____x_____xx_xx();
				previewHandler.___x_xx_xxx_____xx___xx_(ref bounds);

				return true;
			}
			catch (Exception ex)
			{
				Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("x<(7)\u0014\u000E\u0001\u001B\\àëäÿ÷Ò\u008DÐÎ°\u00A0¾°þ©\u0083\u0092\u009E\"fv7xL@V\u001A1:* 4\u0001\u001CR\u0011áéêùùÑ\u008A××Íæ¶ä¦ØÉ\u008BÆ\u0083", "\u0008T\u0092N¾9Ìó"), new object[] {extension, ex}), 171);
				return false;
			}
		}

		public static void __x__xxxx__x__xxx_xx_x_()
		{
			try
			{
				var extensions = from keyName in Registry.ClassesRoot.GetSubKeyNames() where keyName[0] == '.' select keyName;

				foreach (var extension in extensions)
				{
					var clsid = Registry.GetValue(string.Format(DecodeString("#9<ÙØÍÙÝðùôëà\u0094\u0082\u009B\u008F¾\u0092À\u008A¢UeqwNlHkE>tkcT\n^\u0015K©é¦¨Æ\u008A\u009AÖ\u008D\u00A0ç°íéÔÀÄ\u009F6<%**\u0016\u0015\u0007\r$4-", "9Õ%7\u0005¸ºF\u008D"), extension), null, null) as string;

					if (clsid == null)
					{
						var progId = Registry.GetValue(string.Format(DecodeString("§ğ·Á²½¿\u0082\u0084\u0081\u008Cp{zxCQXRO3+r-qPOIýùı»¾¼îñôÑíÑããòçÌÆÇáêã\u0097\u0087{:g*.<}", "\u0014ßÓ0ÑßÞ±Ðô"), extension), null, null) as string;
						clsid = Registry.GetValue(string.Format(DecodeString("éFVL@D\u0015\u0017", ""), progId), null, null) as string;
					}

					if (Guid.TryParse(clsid, out var handlerClsid)) PreviewHandlerClsids.Add(extension.ToLower(), handlerClsid);
				}

				_x__xx_______xx_x___x_xx = PreviewHandlerClsids.Select(entry => entry.Key).ToList().AsReadOnly();
			}
			catch (Exception ex)
			{
				Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString(">úêõçêÌÃÝ\u009A¢©º±µ\u0090Ë\u0085\u0091hdj6yMXQV6\"<<2\u0004J\u0017\u0011\u0013ã\u00ADäéÇßÙÒÉå¤²´\u0085\u0084\u008A\u0084ÝwitsR\\]WI-$<*ZG\u0015E\u0001", "ªË¿ÇÄ®°"), new object[] {ex}), 203);
			}
		}
	}
}
