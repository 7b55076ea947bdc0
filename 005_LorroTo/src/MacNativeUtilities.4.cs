namespace LorroTo;

using System;
using System.IO;
using AppKit;
using CoreServices;
using Foundation;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

public class MacNativeUtilities : INativeCoreUtilities, INativeClientUtilities
{
    readonly _x__xx___xxx_xxx_x____xx _fileEventListener;
    static readonly ILogger Logger = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("D\u007F{g^RS/\u0005.5s*\n\u0006\u0010öâÍúîÆÿÅÑÓµ\u0084¹«\u008E", "<\"¤\rT³\u0099$4"));
    FSEventStream _eventStream;

    public MacNativeUtilities(_x__xx___xxx_xxx_x____xx fileEventListener)
    {
        _fileEventListener = fileEventListener;
    }

    public string _xx_x___xxx___x_xx_____x()
        => Decode("", "d\u00AD*\u001BPúçL\u00A0\nß\u0081V");

    public string __xxx____xx_xxx_x_x___xx(long size)
        => __xx__xx____xxxx_xx__x_.__xx_xxx__xxx___x__x__xx(size);

    public void __x__x_x__xx_xxx_xxx____(string folderPath)
    {
        if (_eventStream != null)
        {
            _eventStream.Stop();
            _eventStream.Dispose();
        }

        _eventStream = new FSEventStream([folderPath], TimeSpan.FromSeconds(1.0), FSEventStreamCreateFlags.FileEvents);
        _eventStream.Events += OnFileSystemEvents;

        _eventStream.ScheduleWithRunLoop(NSRunLoop.Current);
        _eventStream.Start();
    }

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

    void OnFileSystemEvents(object sender, FSEventStreamEventsArgs args)
    {
        foreach (FSEvent ck in args.Events)
        {
            if (ck.Flags.HasFlag(FSEventStreamEventFlags.ItemCreated))
            {
                _fileEventListener._x_xx__x___xx_xx_xx_xx_x(new _____x_xx__xx__x_xx__x__()
                {
                    __xxxxxx_x_x_xx_x_____xx = __xxx_____x___x__xx__xxx.created,
                    _xxxx___xx___xxx_x_x___x = ck.Path,
                });
            }
            else if (ck.Flags.HasFlag(FSEventStreamEventFlags.ItemRemoved))
            {
                _fileEventListener._x_xx__x___xx_xx_xx_xx_x(new _____x_xx__xx__x_xx__x__()
                {
                    __xxxxxx_x_x_xx_x_____xx = __xxx_____x___x__xx__xxx.deleted,
                    _xxxx___xx___xxx_x_x___x = ck.Path,
                });
            }
            else if (ck.Flags.HasFlag(FSEventStreamEventFlags.ItemModified) || ck.Flags.HasFlag(FSEventStreamEventFlags.ItemXattrMod))
            {
                _fileEventListener._x_xx__x___xx_xx_xx_xx_x(new _____x_xx__xx__x_xx__x__()
                {
                    __xxxxxx_x_x_xx_x_____xx = __xxx_____x___x__xx__xxx.modified,
                    _xxxx___xx___xxx_x_x___x = ck.Path,
                });
            }
            else if (ck.Flags.HasFlag(FSEventStreamEventFlags.ItemRenamed))
            {
                if (File.Exists(ck.Path))
                {
                    _fileEventListener._x_xx__x___xx_xx_xx_xx_x(new _____x_xx__xx__x_xx__x__()
                    {
                        __xxxxxx_x_x_xx_x_____xx = __xxx_____x___x__xx__xxx.created,
                        _xxxx___xx___xxx_x_x___x = ck.Path,
                    });
                }
                else
                {
                    _fileEventListener._x_xx__x___xx_xx_xx_xx_x(new _____x_xx__xx__x_xx__x__()
                    {
                        __xxxxxx_x_x_xx_x_____xx = __xxx_____x___x__xx__xxx.deleted,
                        _xxxx___xx___xxx_x_x___x = ck.Path,
                    });
                }
            }
        }
    }

    public void ____x_x_x________xxxxx(string path, bool enabled)
    {
        new NSAppleScript(Decode("ëúÒ\u008DÕý\u00AD¥´²¬Å\u0098\u009CÚ*Y_DW}\u000CUS--ot", "FÛ\u0098Ý·\n,ä>RÕ\u0016") + path?.Replace("\\", "\\\\").Replace("\"", "\\\"") + Decode(",<<BY\u0011YS/,'{h", "\u009EñV'\u0088") + Decode("\u0093\u008B\u0099\u0090$jbiLNMTH*%?x} \u0004\u001A\u001Fçû²·êÊ\u008CÀßµè£¹¾\u008F\u008E\u0096Ùnn/w[KGV\\2g::|", "") + enabled.ToString()).ExecuteAndReturnError(out NSDictionary _);
    }

    public long __x__xx_x_x__x____x_x___(string path)
    {
        // Calculate free disk space in bytes on Mac
        NSFileSystemAttributes att = NSFileManager.DefaultManager.GetFileSystemAttributes(path, out NSError error);
        if (att == null)
        {
            Logger._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("ª\u0092\u0093nlt7jJ\u000CT_5h)$8\u0001K\u0001\táäë»¼ôÃÝÔ\u009F§¾§®\u008F\u008CÐ\u0083\u0096c\u007Fq;KZ\u0010DN$/6tA8\u000E\u0002\u0015¾«", "") + path + Decode("¢¤°ÑÍä\u008CÚÉá¦ºº±Ä\u008F\u0087\u009C!|`6xVY]K`", "ý`ÒQ\u0087]M") + (error == null ? Decode("9+\t\0", "\u007F(¹õ:") : error.Description)));
            return long.MaxValue;
        }

        return (long)att.FreeSize;
    }

    public bool __x_xx__x__x_xx_xx_____(string path) => false;

    public bool _x_x_xx__x____xxx__xx_x(string path)
    {
        try
        {
            NSUrl url = NSUrl.FromFilename(path);
            NSArray urls = NSArray.FromNSObjects(url);

            NSWorkspace.SharedWorkspace.RecycleUrls(urls, (newUrls, error) =>
            {
            });
            return true;
        }
        catch (Exception ex)
        {
            Logger._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("NjzEWZ\\S-j29*\u0001\u0005\0[õáùûû\u0085ØÁÃ¨¦¨ö©\u008BË\u009F\u0096wm/M", "") + path + Decode("\u000Cx+\tM\0\u0013ç©âòýÜÏßßáª¦¸çÄ", "ÉÓ¸ú]Wiß") + $"{ex}"));
            return false;
        }
    }
}
