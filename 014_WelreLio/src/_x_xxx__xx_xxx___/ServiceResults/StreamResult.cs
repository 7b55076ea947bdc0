using System;
using System.IO;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class StreamResult : ServiceResultBase<StreamResult>, IDisposable
{
    public Stream ContentStream { get; private set; }

    public bool HasContent { get; private set; }

    public DateTime Timestamp { get; private set; }

    public static StreamResult FromStream(Stream stream, DateTime timestamp)
    {
        return new StreamResult
        {
            HasContent = true,
            ContentStream = stream,
            Timestamp = timestamp
        };
    }

    public static StreamResult Empty()
    {
        return new StreamResult
        {
            HasContent = false
        };
    }

    public void Dispose()
    {
        if (ContentStream != null)
        {
            ContentStream.Dispose();
        }
    }

    public override void Populate(object value)
    {
        if (value is Stream)
        {
            HasContent = true;
            ContentStream = (Stream)value;
        }
    }
}
