using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xx_x___xx_x_xx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
internal sealed class ProcessingContext
{
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription _environment;
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore _options;

    public WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xxx_x_xx__xx____ Root => Input.AccessContext;
    public OpenBrainInfo Input { get; }
    public WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ Connection { get; private set; }
    public WelreLio._xxxxxx__x_xxxxx__xxx__._xx_xxxx___xx_x_xxxxxx_x Writer { get; private set; }

    public WelreLio._xxxxxx__x_xxxxx__xxx__._xx_xxxxxx_xx_x_xxx___x_ Warnings { get; }
    public List<ProcessingIssue> Issues { get; } = new();
    public HashSet<string> Messages { get; } = new();

    public ProcessingContext(
        OpenBrainInfo input,
        WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription environment,
        WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore options)
    {
        Input = input;
        _environment = environment;
        _options = options;
        Warnings = _xx_xxxxxx_xx_x_xxx___x_.__x__xxx_xx_xxx_xxx__x__(input.Id);
    }
    private void SetConnection(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ connection)
    {
        Connection = connection;
        Writer = connection != null ? new(_environment._xx_x_x____x__x_xxx_xx_, Input.AccessContext, _options, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_______x_______xxx_.ActionBlockFullPath, connection) : null;
    }
    internal void RunWithConnection(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ connection, Action action)
    {
        SetConnection(connection);
        action();
        SetConnection(null);
    }
}
