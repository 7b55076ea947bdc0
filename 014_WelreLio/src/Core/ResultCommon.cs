namespace WelreLio.Core;

public struct ResultCommon
{
    public static ResultCommon FromFile(params string[] pathParts)
    {
        return Create(Models.ResultType.File, pathParts);
    }

    public static ResultCommon FromLocation(Models.SourceLocation location)
    {
        return FromLocation(location.BrainId, location.SourceId, location.Location);
    }

    public static ResultCommon FromLocation(Guid brainId, Guid sourceId, string location)
    {
        return new ResultCommon(Models.ResultType.Location, brainId, sourceId, location);
    }

    public static ResultCommon FromRemoteLocation(Models.SourceLocation location)
    {
        return new ResultCommon(Models.ResultType.RemoteLocation, location.BrainId, location.SourceId, location.Location);
    }

    public static ResultCommon FromFolder(params string[] pathParts)
    {
        return Create(Models.ResultType.Folder, pathParts);
    }

    static private ResultCommon Create(Models.ResultType type, string[] pathParts)
    {
        try
        {
            string? path = Path.Combine(pathParts);
            return new ResultCommon(type, path);
        }
        catch (ArgumentException t)
        {
            Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("\u000C(4;\u0015\u0018\u001A\u0015ï¨ì÷èÃÃÆ\u0099¦¨¼õôÄ", "") + string.Join(Decode("íýøø", "\u009A\u0005»oª¡Ï»,\""), pathParts) + Decode("ÿöÜÍ", "") + $"{t}"), 69);
            return Failed;
        }
    }

    public static ResultCommon FromThought(Thought thought)
    {
        return new ResultCommon(thought);
    }

    #region Status

    public Models.ResultType Status { get; set; }
    
    public bool IsNone => Status == Models.ResultType.None;
    
    public bool IsHandled { get; set; }
    
    #endregion
    
    
    public string Value { get; set; }
    public Guid? BrainId { get; set; }
    public Guid? SourceId { get; set; }

    #region Constructor

    private ResultCommon(Models.ResultType status, string value)
    {
        Status = status;
        Value = value;
        this.BrainId = null;
        this.SourceId = null;
        IsHandled = false;
    }

    private ResultCommon(Models.ResultType status, Guid brainId, Guid sourceId,
        string location)
    {
        Status = status;
        Value = location;
        this.BrainId = brainId;
        this.SourceId = sourceId;
        IsHandled = false;
    }

    private ResultCommon(Thought thought)
    {
        Status = Models.ResultType.Thought;
        Value = null;
        this.BrainId = thought.BrainId;
        this.SourceId = thought.Id;
        IsHandled = false;
    }

    #endregion

    #region Simple Coder

    static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new(chars);
    }

    #endregion

    static private readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("", ""));
    static public readonly ResultCommon Failed;

    static public readonly ResultCommon Error1 = new(Models.ResultType.Error, Decode("\u0086±\u0085¥\u009C\u0094\u0095j%QvRB\0gY0%$*<\u0003\u001EZ2áæþä°ñÍÔ\u0094±¦¨", ""));
    static public readonly ResultCommon Error2 = new(Models.ResultType.Error, Decode("", "+@Û\u001D1\u0085V"));
    static public readonly ResultCommon Error3 = new(Models.ResultType.Error,
        Decode("ÿÚÜ\u0082µ¯¼²Í©\u009E\u008Ae)\\poL_C[Z5c\u001D8\r\u0007\u0003Y3ðàçóÑÄÊðÔ¨®\u0086\u00A0\u0090\u0082\u009DÛ\u008Cjl", "ë\u008Eô<àæR\u0002\u00ADJe"));
    static public readonly ResultCommon Error4 = new(Models.ResultType.Error,
        Decode("4\u000F\u000B7\u000Eâãÿ¶ÜÉßÑ\u0095\u0090¬£¸«\u0097\u008F\u0096\u0089,@sxpV\u0002fH-f?8:", ""));
    static public readonly ResultCommon Error5 = new(Models.ResultType.Error,
        Decode("]xr\\WMZTo\u000B $8J9\u0017\nïòüöùÐ\u0084øÛÐ¨¾ú\u009D\u008D\u0085\u0094\u0092\u008C(}z|", ""));
    static public readonly ResultCommon Error6 = new(Models.ResultType.Error,
        Decode("çÒ¤\u008A½·´\u008AÅ±\u0096sm!DxWDGK#\"={\u0015\0\u0005\u001F\u000BQÃõàþÐÇÑÛø¬\u00A0¶ô\u0091\u0086\u0088", "¥UèÏ}³5¤ÀØ\u0091y½$~\u0008"));
    static public readonly ResultCommon Error7 = new(Models.ResultType.Error,
        Decode("ÓæðÞÑËØÖ\u0091\u0085¢¦¾Ì»\u0095\u0084\u0091s\u007Fw~Q\u0007yTQ+?}\n\r\t\u000C\u0013\u0015ëçöüÒ\u0089ÞÛÛ", "y\u0004Í<ú"));
    static public readonly ResultCommon Error8 = new(Models.ResultType.Error,
        Decode("ñÄÖø³©¦¸ó§\u0084\u0080\u009C/ZjerQYQ\\3i\u000763\r\u0019_1\u000CÖÿýíÃÝÕ\u0099Î««", ""));
    static public readonly ResultCommon Error9 = new(Models.ResultType.Error,
        Decode("cV \u000E!;\u0008\u0006A5\u0012öî¼ËÅÔÁÀÎ\u00A0¯¢ö\u0096\u0085\u0082\u009A\u0088-BpkQIYQHl9>0", ""));
    static public readonly ResultCommon Error10 = new(Models.ResultType.Error,
        Decode("", "Å\u0097¨RÅ\u0080)5o³\u000BM\u00A08q\u000C"));
}
