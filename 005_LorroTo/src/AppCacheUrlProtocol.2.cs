namespace LorroTo;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Foundation;
using ObjCRuntime;
using static WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

public class AppCacheUrlProtocol : NSUrlProtocol
{
    static readonly ILogger Logger = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("ðÃ×û²¦§»\u0091\u0082\u0089ßªejaaysnwnV#:1)7\u001B\u001C'\u000CêøüùÎÄ", ""));
    static readonly HashSet<string> InterceptedUrls = [];

    HttpWebResponse? _response;
    const long BufferSize = 128 * 1024;
    long _bytesReceived;
    byte[]? _buffer;

    public AppCacheUrlProtocol(nint handle) : base((NativeHandle)handle)
    {
    }

    [Export("canInitWithRequest:")]
    public static new bool CanInitWithRequest(NSUrlRequest request)
    {
        if (NSUrlProtocol.GetProperty(Decode("ÑýåõË÷àãÈ®¼\u00A0µ²\u0088£\u0093\u0097edjrVAR", "f`Ùá ¬\u0011E\u0014Æv"), request) != null)
        {
            return false;
        }

        string url = request.Url.AbsoluteString;

        if (url.Contains(Decode("¿²»Ë\u009C\u0097\u009B.~fsjAY\u001CQ4*\"", "õÁÖAkí\u001B")))
        {
            int index = url.IndexOf(Decode("·éÿñÁ\u0096", "1`J¬\u001Fá'jã±§v"));
            if (index < 0)
            {
                return false;
            }

            string target = url[(index + Decode("É\u009Bl`v'", "y@ðL7«").Length)..];

            if (target.StartsWith(Decode("óÖÝÀ\u008D\u0091ê", "\u0008´Ø\u0006¶")) || target.StartsWith(Decode("\u009C\u008Fwzb\"0\t", "@ïQsö")))
            {
                InterceptedUrls.Add(target);
            }

            return false;
        }
        return InterceptedUrls.Contains(url);
    }

    [Export("canonicalRequestForRequest:")]
    public static new NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
        => request;

    static string Decode(string data, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }

        return new string(chars);
    }

    void SetHeader(NSMutableDictionary headers, string key, string value)
        => headers.SetValueForKey(new NSString(value), new NSString(key));

    void OpenResponse(string url)
    {
        _bytesReceived = 0;

        try
        {
            if (System.Net.WebRequest.Create(url) is not HttpWebRequest request)
            {
                Logger._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "Öæ#l\u0090¥\u0081â\u00ADOÉ"), url));
                return;
            }

            request.MaximumAutomaticRedirections = 10;
            request.MaximumResponseHeadersLength = 4;
            request.Credentials = CredentialCache.DefaultCredentials;

            _response = (HttpWebResponse)request.GetResponse();
        }
        catch (Exception ex)
        {
            Logger._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("NjzEWZ\\S-j#96\u0015\u0008\u0010[õáõù¾ÑÞÊÓ¯¯ï¢²Ä\u008F\u009D\u008Eod`wy\u0004^@UJgn.l\u001E`QX\u0004·ð", "V\\én\"QGø'è\u0001"), url, ex.Message));
        }
    }

    public byte[]? _xx____x____xxx___xxxxxx()
    {
        int bytesRead = -1;
        if (_response == null)
        {
            return null;
        }
        Stream stream = _response.GetResponseStream();
        long count = BufferSize;
        if (count <= 0)
        {
            return null;
        }

        _buffer ??= new byte[BufferSize];

        try
        {
            bytesRead = stream.Read(_buffer, 0, (int)count);
        }
        catch (Exception ex)
        {
            Logger._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", ""), _response.ResponseUri.ToString(), ex.Message));
            return null;
        }

        if (bytesRead > 0)
        {
            _bytesReceived += bytesRead;
            byte[] chunk = new byte[bytesRead];
            for (int i = 0; i < bytesRead; i++)
            {
                chunk[i] = _buffer[i];
            }

            return chunk;
        }
        return null;
    }

    void SendResponse(INSUrlProtocolClient client, string headerValue, string url)
    {
        NSMutableDictionary headers = new();
        SetHeader(headers, Decode("", "Þ$.kü¤uj%"), Decode("Z", "¡\u0083éa\u009DÛºXb·q\u0094é"));
        SetHeader(headers, Decode("", "ï\u0092DÝOªÕai[\u009D¼_Yeª©ü"), Decode("Ch`ayM^\u001ClF6(", "â Ç5\u0091-6\u0089JÚ"));
        SetHeader(headers, Decode("", ""), headerValue);

        bool responseSent = false;
        OpenResponse(url);
        // start receiving data into buffer
        if (_response != null)
        {
            while (true)
            {
                byte[]? dataBuffer = _xx____x____xxx___xxxxxx();
                // ask client to get data from buffer and send
                if (!responseSent)
                {
                    NSHttpUrlResponse res = new NSHttpUrlResponse(Request.Url!, 200, Decode("\u008Fëý", ""), headers);
                    client.ReceivedResponse(this, res, NSUrlCacheStoragePolicy.NotAllowed);
                    responseSent = true;
                }

                if (dataBuffer == null || dataBuffer.Length < 1)
                {
                    client.FinishedLoading(this);
                    return;
                }

                NSData data = NSData.FromArray(dataBuffer);
                client.DataLoaded(this, data);
            }
        }
        else
        {
            NSHttpUrlResponse res2 = new NSHttpUrlResponse(Request.Url!, 404, Decode("IQ·", "ÞÑ\u0089>EWL\n\u000C~"), headers);
            client.ReceivedResponse(this, res2, NSUrlCacheStoragePolicy.NotAllowed);
            client.FinishedLoading(this);
        }
    }

    public override void StartLoading()
    {
        var req = this.Request;
        var mutableRequest = req.MutableCopy() as NSMutableUrlRequest;
        string url = req.Url.AbsoluteString;

        NSUrlProtocol.SetProperty(new NSString(Decode("üýãø", "\u0095ÎÐSÖ¨5óÎ")), Decode("¤¿E_CTOTB@T!&<\u001F?\u000B\u0008\u001F\u001FåÃêï", ""), mutableRequest);
        string headerValue = Decode("", "wB#Ô\u009B\u0014Á");
        var client = Client;
        SendResponse(client, headerValue, url);
    }

    public override void StopLoading() { }
}
