#pragma warning disable

using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;

namespace WelreLio.__xxx_x__xxx_x____x_x___;

public partial class _x_xxx__xxxx_xx_xxxx : IClientLogic
{
    #region Private Functions

    private List<_xx__xxx__xx_____xxxxx> GetServerEntries(Guid brainId, __x_____xxxx_xxxxxx_x___ serverLogicConnector)
    {
        var toReturn = new List<_xx__xxx__xx_____xxxxx>();

        var brainLogic = __x___xxxxx_xx_x__x_x__(brainId);

        var serverClients =
            _xx___xxxxx_xxx__xxx_x_.Where(client => client._xx___x_xx_x___x___x_x__ == brainId)
                .ToArray();

        for (var i = 0; i < serverClients.Count(); i++)
        {
            var connection = serverClients[i];

            using (var cdcm = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
            {
                var serverService =
                    _xxxx___x_x___xxxxx__x__(cdcm, connection._x_xxx__x_x__xx_x_x___x, null, false);

                if (serverService is not { ___x__x_xx_x____x__x___x: __x____xx_xx__xxx_x_xx.Running })
                    continue;
            }

            var connectionLogic = _xx_xx_x_x__x__xxxxx__xx(brainId, connection._x_xxx__x_x__xx_x_x___x, false);

            var loadBrain = _x______xxx___xxxx_x__x.__x___x____x_xx_x__xx__x(connectionLogic);

            var brainName = _____xx_x__xxxxxx_x_xx_x._____xx____xxx____xxxx_(connection._x_xxx__x_x__xx_x_x___x, false);

            _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_xx___x__xxx_x_x_____ userSettings;
            bool isConnected;

            if (_x__x_x__x____x_x__x__x_.___xx_______xxxxx____x_x(connectionLogic) ==
                _x_x___xxxx__x_x_x_x__x.Running)
            {
                var result = brainLogic.__x_____x__xx____x_xx__(connection._x_xxx__x_x__xx_x_x___x);

                if (!((__x_xx_x_xxx__xx_x_xx_xx<___xx_xxxxx_x__xx__x_x_x>)result).___xxx_xxxxx___x_xxx_xxx())
                {
                    ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(
                            __x_xxxxx_xx_xxxxx____x("", ""),
                            $"{brainId}",
                            __x_xxxxx_xx_xxxxx____x(" 3xSIFX\u0007d", "\t\t%Ô¸\thHP\u008E"),
                            $"{connection._x_xxx__x_x__xx_x_x___x}",
                            __x_xxxxx_xx_xxxxx____x("ßØEu|zn\u0019\n", ""),
                            ((__x_xx_x_xxx__xx_x_xx_xx<___xx_xxxxx_x__xx__x_x_x>)result).Errors[0]), Array.Empty<object>()),
                        1768);
                    continue;
                }

                userSettings = _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_xx___x__xxx_x_x_____
                    ._xx__xxxxxx_xxxx__x_x_x_(connection._x_xxx__x_x__xx_x_x___x, result.BrainSettings);
                isConnected = true;
            }
            else
            {
                userSettings = new _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_xx___x__xxx_x_x_____
                {
                    _x_x_x__xxx___x___x_x__ = connection._x_xxx__x_x__xx_x_x___x
                };
                isConnected = false;
            }

            var kind = (int)connection._xx_xxx__x__x_x_xxx__xxx != 0
                ? (__x__xxxx_x_xxxx__xx_x__)(int)connection._xx_xxx__x__x_x_xxx__xxx
                : __x__xxxx_x_xxxx__xx_x__.Default;

            var messages = __xxx_____xx_x_x_xx___x(brainId, userSettings._x_x_x__xxx___x___x_x__);

            toReturn.Add(new _xx__xxx__xx_____xxxxx(userSettings, brainId, brainLogic, serverLogicConnector,
                connectionLogic,
                loadBrain,
                kind, isConnected,
                brainName,
                messages,
                true));
        }

        return toReturn;
    }

    private void EnsureBrainLoaded(Guid brainId)
    {
        lock (_x_x__xxxx____xx__xxxx_)
        {
            if (!__xxx_xxx_x__xxx_x_xx__x.ContainsKey(brainId))
            {
                var brainLogic = _xx_x_x__x_xx_x_x__x_xx._xx__xxx____x__x___x_x<_x_x__x_xx___xxx_x___xxx>();

                List<Guid> serverIds;

                if (brainId != ___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx)
                {
                    var brain = _x_xx_xxxx__x_xxxx.Single(b => b.__xx_x_x___x_xx_x___xx_ == brainId);

                    serverIds = brain._xx_x______x_x_xx_x;

                    var server = ___xx_x_______xxxxxxx().Single(s => s.__x__x____x___x__xxx___x == brain._______xxx_xx_xxx__x__x_);

                    var loadBrain = _xx_x_x__x_xx_x_x__x_xx._xx__xxx____x__x___x_x<__x__xx_x___xxx__x_x____>()._xx__xx_x___xx_xxx_(server, brain);

                    var brainView = new _x_x__xx_xx_xxx_x_x_x_(loadBrain);

                    __x_xxxx_xxx_xx_x_x__x__[brainId] = brainView;

                    var connector = _xx_x_x__x_xx_x_x__x_xx._xx__xxx____x__x___x_x<IServerLogicConnectorFactory>()
                        ._xxx_xxxxxxx__xxxxxx___(loadBrain, brainId);

                    _x__x____x_x__xx___xxx_[brainId] = connector;
                }
                else
                {
                    serverIds = new List<Guid>();
                }

                brainLogic._x_x__x_____xx_xx____x(serverIds, brainId, __xxxx_x_____xxx__xx_x_x.Gamma, _xxxx_x__xxx___x_xx_xx_(brainId), id => _xx_xxx_x_x_x_xxx_x__xxx(brainId,
                    id), ___xxxx___x_____x__x_xxx);

                __xxx_xxx_x__xxx_x_xx__x[brainId] = brainLogic;
            }
        }
    }

    #endregion

    #region Public Functions

    public __xx_xxx___xx____x___ __xxx_____xx_x_x_xx___x(Guid brainId, Guid connectionId)
    {
        var brain = _x_xx_xxxx__x_xxxx.SingleOrDefault(b => b.__xx_x_x___x_xx_x___xx_ == brainId);

        if (brain != null)
        {
            return __xx_xxx___xx____x___.__xxxx___x_xx_x_x__x_(connectionId, brain.__xx_x_x___x_xx_x___xx_,
                brain._x_xxx_x__xx____xxxxxxx, brain._x____xx__xx__xxx__xx, brain.__xxx_xx__x_____x__x_x__,
                brain._x_x_x_x_xxxx____xx__x__, null);
        }

        return null;
    }

    public List<_xx_x__xx_x__xxx__xxxx_> _x___xxx_x_x___xxxxxxxx()
    {
        var toReturn = new List<_xx_x__xx_x__xxx__xxxx_>();

        using var cdcm = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__();

        foreach (var database in cdcm.____xx__xxxx___xxxx____x<_xx_x__xx_x__xxx__xxxx_>())
        {
            try
            {
                var cyc = _xxxx___x_x___xxxxx__x__(cdcm, database._x_xxx__x_x__xx_x_x___x, null, false);

                if (cyc == null
                    || cyc.___x__x_xx_x____x__x___x != __x____xx_xx__xxx_x_xx.Stopped &&
                    cyc.___x__x_xx_x____x__x___x != __x____xx_xx__xxx_x_xx.Undeployed &&
                    cyc.___x__x_xx_x____x__x___x != __x____xx_xx__xxx_x_xx.Done)
                    continue;

                if (string.IsNullOrEmpty(cyc._xx_x__xx_xx_xxxx___x__) ||
                    cyc._xx_x__xx_xx_xxxx___x__ == database._xx___x_xx_x___x___x_x__.ToString())
                {
                    ___xxxxxx_x_xxxx___x__._x___xxx__xxxxxxx____xx_(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(
                            __x_xxxxx_xx_xxxxx____x("", "\u0096±!?\u0015?â<u%z"),
                            $"{cyc.__x__x____x___x__xxx___x}",
                            __x_xxxxx_xx_xxxxx____x("", "\u009Dt\r\u00ADÞyÚÎ"),
                            $"{cyc.___x__x_xx_x____x__x___x}",
                            __x_xxxxx_xx_xxxxx____x("\u0017", "i\u0096óEGÍ\u0098")), Array.Empty<object>()),
                        1824);
                    toReturn.Add(database);
                }
            }
            catch (Exception ex)
            {
                ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                    _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_xxxxx_xx_xxxxx____x("", "") + ex.Message +
                        __x_xxxxx_xx_xxxxx____x("(", "ï\u008A\u000C\u009By=\u00ADî") + ex.StackTrace, Array.Empty<object>()),
                    1830);
            }
        }

        return toReturn;
    }

    public void _x___x___xx___x______xxx(List<_xx_x__xx_x__xxx__xxxx_> databases, __xx_xxxx_xx___x_x__xx_x progress)
    {
        foreach (var database in databases)
        {
            ___x_xxxxxxx___xx_x___x_(
                _xx_xx_x_x__x__xxxxx__xx(database._xx___x_xx_x___x___x_x__, database._x_xxx__x_x__xx_x_x___x, false),
                "", progress, false);
        }
    }

    public _xx__xxx__xx_____xxxxx __x__x___xxx_______x_x_x(Guid entryId, Guid brainId)
    {
        var entries = _xxxx__xxx_xxx_x__xxxx_(brainId, true, true, false);

        if (entries.SingleOrDefault(entry => entry.___x__x_xxx__xx_x__xxxx_ == entryId) == null)
        {
            entries = _xxxx__xxx_xxx_x__xxxx_(brainId, true, true, true);
        }

        return entries.SingleOrDefault(entry => entry.___x__x_xxx__xx_x__xxxx_ == entryId);
    }

    public _x_x__x_xx___xxx_x___xxx __x___xxxxx_xx_x__x_x__(Guid brainId)
    {
        EnsureBrainLoaded(brainId);

        return __xxx_xxx_x__xxx_x_xx__x[brainId];
    }

    public _x_x__xx_xx_xxx_x_x_x_ _x__xx_____xx_x_xxx__x_x(Guid brainId)
    {
        EnsureBrainLoaded(brainId);

        return __x_xxxx_xxx_xx_x_x__x__[brainId];
    }

    public __x_____xxxx_xxxxxx_x___ _xx_xxxxx_xx__xx_x_xx__x(Guid brainId)
    {
        EnsureBrainLoaded(brainId);

        if (!_x__x____x_x__xx___xxx_.ContainsKey(brainId))
        {
            return null;
        }

        return _x__x____x_x__xx___xxx_[brainId];
    }

    public TBAccessorAccessMTO ___xxxx___x_____x__x_xxx(Guid firstId, Guid secondId, List<Guid> ids)
    {
        return (TBAccessorAccessMTO)_x_xxx_x_x_xxxx_xx___x__._xx__x_x_x_____x__x_____(firstId, secondId, ids);
    }

    public __x_x_____x____x_x__x_x ____x_xx_x__xx__x___x_x(Guid brainId)
    {
        var brain = _x_xx_xxxx__x_xxxx.Single(b => b.__xx_x_x___x_xx_x___xx_ == brainId);
        return ___xx_x_______xxxxxxx().Single(server => server.__x__x____x___x__xxx___x == brain._______xxx_xx_xxx__x__x_);
    }

    public bool ___x__xx__x_x_xx__x___(__x_x_____x____x_x__x_x server)
    {
        return _x_xx_xxxx__x_xxxx.Count(brain => brain._______xxx_xx_xxx__x__x_ == server.__x__x____x___x__xxx___x) > 0;
    }

    public bool _xx_x__xxx_xxx_xx_x__xxx(string text, out string firstPart, out string secondPart, out Guid id, out string thirdPart)
    {
        ________x__xxx_x____x_ connectionLogic;

        return _xx_x__xxx_xxx_xx_x__xxx(false, text, out firstPart, out secondPart, out id, out thirdPart, out connectionLogic);
    }

    public bool _xx_x__xxx_xxx_xx_x__xxx(string text, out string firstPart, out string secondPart, out Guid id, out string thirdPart, out ________x__xxx_x____x_ connectionLogic)
    {
        return _xx_x__xxx_xxx_xx_x__xxx(true, text, out firstPart, out secondPart, out id, out thirdPart, out connectionLogic);
    }
    #endregion
}
