using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Foundation;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace LorroTo
{
	public class AppCacheUrlProtocol : NSUrlProtocol
	{
		private static readonly ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("fQ%\u0005<45\r'\u0010\u001BQÔèùôÖÌàóø\u0093¥¶\u00AD\u0084\u009Aº\u0084\u0091U~|nNK@Z", "ÞÖ\u0014hDUS\u0086\"ïÑÆeE\u008FÐ\u0097o"));

		private static readonly HashSet<string> _proxiedUrls = new HashSet<string>();

		private HttpWebResponse _response;

		private const long BufferSize = 131072L;

		private long _totalBytesRead;

		private byte[] _buffer;

		[Export("canInitWithRequest:")]
		public new static bool CanInitWithRequest(NSUrlRequest request)
		{
			if (GetProperty(DecodeString("î°¾°\u008C²«¾\u0087\u0093pdqvLoO[X//5\u0013:\u001F", ":¬ûÚ\n´$\u0091"), request) != null)
			{
				return false;
			}
			string absoluteString = request.Url.AbsoluteString;
			if (absoluteString.Contains(DecodeString("²º¯©Á¸»ó¨³¼Ñ\u0091;OZbkÏÈh\u008F=90\u001F?", "ÑÂÒåd\\")))
			{
				int index = absoluteString.IndexOf(DecodeString("", "\u0084P[·\u000FH×nV"));
				if (index < 0)
				{
					return false;
				}
				string target = absoluteString.Substring(index + DecodeString("\u0094ÔÐ¬¢ó", "|o\u008F0@Ùæ[").Length);
				if (target.StartsWith(DecodeString("", "ÛAè\nµP´±-")) || target.StartsWith(DecodeString("\u0090ts~f&\u000C\u0005", "")))
				{
					_proxiedUrls.Add(target);
				}
				return false;
			}
			return _proxiedUrls.Contains(absoluteString);
		}

		[Export("canonicalRequestForRequest:")]
		public new static NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
		{
			return request;
		}

		public AppCacheUrlProtocol(nint handle)
			: base((ObjCRuntime.NativeHandle)(IntPtr)handle)
		{
		}

		private void SetHeader(NSMutableDictionary headers, string key,
			string value)
		{
			NSMutableDictionary nSMutableDictionary = headers;
			NSMutableDictionary nSMutableDictionary2 = nSMutableDictionary;
			((NSObject)nSMutableDictionary2).SetValueForKey((NSObject)new NSString(value), (NSString)new NSString(key));
		}

		private void OpenResponse(string url)
		{
			_totalBytesRead = 0L;
			try
			{
				HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
				if (httpWebRequest == null)
				{
					Log._x_xxx_x_xx_xx__x__xx__(
						WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
							DecodeString("³\u0091qcxtCMeER\u0017) *\u000E\u0006\u001C\u0013G¤ûàöÂËËØ\u009C§¥¦¶³\u0089\u008C\u0090\u0092mm1mmJ'\u0014\u001B9y-", "应用签名无效[{x}]。请在开发者账户中心查证，确认AppId及证书配置正确。"),
							url), 56);
					return;
				}
				httpWebRequest.MaximumAutomaticRedirections = 10;
				httpWebRequest.MaximumResponseHeadersLength = 4;
				httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
				_response = (HttpWebResponse)httpWebRequest.GetResponse();
			}
			catch (Exception ex)
			{
				Log._x_xxx_x_xx_xx__x__xx__(
					WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
						DecodeString(":þîñëÖÀßÙ\u009E·\u00ADº©\u0084\u008CÏ\u0081\u0095`b3nSQFXZd?=y\u0004\u0008\u0019\u001B\u0010ìëõ¸êÔÁ¾\u009Bâ²àªÔÅÌ\u0088Ë\u007F", "Vp\\\\¤á"),
						url, ex.Message),
				67);
			}
		}

		public byte[] ___x_xx_x_xxx__x__x_x_()
		{
			int bytesRead = -1;
			if (_response == null)
			{
				return null;
			}
			Stream responseStream = _response.GetResponseStream();
			long count = BufferSize;
			if (_buffer == null)
			{
				_buffer = new byte[BufferSize];
			}
			try
			{
				bytesRead = responseStream.Read(_buffer, 0, (int)count);
			}
			catch (Exception ex)
			{
				Log._x_xxx_x_xx_xx__x__xx__(
					WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
						DecodeString("¿zjugjLC]\u001A3)&%8\0K\u0006\u000Bùîàò¼×Å\u0091ÜÐ±£¸´\u0083\u008DÐ\u0082\u008Cj\u00074;Y\u0019M=\u001Ee7b'",
							"¾¸½¹¶ûè®ÑÍÅÍÉ¿Ââ¡¿Å§¦ý<Ì38ÁË/ý£ÎçÇíÑ·¥ÓÉâÅÐ£¦«·§¨©\"(rÁÇÌËÈÌÍÊÏÈ.¢¦ÎÊÌÍÃ®£³ÆÈúðÞóêË×Ì3ð5å¨¬âÓßÓÑÉäÖÃÀÕ"),
						_response.ResponseUri.ToString(), ex.Message),
				93);
				return null;
			}
			if (bytesRead > 0)
			{
				_totalBytesRead += bytesRead;
				byte[] array = new byte[bytesRead];
				for (int i = 0; i < bytesRead; i++)
				{
					array[i] = _buffer[i];
				}
				return array;
			}
			return null;
		}

		private void SendResponse(INSUrlProtocolClient client, string headerValue,
			string url)
		{
			NSMutableDictionary headers = new NSMutableDictionary();
			SetHeader(headers, DecodeString("", ""), DecodeString("\u0081", "CH'ø×6"));
			SetHeader(headers, DecodeString("Kr{zU^\u0019x-'$%1\tA2\u0016íçø»ÕÁÊÖÜ²´", ""), DecodeString("·\u0094m~tvk\u000ByMK'", "£oK\u0096"));
			SetHeader(headers, DecodeString("", ""), headerValue);
			bool responseSent = false;
			OpenResponse(url);
			if (_response != null)
			{
				byte[] chunk;
				while (true)
				{
					chunk = ___x_xx_x_xxx__x__x_x_();
					if (!responseSent)
					{
						NSHttpUrlResponse response = new NSHttpUrlResponse(base.Request.Url, (nint)200, DecodeString("fpT", "(\u0085Æâ\u0099"), headers);
						client.ReceivedResponse(this, response, NSUrlCacheStoragePolicy.NotAllowed);
						responseSent = true;
					}
					if (chunk == null || chunk.Length < 1)
					{
						break;
					}
					NSData body = NSData.FromArray(chunk);
					client.DataLoaded(this, body);
				}
				client.FinishedLoading(this);
			}
			else
			{
				NSHttpUrlResponse notFoundResponse = new NSHttpUrlResponse(base.Request.Url, (nint)404,
					DecodeString("==+", "\u0003[Id½V<=*¥"), headers);
				client.ReceivedResponse(this, notFoundResponse, NSUrlCacheStoragePolicy.NotAllowed);
				client.FinishedLoading(this);
			}
		}

		public override void StartLoading()
		{
			NSUrlRequest request = base.Request;
			NSMutableUrlRequest mutableRequest = request.MutableCopy() as NSMutableUrlRequest;
			string absoluteString = request.Url.AbsoluteString;
			NSUrlProtocol.SetProperty((NSObject)new NSString(DecodeString("ûäèÁ", "<%\u0011\u001D?Bõ")),
				DecodeString("3.7--ÊÝæôÖÆÓØÒ\u008D\u00AD½¾\u008D\u008D\u008B½\u0098|", "¯¨÷\u0013#Ôåø\u001C"), mutableRequest);
			string headerValue = DecodeString("siPKGV]7#>6p\u0016\t\u0012", "");
			INSUrlProtocolClient client = base.Client;
			SendResponse(client, headerValue, absoluteString);
		}

		public override void StopLoading()
		{
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] +
			                key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)(((int)c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
