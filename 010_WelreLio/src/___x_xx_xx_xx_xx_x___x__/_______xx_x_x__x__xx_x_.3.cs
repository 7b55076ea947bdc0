using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public partial class _______xx_x_x__x__xx_x_ : IClientLogic
    {
        private List<___xx_xxxxx__x____xx_xx> BuildChannelSettings(Guid serverId, ___xxxx____x_____xx_x__ serverLogicConnector)
        {
            var result = new List<___xx_xxxxx__x____xx_xx>();

            var serverLogic = _xxx__x_xx_x_x_xx__x___(serverId);

            var channels = __x_xxx__x_x_____xx__xx_.Where(x => x.__x_x__x___x_____xxxx__x == serverId).ToArray();

            for (var index = 0; index < channels.Count(); index++)
            {
                var channel = channels[index];

                // Testing if user has read access
                using (var context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
                {
                    var access = _xx_xxxxxxx___x___xxxx__(context, channel._x__x_xxx___xxxxxx___x, null, false);
                    if (access == null || access._xxxxx_xxxxx_xx_xxxx_xx != _______xxxx___x_xxx____x.READ) { continue; }
                }
                var connectionInfo = _xxxx__xxx_xx_x_xxxxx_xx(serverId, channel._x__x_xxx___xxxxxx___x, false);
                var pathResolver = ____xxxxxx_xxx_x__xx_xx_._xx_x_x_x_xx_x___x_x_x(connectionInfo);
                var channelName = _xx_x____xx___xx______x_.__x__xx_____x_xx___xx__(channel._x__x_xxx___xxxxxx___x, false);

                _____xxx___xxx___xxx_x__ brainSettings;
                bool settingsFromServer;
                if (_x__xxx_______xx_xxxx.____xxxxxx_xx__x__xxxxxx(connectionInfo) == __xx__xx______x__xx_xx.Remote)
                {
                    var response = serverLogic.__x___x__xxxxxx_xx__x_x(channel._x__x_xxx___xxxxxx___x);

                    if (!response._xxx___x_x__x_x__x_x__x_())
                    {
                        __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("ôØ©««±ü\u0097\u0085Ñ\u009Fes.wnBC_\u0018L#9 2\u000C\u000E\u0003W\u0018êþ³ïÒÍÝ\u008C\u009D", "\u0013g\u0097\u00A0aÙdV") + serverId + __x_x_xx_xx_xx__x___xxx_("4?D_UR,sp", "MvË\u0088!ªél\u000CIu1") + channel._x__x_xxx___xxxxxx___x + __x_x_xx_xx_xx__x___xxx_(".'KgnLX\u000B\u0018", "") + response.Errors[0]));
                        continue;
                    }
                    brainSettings = _____xxx___xxx___xxx_x__._xxxxxxx_x____xxxxx____(channel._x__x_xxx___xxxxxx___x, response.BrainSettings);
                    settingsFromServer = true;
                }
                else
                {
                    brainSettings = new _____xxx___xxx___xxx_x__() { __xxxx____xx_xx_xxxxxx = channel._x__x_xxx___xxxxxx___x };
                    settingsFromServer = false;
                }

                var syncMode = channel._x___x_x___xx_x___x____ != 0 ? (_xx____xxxxx__x__xx____x)channel._x___x_x___xx_x___x____ : _xx____xxxxx__x__xx____x.Default;
                var serverSetting = ____x_xxx_____x____xx__x(serverId, brainSettings.__xxxx____xx_xx_xxxxxx);
                result.Add(new ___xx_xxxxx__x____xx_xx(brainSettings, serverId, serverLogic, serverLogicConnector, connectionInfo, pathResolver, syncMode, settingsFromServer, channelName, serverSetting, true));
            }

            return result;
        }

        public ______xxxxx_xx__xxx____ ____x_xxx_____x____xx__x(Guid serverId, Guid channelId)
        {
            var brainSettings = _xxx_x_xx___xx_x__xx___.SingleOrDefault(x => x._xx_xxxx__xxxx__x___x == serverId);

            if (brainSettings != null)
            {
                var setting = ______xxxxx_xx__xxx____._x_xxxxx__xx__xx_x_x_xxx(channelId, brainSettings._xx_xxxx__xxxx__x___x, brainSettings._____xxxx__xxxx___xx_, brainSettings.______xxxxxxx____xx_____, brainSettings.____x_x_x__xxx_x_xxxx_, brainSettings.__x__x_xx_______xx_x_x, null);

                return setting;
            }

            return null;
        }

        /// <summary>
        /// Used when the client sync serverdata. We don't care which channels, or if the server is enabled or not.
        /// </summary>
        public List<_x__x___xxx____x__x_x_> _xxxxx__xx___x_x_xxxx__()
        {
            var result = new List<_x__x___xxx____x__x_x_>();

            using (var context = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
            {
                // Get cached brain settings
                foreach (var brainSetting in context.__________xx_xx_x_xxxxxx<_x__x___xxx____x__x_x_>())
                {
                    try
                    {
                        var access = _xx_xxxxxxx___x___xxxx__(context, brainSetting._x__x_xxx___xxxxxx___x, null, false);
                        if (access == null) { continue; }

                        if (access._xxxxx_xxxxx_xx_xxxx_xx == _______xxxx___x_xxx____x.WRITE ||
                            access._xxxxx_xxxxx_xx_xxxx_xx == _______xxxx___x_xxx____x.ADMIN ||
                            access._xxxxx_xxxxx_xx_xxxx_xx == _______xxxx___x_xxx____x.OWNER)
                        {
                            if (String.IsNullOrEmpty(access.___x_xx_xxx__xxxxxx_xxxx) || access.___x_xx_xxx__xxxxxx_xxxx == brainSetting.__x_x__x___x_____xxxx__x.ToString())
                            {
                                __xx_x_x_x___x___x_x__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("‹ï£íã#&V\u0090øÊ†â ¢gWe\u0019Z+~D1'", "") + access.___xx___x_xxxx___x___xx_ + __x_x_xx_xx_xx__x___xxx_(".1msÃåã«¿M,:ïÍØð\u00ADë²", "") + access._xxxxx_xxxxx_xx_xxxx_xx + __x_x_xx_xx_xx__x___xxx_("\u0090", "ÌøG±µ)#\"õ¾à")));

                                result.Add(brainSetting);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("†¹®­­®£§¯¯ÅÓÖÎƒÖ¬Æþ¸äÌ÷Ô¬ÒÚæÁÃÅ\u009D™ž‘«·¸—°®­­\u00AD¯", "ë\rzh|æ\u000EÌµ") + ex.Message + __x_x_xx_xx_xx__x___xxx_("e", "Ádë]ª\u0092\u008B") + ex.StackTrace));
                    }
                }
            }

            return result;
        }

        public void ______xx_________x__xxxx(List<_x__x___xxx____x__x_x_> brainSettingsList, _x_xxx_x_x_xxx__x_x_xx progress)
        {
            foreach (var brainSettings in brainSettingsList)
            {
                var connectionInfo = _xxxx__xxx_xx_x_xxxxx_xx(brainSettings.__x_x__x___x_____xxxx__x, brainSettings._x__x_xxx___xxxxxx___x, false);
                _xx___xx___x_xx_xxx__xxx(connectionInfo, "", progress, false);
            }
        }

        /// <summary>
        /// Used when calling specific ServerId and Channel
        /// </summary>
        public ___xx_xxxxx__x____xx_xx __xx_xxxxx_______xxxx__(Guid channelId, Guid serverId)
        {
            var channelSettings = ______x__x__xx_xx_______(serverId, true, true, false);

            var channelSetting = channelSettings.SingleOrDefault(x => x._xxx_xx__xxxxxx_xx_xx_xx == channelId);
            if (channelSetting == null) { return ______x__x__xx_xx_______(serverId, true, true, true).SingleOrDefault(x => x._xxx_xx__xxxxxx_xx_xx_xx == channelId); }

            return channelSetting;
        }
        public _xxxxx_____x_x_x__xx__xx _xxx__x_xx_x_x_xx__x___(Guid serverId)
        {
            EnsureServerInitialized(serverId);
            return _x_x__x_xx______x_xx__x_[serverId];
        }

        public _xx_xx_xx_xxx_x___xxx__ __xx_xx__x_xx_x____x__(Guid serverId)
        {
            EnsureServerInitialized(serverId);
            return _x___x__x_xx_x__x__xxxxx[serverId];
        }

        public ___xxxx____x_____xx_x__ _xxx_xxx_x____xx_xx_xxx_(Guid serverId)
        {
            EnsureServerInitialized(serverId);
            if (!__x__x_______xxx________.ContainsKey(serverId)) { return null; }
            return __x__x_______xxx________[serverId];
        }

        private void EnsureServerInitialized(Guid serverId)
        {
            lock (_xxxx_x_x____xx__x___xxx)
            {
                if (!_x_x__x_xx______x_xx__x_.ContainsKey(serverId))
                {
                    var serverLogic = _x_xxxx_x___xxx__x__x.__x_xxx___xxxx__x__x_xx<_xxxxx_____x_x_x__xx__xx>();

                    List<Guid> channelIds = null;
                    if (serverId != ___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x)
                    {
                        var brainSetting = _xxx_x_xx___xx_x__xx___.Single(x => x._xx_xxxx__xxxx__x___x == serverId);
                        channelIds = brainSetting.__x__xxxx_xxx_x_____x;
                        var server = _xx_xxxx_x__xx____xx__xx().Single(x => x.___xx___x_xxxx___x___xx_ == brainSetting.__x_xxx_xxxx__xx____x_xx);
                        var connection = _x_xxxx_x___xxx__x__x.__x_xxx___xxxx__x__x_xx<_x___x_x_xx_x_xx__x_x___>().___xx__x__x___xxx__xxxx_(server, brainSetting);
                        var serverApi = new _xx_xx_xx_xxx_x___xxx__(connection);

                        _x___x__x_xx_x__x__xxxxx[serverId] = serverApi;
                        var connector = _x_xxxx_x___xxx__x__x.__x_xxx___xxxx__x__x_xx<IServerLogicConnectorFactory>()._xx_xx_xxx_xxxxxx__xxx_(connection, serverId);
                        __x__x_______xxx________[serverId] = connector;
                    }
                    else
                    {
                        channelIds = new List<Guid>();
                    }
                    serverLogic.___x_____x__x____xxx__x(channelIds, serverId, _xx_xx___x__xx____x____x.REMOTECONTROL, __xx_xxxxx__x_xx_x__x_x(serverId), channelId => ___xx__xxx_xx_xxx__xx(serverId, channelId), ____x_xx_xx_____x___xx__);
                    _x_x__x_xx______x_xx__x_[serverId] = serverLogic;
                }
            }
        }
        public _xxxx_x__xx__xx__x__x___ ____x_xx_xx_____x___xx__(Guid serverId, Guid channelId, List<Guid> itemIds)
        {
            return (_xxxx_x__xx__xx__x__x___)_x___xx_x_x__x_xx___xxx._xx__xxxxx_x___x__xx_x__(serverId, channelId, itemIds);
        }
        public _xxx_xx__x__xx____xx__xx _xx___x__xx___x_x__xx(Guid serverId)
        {
            var brainSetting = _xxx_x_xx___xx_x__xx___.Single(x => x._xx_xxxx__xxxx__x___x == serverId);
            return _xx_xxxx_x__xx____xx__xx().Single(x => x.___xx___x_xxxx___x___xx_ == brainSetting.__x_xxx_xxxx__xx____x_xx);
        }

        public bool _xx_x____xx_x_x__x____x_(_xxx_xx__x__xx____xx__xx server)
        {
            return _xxx_x_xx___xx_x__xx___.Count(x => x.__x_xxx_xxxx__xx____x_xx == server.___xx___x_xxxx___x___xx_) > 0;
        }

        public bool ___xxx____xxx_x_x___x___(string input, out string name, out string address, out Guid id, out string extra)
        {
            __x__x_xxxxxx_x__xx____ details;
            return ___xxx____xxx_x_x___x___(false, input, out name, out address, out id, out extra, out details);
        }

        public bool ___xxx____xxx_x_x___x___(string input, out string name, out string address, out Guid id, out string extra, out __x__x_xxxxxx_x__xx____ details)
        {
            return ___xxx____xxx_x_x___x___(true, input, out name, out address, out id, out extra, out details);
        }
    }
}
