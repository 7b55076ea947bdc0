using System;
using System.Collections.Generic;
using System.Net;
using Foundation;

using WelreLio;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.Resources.Strings;

namespace LorroTo
{
	public class AppCacheUrlProtocol : NSUrlProtocol
	{
		private HttpWebResponse webResponse;

		private const long BufferSize = 131072L;

		private long totalRead;

		private byte[] buffer;

		#region NSUrlProtocol

		[Export("canInitWithRequest:")]
		public static bool CanInitWithRequest(NSUrlRequest request)
		{
			if (GetProperty(Unscramble("ÅéÑÉçë\u008C\u0097¼º¨\u008C\u0089\u009E\u0094Hf`qpFNz]F", "Vh\u0017Àï/\u0089"), request) != null)
			{
				return false;
			}

			string AbsoluteString = request.Url.AbsoluteString;

			if (AbsoluteString.Contains(Unscramble(fnCkWuk.wJPHFjq, "L¢×/\u009B")))
			{
				int start = AbsoluteString.IndexOf(Unscramble("£ÅÃÝÝ\u0082", "\u0014\u0093£QUqDÂ¨?|"));
				if (start < 0)
				{
					return false;
				}

				string rest = AbsoluteString.Substring(start + Unscramble("»íûõÅ\u009A", "s[mH__Q\u000Bðà§x\u008C\u0088É").Length);
				if (rest.StartsWith(Unscramble("Òµ¼¿ìòË", fCqbWlS.XDURlMA)) || rest.StartsWith(Unscramble("ÁÄÃÎ¶öüõ", "xBwwI\u008A$ï\u0010\u001B")))
				{
					handledUrls.Add(rest);
				}

				return false;
			}
			else
			{
				return handledUrls.Contains(AbsoluteString);
			}
		}

		[Export("canonicalRequestForRequest:")]
		public static NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
		{
			return request;
		}

		public AppCacheUrlProtocol(IntPtr handle)
			: base(handle)
		{
		}
		#endregion
	
		private void SetHeader(NSMutableDictionary headers, string key, string value)
		{
			headers.SetValueForKey(new NSString(value), new NSString(key));
		}

		private void OpenResponse(string url)
		{
			totalRead = 0L;

			try
			{
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				if (request == null)
				{
					Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___
					.___xx_xx_xx__x_xxxxxx_x_(Unscramble(qExXcFo.EIVohDZ, "|%íÔ\u000F«"), new object[] { url }), 56);

					return;
				}

				request.MaximumAutomaticRedirections = 10;
				request.MaximumResponseHeadersLength = 4;
				request.Credentials = CredentialCache.DefaultCredentials;

				webResponse = (HttpWebResponse)request.GetResponse();
			}
			catch (Exception ex)
			{
				Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___
				.___xx_xx_xx__x_xxxxxx_x_(Unscramble(NRGeKAx.paZOgMV, "Øß\u009Cw+(Ú¿±é"), new object[] { url, ex.Message }), 67);
			}
		}

		public byte[] __xxxx__xx_x_x_x_x__x___()
		{
			int bytesRead = -1;

			if (webResponse == null)
			{
				return null;
			}

			System.IO.Stream responseStream = webResponse.GetResponseStream();

			long readCount = BufferSize;
			if (readCount <= 0L)
			{
				return null;
			}

			if (buffer == null)
			{
				buffer = new byte[BufferSize];
			}

			try
			{
				bytesRead = responseStream.Read(buffer, 0, (int)readCount);
			}
			catch (Exception ex)
			{
				Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___
				.___xx_xx_xx__x_xxxxxx_x_(Unscramble("\u0012&\u0006\t\u0003\u000Eèçá¶ïÅÂÁÜ¤çº§¥\u008A\u0084\u0096Øth.qsTD]W^\"m!)\u000EcPW\u0005µñ\u0099º\u0081Ó\u009EË", aEgcoWY.XaaErYa), new object[] { webResponse.ResponseUri.ToString(), ex.Message }), 93);

				return null;
			}

			if (bytesRead > 0)
			{
				totalRead += bytesRead;

				byte[] data = new byte[bytesRead];
				for (int i = 0; i < bytesRead; i++)
				{
					data[i] = buffer[i];
				}
				return data;
			}
			return null;
		}

		private void SendResponse(INSUrlProtocolClient client, string headerValue, string url)
		{
			NSMutableDictionary headers = new NSMutableDictionary();
			SetHeader(headers, Unscramble("^ENQH1d\u001380\u0011\u001E\u001C\u0016¬ÉãúòÓ\u0086ýË©\u00A0§»", "\u0088aðDhÐt"), Unscramble("£", "Ó ð¤É%h"));
			SetHeader(headers, Unscramble(DPjqQyU.LJHrzOM, LuwfPFr.Xhriwoh), Unscramble("×ôÌÝÕÙÊè\u0098ªª\u0084", cZIcGZM.mpKENeO));
			SetHeader(headers, Unscramble(gMzuZxY.LnfOSSX, "\nV\u0093ü÷\tjë¸'·"), headerValue);

			bool responseSent = false;

			OpenResponse(url);

			if (webResponse != null)
			{
				while (true)
				{
					byte[] chunk = __xxxx__xx_x_x_x_x__x___();
					if (!responseSent)
					{
						NSHttpUrlResponse okResponse = new NSHttpUrlResponse(Request.Url, (nint)200, Unscramble("µ¥£", RXvAMdp.pMyLwPk), headers);
						client.ReceivedResponse(this, okResponse, NSUrlCacheStoragePolicy.NotAllowed);
						responseSent = true;
					}
					if (chunk == null || chunk.Length < 1)
					{
						client.FinishedLoading(this);
						break;
					}

					NSData chunkData = NSData.FromArray(chunk);
					client.DataLoaded(this, chunkData);
				}
			}
			else
			{
				NSHttpUrlResponse notFoundResponse = new NSHttpUrlResponse(Request.Url, (nint)404, Unscramble("¼ºª", uFtkRJk.JkwhhgL), headers);
				client.ReceivedResponse(this, notFoundResponse, NSUrlCacheStoragePolicy.NotAllowed);
				client.FinishedLoading(this);
			}
		}

		public override void StartLoading()
		{
			NSMutableUrlRequest mutableRequest = Request.MutableCopy() as NSMutableUrlRequest;
			string AbsoluteString = Request.Url.AbsoluteString;

			NSUrlProtocol.SetProperty(new NSString(Unscramble(xevnRew.AwBdMtu, "1½ªBZ\u000Cï¡")), Unscramble("_R[qy~i2(::?\u000C\u00069\u0019\u0011âáñÿéÌÉ", "u~ÃW¼ÑÅ\u0087"), mutableRequest);

			SendResponse(Client, Unscramble(bmvscAE.pEpviAv, "X½£©Q¢Æã"), AbsoluteString);
		}

		public override void StopLoading()
		{
		}
		private static readonly HashSet<string> handledUrls = new HashSet<string>();

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Log = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_
			.GetLogger(Unscramble(CUyjuAl.KuJcAwN, "\u000EPé\u0001îèäk"));
	}
}
