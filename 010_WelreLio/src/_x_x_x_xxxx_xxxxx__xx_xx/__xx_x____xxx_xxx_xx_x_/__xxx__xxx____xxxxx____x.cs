using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Logging = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using LogText = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_;

#pragma warning disable CS0612

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_x____xxx_xxx_xx_x_
{
    public sealed class __xxx__xxx____xxxxx____x
    {
        private const int AppVersion = 41;
        private readonly WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ _applicationInfo;
        private readonly WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.____x_xx_x_x_x___x___xx _pathProvider;
        private readonly _xx___xxxx_x__xxx_xx_xx_ _folderProvider;
        private readonly WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly ___x_xx___x_x_x_x_x_xx__ _appSettings;
        private readonly WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.ICoreBlobStore _blobStore;
        private readonly WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.__xx_x___x__x__xx__x_ _brainManager;
        private readonly _x_x_xxxx_x__x__x_x_x__ _brainServices;
        private readonly WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx.IClientDataConnectionManager _clientDataConnectionManager;

        public __xxx__xxx____xxxxx____x(
            WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ applicationInfo,
            WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.____x_xx_x_x_x___x___xx pathProvider,
            _xx___xxxx_x__xxx_xx_xx_ folderProvider,
            WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory filePathResolverFactory,
            ___x_xx___x_x_x_x_x_xx__ appSettings,
            WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.IBrainDataConnectionManager brainDataConnectionManager,
            WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.ICoreBlobStore blobStore,
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.__xx_x___x__x__xx__x_ brainManager,
            _x_x_xxxx_x__x__x_x_x__ brainServices,
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx.IClientDataConnectionManager clientDataConnectionManager
            )
        {
            _applicationInfo = applicationInfo;
            _pathProvider = pathProvider;
            _folderProvider = folderProvider;
            _filePathResolverFactory = filePathResolverFactory;
            _appSettings = appSettings;
            _blobStore = blobStore;
            _brainDataConnectionManager = brainDataConnectionManager;
            _brainManager = brainManager;
            _brainServices = brainServices;
            _clientDataConnectionManager = clientDataConnectionManager;
        }

        public bool _______x_xx__x__xxx_xxxx()
        {
            return _appSettings.__xxx_xx__x_x__x_x_x__xx < AppVersion;
        }

        public void ___xxx____x__xxxx___()
        {
            if (_applicationInfo.__x_x____xx____x_____x__ != WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____xx_x_x__xxxx__x.Server)
                return;
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    db.__x_xx______x_x_xx__();
                }
            }
            catch (Exception ex)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("âÝË²¤º¼Âº\u0093\u009F\u009BklB~PZYXP\u007Flð", "iÄ\u000Eu@9Ñ") + $"{ex}", Array.Empty<object>()));
            }
        }

        public void _xxx__xxxxx____xx_x_xxx_()
        {
            if (_applicationInfo.__x_x____xx____x_____x__ != WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____xx_x_x__xxxx__x.Server)
                return;
            Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("âÝË²¤º¼Âº\u0093\u009F\u009BklB~PZYXP\u007Fl", "iÄ\u000Eu@9Ñ") + $"{_appSettings.__xxx_xx__x_x__x_x_x__xx}" + DecodeString("T¡ËúäïÁÅÆ\u0099\u0093¤¦°±\u0082¼\u0094\u008Asna{&\u0003", "") + $"{AppVersion}", Array.Empty<object>()));
            if (_appSettings.__xxx_xx__x_x__x_x_x__xx >= AppVersion) return;
            var currentVersion = _appSettings.__xxx_xx__x_x__x_x_x__xx;
            var methods = typeof(__xxx__xxx____xxxxx____x).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);
            var migrations = new Dictionary<int, MethodInfo>();
            foreach (var method in methods)
            {
                var attribute = method.GetCustomAttribute<MigrationVersionAttribute>();
                if (attribute != null)
                {
                    migrations[attribute.Version] = method;
                }
            }
            for (var i = currentVersion + 1; i <= AppVersion; i++)
            {
                if (migrations.ContainsKey(i))
                {
                    var migration = migrations[i];
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("Ëð", "ì%*\u001CfE") + $"{i}", Array.Empty<object>()));
                    migration.Invoke(this, new object[0]);
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("¸oc}hJLT\u0017S,+!;\u0015\u0001\0\u0018]âäà¹ÖÂÜÆÕ¬¤ñ", "\u0099\u0088rjÞ¸") + $"{i}", Array.Empty<object>()));
                }
            }
            _appSettings.__xxx_xx__x_x__x_x_x__xx = AppVersion;
        }

        [__xxx__xxx____xxxxx____x.MigrationVersionAttribute(6)]
        void MigrateTo6()
        {
            using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
            {

                foreach (var item in db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xx____x_xx___x__x_x>())
                {
                    db._x____x_xxx___xx_xx___x(item);
                }

                db._xxx___xxx_xx___xxx__x();
            }
        }

        [MigrationVersion(9)]
        void MigrateTo9()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("ùÂØÝ\u00A0¿\u00A0³\u008F\u008FÏ¸\u0092qi`:LAHD\\0\"=7@\u0001\u0001\u0007\\Áøðññ\u0086Ö\u0084Æîé\u0085¤»\u0097Ì\u0088Ë\u007F)8l,X\u000C\\\\a3|+t", "¦>\u0003Áp"), new object[] { brain._x__xx______x_x_xxx_x_x, brain._x_x_xxx_xxx__x_x_xxx_x, i + 1, brains.Count }));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            foreach (var sync in connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>().Where(s => s.Type == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.____xxx_xx___xx___x_).ToList())
                            {
                                _blobStore.__xx___xxx____xxxxx___x(access, sync);
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(19)]
        void MigrateTo19()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("ùÂØÝ\u00A0¿\u00A0³\u008F\u008FÏµ\u009Cii}~@Zj@X*?r\n\u0014\u0006\u001A\0\u000F£çøÿíÇÙÝÔ¬é¶¸¬Å®\u0081\u009Bkg0l.X\0\u0013o2-=v&U\u0016RQûµóµóÅ\u008AÊ\u008BÂï", "Mødþ"), new object[] { brain._x__xx______x_x_xxx_x_x, brain._x_x_xxx_xxx__x_x_xxx_x, i + 1, brains.Count }));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            connection._xx_xxx__x__x___x_x_x_xx();
                        }
                        using (var updateConnection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            foreach (var sync in updateConnection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>().Where(ss => ss.Status == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx__xxxxxxx___x__x.WaitingSub).ToList())
                            {
                                sync.Status = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx__xxxxxxx___x__x.Waiting;
                                updateConnection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(sync, false, false, false);
                            }
                            updateConnection._xx__xx_x__xxxx_x_xxx_xx();
                        }
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(20)]
        void MigrateTo20()
        {
            MigrateTo19();
        }

        [MigrationVersion(21)]
        void MigrateTo21()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u007FDR'.!*\t\t\tU2ìþôë¿âÌÀÚ\u008E¬¾°ª\u008DÌ°\u0095p{utjLC]\u001A''=v\u001F\u0016\n\u001B\u0017\u00A0", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("\u0015`\u0012=0.C", "E/ùÊ6tÙ\u0018)â\u0090") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("#\"", "\rÌµs\u001B\u000E") + $"{i + 1}" + DecodeString("e#5z", "BvÈÃyb\u0014") + $"{brains.Count}" + DecodeString("\"", "«\u008CøÙ¼[¦L\u000C¨kV¨O\u009D"), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            var attachments = connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>().Where(s => s.Type == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.____xxx_xx___xx___x_).ToList();
                            Logger._x_xx__x_x_x_xx_x_x___x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u007FDR'.!*\t\t\tU9Ò7ïß±¸²Ñ\u009BÓ$&¤¨ª\u00AE²\u009B ß'Å²¤ÁÜ½¼¸ÕÌóñäê½###\u001B<7r", "âtÅÍ\u00151bó\u000E") + $"{attachments.Count}" + DecodeString("", "ÔlvÙ\u0017") + $"{brain._xxx___x____xxxxx___xxx_}", Array.Empty<object>()));
                            foreach (var attachment in attachments)
                            {
                                var storedLength = _blobStore._xx______x__x__xxxx_xx__(access, attachment);
                                if (((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<long>>)storedLength)._x_x___xxxxx__xxxx___x__() && attachment.DataLength != storedLength.Item)
                                {
                                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("'.5<vZUYK/#3{\u000C\u0006\u0004\u0012\r¥àöôÆÜÇ\u0096Û¶¤¿ù", "|ú\u0083\u000C¢") + $"{attachment.DataLength}" + DecodeString("¢ýÿ·", "\u0010-ãa·!\u0086Ø\u00AD\u0096º4»3£") + $"{storedLength.Item}" + DecodeString("j77-F", "7<Ã\u0013}³\u000Fù") + $"{((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)attachment).Id}", Array.Empty<object>()));
                                    attachment.DataLength = storedLength.Item;
                                    connection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(attachment, false, false, false);
                                }
                            }
                            connection._xx__xx_x__xxxx_x_xxx_xx();
                            Logger._x_xx__x_x_x_xx_x_x___x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u00A0\u0084\u009A\u0092pbt|?EEQX) >0~\u000B\u0003\u0007\u001Fò¨æø½ÆÙÓÐ®ç", "\u0084)Ø`^ßH") + $"{brain._xxx___x____xxxxx___xxx_}", Array.Empty<object>()));
                        }
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("áÓÑÜ°³§º²Ã\u009D\u0099\u0091lb.`lGKEQQ!m:4\u0016\u000C\u0003W:äøòÖÄÆÈÂÕä\u00AD½«À\u0085\u009C\u0094\u0095j+", "p;¼<\u0018\u0003") + $"{brain._xxx___x____xxxxx___xxx_}" + DecodeString("ÏÜ", "s\u0013\u0015Z") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(22)]
        void MigrateTo22()
        {
        }

        void RunBrainMaintenance(bool firstOption, bool secondOption, bool thirdOption)
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u000E&3\r\u000C\u0006\u0018\u001A¤Ø÷øÒÄÆáÓ¨¯¿«ÿ\u0080\u0082\u0086ÛAxpqq\u0006V\u0004Fni\u0005$;\u0017L\u0008Kü¨§í¯Ù\u008BÝßà¼ý¨õ", ""), new object[] { brain._x__xx______x_x_xxx_x_x, brain._x_x_xxx_xxx__x_x_xxx_x, i + 1, brains.Count }));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            connection._x__xxxxxx__xx_xx_xxx__(new Action<int, int, string>((current, total, message) => { }), firstOption, secondOption, thirdOption);
                        }
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(23)]
        void MigrateTo23()
        {
            var configFolder = System.IO.Directory.GetParent(_pathProvider.__xx_xx_xx____x_xx_____(DecodeString("kzu|uWZ[[j", "0|ùD\u0006¢v")));
            if (configFolder.Exists)
            {
                var configFiles = configFolder.EnumerateFiles(DecodeString("($vvhLO\\To8!1", "Ü6½1\u00A0M\u00A0Ð'¦"));
                Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u0099Õræ¹\b6îñ¦ëàÚ\u00883\u007FUNCù¤Õëê»\u0080\\¨\u0006&{ª~õ`\u0013°OQµK\"􅯄ÿÿû\u00877ÓÇ\u0099\u0088ÞÄÙÿãç\u00866T:h¯¨)\t\u008D\u00854È¡ø\u001E*s\u007FÏã¿õÙÇ¦Ô¶r\u009f3oX¦-º Oæboæ¦é~=Y9\u009ao°ý¿Tvó®¹¹í5×Ã×Ññ·èUà§å¨ÈÂÌ¿¿Ø¼Êñå\u00AD¨Ì\u0080\u008A\u008A\u007F¬)M¶7¥¦u!Î7\0!h\u0087§ûÉöË¤ÇÅ\u0086¡Ô²F\u00846P¥ÇÄÉя\u0093鸖£¤§¤\u009Eü¨ãßýýæꪨ\u008F\u0099\u0088\u0099\u0082çó·ö²X2C*Òù4Ã÷+áÄÌ\u00A06@°ºD_£\u0087q9hàâ\u008A}ÿ\u0006ÒhÃùîò§<È±ÞÙ\u0005¦Ï¸ò¼½Ùéý¥Ì¥\u00034H¾øøçô ÃYvÓä\u0004TÿÓ÷\u0017äýÚËû\u0002ò\u0013÷Øåã>þ¿ÙõÿüçÎâñ¦\u0018Î\u000EêßÛ\rÉÀ§@m»\u0080\u00020íäúÍÂû«é.ÐÔ}nX\u0007Ö®®C\u00133ÔÔ²\u0017\btç\0zt·0`î²®\\x«¦Õ¼ÿïýÎ¥ÿ¯©ã·Ü¤µÙ\u0094îà»ß\u00A0ñõü¹ÁÐúÁ÷=»\u0018*Â;¼`ü#·7Â£Ö¿ÿÿ¼tÕ°g8û¬Ú£°Ý°pªòjÒ¹\u0081eÍ¾u©ÜÕ<ã«©¸¸qÝïý·\u000e©¤¼ÙÐm\u0000²ÔÁ¹3\u0086¿¥u'÷\u0006ÌÌ1ç2\u001AYµ}£", "Hsù\u00944Ç9Áî") + configFolder.ToString(), Array.Empty<object>()));
                foreach (var configFile in configFiles)
                {
                    configFile.Delete();
                }
            }
        }

        [MigrationVersion(24)]
        void MigrateTo24()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(folder => folder.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("äÉ\u00ADªµ¤\u00AD\u008C\u0082\u0094Úo`we\u007FQE\\Taz{vu\0\n\u0006\u0018\u00A0îàáùÄØØÌÆæ®¼¾\u0081\u0082Ù×\u0098i\u007F4YPHYY\u001E", "ÖO\\") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("ÛÞS~qi\u0002", "") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("\u009Cë", "") + $"{i + 1}" + DecodeString("z\u000E\u000EO", "g\u0093nðùlÄ´+N\u001FB²") + $"{brains.Count}" + DecodeString("ñ", "¯OB\u0097³YS"), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x files;
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            files = WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x.__x_xx_______xx_x__xx_(connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(), access.___xxx_xx__x__xx_x___x__);
                        }
                        var pathResolver = _filePathResolverFactory._x_x___xxx___x_xxxxxx_(access);
                        var dataProvider = _brainServices.__x_____x__xx__xxxx_x_x_(brain._x_x_xxx_xxx__x_x_xxx_x, brain._x__xx______x_x_xxx_x_x);
                        var brainInstance = new _x_x___xxx__xx_x_x_xx__(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx___x__x_x_xxx_xxxx___.__x__xxx__x_____x_x_xx_x(access.___xxx_xx__x__xx_x___x__, files), access.____x____xxxxx_xxxxxx_, _brainServices.__xx_x___xxx_x__xxxx_x(access.____x____xxxxx_xxxxxx_), _brainServices._x_x__xxx_xxx_xxx_xxxx_x(access.____x____xxxxx_xxxxxx_), access, pathResolver, _x_xxx________x_x____x_.___x__x__x_x____x_xx___x, true, "", dataProvider);

                        _brainManager._xxx_x_xx___x__x_x_x_(brainInstance);
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u0010$\0\u000F\u0001\u000C\u0016éã´ìÊÀÜÒ\u009Eµ¾¼¹\u0084\u009B\u009C\u009F\u0093b,~sFZNBT+%rkTGF\u0011\u001D÷ë±ññÒÈÓÉ«½©÷½\u008D\u0089\u0090\u0091+)vxl\u0005nA[(&o", "\r\u0001Uñ") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("\\Z@XV#\\.ò\u0018Z", "#N\u0005G#Ç\u009F") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("Æ$", "]vò6éÂ") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(25)]
        void MigrateTo25()
        {
            var fontFiles = System.IO.Directory.GetFiles(_folderProvider._xx_x_x_x___x___xxx_x_x(), DecodeString("Ë", "") + WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.__xxx___xx_x_xx_xx___x);
            foreach (var source in fontFiles)
            {
                var destination = source.Substring(0, source.Length - WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.__xxx___xx_x_xx_xx___x.Length) + WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_xx_x_x_xxx__xxxxx__x_;
                if (System.IO.File.Exists(destination))
                {
                    System.IO.File.Delete(source);
                }
                else
                {
                    System.IO.File.Move(source, destination);
                }
            }
        }

        [MigrationVersion(26)]
        void MigrateTo26()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString(" ÷\u0096¦¡\u00A0\u00A1ø©Ì¼¹¶³¼¹¼¼ÿÄ¤¤½\u008Aûªò×ÛÓßÜÌÉ\u00AD¦¶\u00AD°¶²\u0092µèð¯¼\rW}Rs|__Ôþ·×ãå", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("", "\u0002ß5<ÜIö`ßaøNí\u0089") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("l{", "YË\u007F§\u008C") + $"{i + 1}" + DecodeString("e#5z", "") + $"{brains.Count}" + DecodeString("¨", ""), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            foreach (var calendarEvent in connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>())
                            {
                                if (calendarEvent.Location == null)
                                {
                                    calendarEvent.Location = "";
                                    connection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(calendarEvent, false, false, false);
                                }
                            }
                            connection._xx__xx_x__xxxx_x_xxx_xx();
                        }
                    }
                    catch (Exception E)
                    {
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\040?\u0011\u001C\u0006\u0019\u0013¤üúðÌÂ\u008EÅÎ¬©´«¬\u008F\u0083\u0093Ûncvj~RD[Ub{fw8\n\u001ES\u0018óéæø½", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("LG\u001B\u0006\u0019ñª", "l\u009Bïhà~0") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("2/", "") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(27)]
        void MigrateTo27()
        {
        }

        [MigrationVersion(28)]
        void MigrateTo28()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u0080¥±\u0086\u0089\u0080\u0089kgw7sLKA[5! 8}VSR\u001Fïõ®÷îÂÃß\u0098", "faµS") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("", "") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("]¬", "4iuj£¥?W!Õã") + $"{i + 1}" + DecodeString("~\n\nS", "") + $"{brains.Count}" + DecodeString("I", "«\nÅä\u009C~ìo©¨ZÞ"), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            foreach (var calendarEvent in connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>())
                            {
                                if (calendarEvent.ExternalId == null)
                                {
                                    if (!calendarEvent.RecurringEventId.HasValue)
                                    {
                                        calendarEvent.ExternalId = ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)calendarEvent).Id.ToString().Replace(DecodeString("<", "\u0011ÊºzÀ-\u001A"), "");
                                    }
                                    else
                                    {
                                        calendarEvent.ExternalId = calendarEvent.RecurringEventId.Value.ToString().Replace(DecodeString("\u009C", "\u009F¶\u0005VØGÃ"), "") + DecodeString("Q", "") + $"{calendarEvent.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}";
                                    }
                                    connection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(calendarEvent, false, false, false);
                                }
                            }
                            connection._xx__xx_x__xxxx_x_xxx_xx();
                        }
                    }
                    catch (Exception E)
                    {
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("E\u007FmplWC^V\u001F1%=7\u0007I\0\u0005\u0011æéàéÈÆÈ\u0096Ð\u00AD¬\u00A0¸\u0094\u008E\u0081\u009BÜ632\u007FOU\u000EWN\"#?x", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("", "ÖíINè+") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("n{", "ã\u008AK\u009AX+m") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(29)]
        void MigrateTo29()
        {
            if (_appSettings.__xxx_xx__x_x__x_x_x__xx >= 26)
            {
                MigrateTo26();
            }
        }

        [MigrationVersion(30)]
        void MigrateTo30()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("öÅ¡\u00AD§àæÖæ×Çîµ\u00863/-;úîëøõÍÓÙÍ¾ß\\^êÝ×Îâ;<2*==!úÚÚ×;ËÉÙï4D$-ñýðé#\n2!8A8=süëöòüèì×Î", "¶ºj¿¾") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("[^Ðÿöè\u0081", "\u001E®GcN¬") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("?\u000E", "ý×H\u0001cêy\u0087") + $"{i + 1}" + DecodeString("{\r\u000FP", "\u009Dº\u001Då~Ö\n") + $"{brains.Count}" + DecodeString("\u0099", "òà`|nÀ"), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            var requireUpdating = new HashSet<Guid>();
                            const int maxEventCount = 99;
                            for (int j = 0; j < maxEventCount; j++)
                            {
                                var key = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x._xxx_xxxxx_xx__x_x_xx__x(brain._x__xx______x_x_xxx_x_x, (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.BrainSettingKey)j);
                                requireUpdating.Add(key);
                            }
                            var orphans = connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>().Where(o => !requireUpdating.Contains(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)o).Id));
                            var count = orphans.Count();
                            if (count > 0)
                            {
                                foreach (var orphan in orphans)
                                {
                                    connection._x_x__x_x_x___x_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(orphan);
                                }
                                Logger._x_xx__x_x_x_xx_x_x___x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("%\u001BèãåÿÅ\u0088", "û*Á\u008F\u0090&a_]á%") + $"{count}" + DecodeString("\u0019))840\n\u000EQ\u001A\rçäú»ÑÌÄÃ×««\u00A0ú\u0088\u0086Ï\u0094\u008Fde}:", "") + $"{brain._x__xx______x_x_xxx_x_x}", Array.Empty<object>()));
                            }
                            foreach (var setting in connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>())
                            {
                                ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_)setting).SyncUpdateDateTime = DateTime.UtcNow; // force so that any full state resets commence sync.
                                connection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(setting, false, false, false);
                            }
                            Logger._x_xx__x_x_x_xx_x_x___x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("ßß\u008e\u0086ûÂ\u0092§", "") + $"{brain._x__xx______x_x_xxx_x_x}", Array.Empty<object>()));
                            connection._xx__xx_x__xxxx_x_xxx_xx();
                        }
                    }
                    catch (Exception E)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("YJ", "ðÅZR#Ãs\u0012\u007F") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(31)]
        void MigrateTo31()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("\u008E\u0097\u0083\u0090\u009Fqzyyy\u0005AZ]3);?2\nKAH\u00A0ááç¼ÁØÐÑÑæ", "«7\u001Cß5C") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("", "") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("§¦", "=ª&yTH") + $"{i + 1}" + DecodeString("\u0011WYf", "ï×-<ãÞª+") + $"{brains.Count}" + DecodeString("l", ""), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                    try
                    {
                        using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                        {
                            var syncs = connection._____xxxxxx__x_xxx_x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>();
                            foreach (var eventInstance in syncs.Where(s => s.IsAllDay && s.RecurringEventId.HasValue).ToList())
                            {
                                var parentEvent = syncs.Single(s => ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)s).Id == eventInstance.RecurringEventId);
                                // check if instance id is truncated date (each day in original recurrence is an instance.
                                if (eventInstance.ExternalId == parentEvent.ExternalId + DecodeString("¡", "\u001A\u0003>£©èÄ") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}")
                                {
                                    eventInstance.ExternalId = parentEvent.ExternalId + DecodeString("µ", "?´Ê,w") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMdd}";
                                    ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_)eventInstance).SyncUpdateDateTime = DateTime.UtcNow; // force so that any full state resets commence sync.
                                    connection.___xxx_x_xx_xxxxxxxxxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(eventInstance, false, false, false);
                                }
                            }
                            connection._xx__xx_x__xxxx_x_xxx_xx();
                        }
                    }
                    catch (Exception E)
                    {
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString(".\n\u001Aå÷úüóÍ\u008AÆÐÖª¨ô«\u0090\u0086\u0093\u0092\u008Dudz|\u0002DYPL$8:5\u000FH\\G]âäà¹ÂÕÏÜÒã", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("ßÚwzue>", ")\u0001Ñ÷u±\u008C¿ðçà") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("ÏÜ", "dó¤ø½6") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(32)]
        void MigrateTo32()
        {
            RunBrainMaintenance(true, true, true);
        }

        [MigrationVersion(33)]
        void MigrateTo33()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            foreach (var legacyFolder in legacyFolders)
            {
                var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, WelreLio._x__x__xx_______xxxxx__x._x_xxx__x_x_xx___x____x._x_xx__xxx___x___xx__xx_(legacyFolder.____x_xxx_xx__xxx__xxx_), "", WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true);
                var newFolder = _filePathResolverFactory._x_x___xxx___x_xxxxxx_(access).__x_x_xx_____x_x__xx__x_(WelreLio._x__x__xx_______xxxxx__x._x_xxx__x_x_xx___x____x._xx_x_xx_xx__x_xx_xxx_xx(legacyFolder.____x_xxx_xx__xxx__xxx_));
                var legacyDataFolder = Path.Combine(Directory.GetParent(newFolder).FullName, _x__x_xxx_xx__x_x_xxx__x.____x__xxxxx_xx____xx___);
                if (Directory.Exists(legacyDataFolder))
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("ÜØâ¨ªú½ÁÜ\u007F\u0097lgp<9kåëãû³Å×Í¡¼º°¼¸\u00AD§\u00ADlj+}&5wgim@tj!\fU", "øpÃ\f\u0094\u009E") + legacyDataFolder, Array.Empty<object>()));
                    if (!Directory.Exists(newFolder))
                    {
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("hCES//o\u0014/\u0005\u0002\u001C;ïÿ®áó\u0083ÌÞÔÛ£¿ô", "å=\u0084}ò<\u0019") + newFolder, Array.Empty<object>()));
                        Directory.Move(legacyDataFolder, newFolder);
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("åÂÙË®¬¤²ºÅ\u0081\u009C\u008Cg)veqH\u000C", "ç\u0093\u0085¥¶Ö") + legacyDataFolder + DecodeString("´ïÍ\u0089", "0\u00ADèÍà\u0088lñ\u009D5Îå7Â") + newFolder, Array.Empty<object>()));
                    }
                    else
                    {
                        Logger.__x__xx__xx___xxxx_xxxx(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("ÓËß\u0092Ô¯±§»»Ã¨\u0083\u0099iiLzd\u0003^^\u0018Y)!0>\u0010I", "=fÎ+\u009CD\u001E") + newFolder + DecodeString("k0<\u0003\u0006\u001B\u0006\u0019£þùý¿ÀÂØß§»ð¶²\u0097\u0089\u0092\u009E{)uowVX@", "|\u001ClF8?"), Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(34)]
        void MigrateTo34()
        {
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    var parentlesses = LoadLegacyFolders(db);
                    foreach (var folder in parentlesses)
                    {
                        if (folder._x___x__x_x___xxxxxx__x_ == Guid.Empty)
                        {
                            folder._xxx_x_x___x_xx_x_xxxx__ = false;
                            db._____x_xxx____xx_x_x____<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>(folder);
                        }
                    }
                    db._xxx___xxx_xx___xxx__x();
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
        }

        [MigrationVersion(35)]
        void MigrateTo35()
        {
            try
            {
                string value;
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    value = db.__xx_________x__xxxx_xxx(DecodeString("", ""));
                }
                if (value == DecodeString("", "è@\u00060´Ô±Cí\u0014"))
                {
                    _appSettings.__xxx_xx_x__xxxx_x_xxx = true;
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
        }

        [MigrationVersion(36)]
        void MigrateTo36()
        {
        }

        List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> LoadLegacyFolders(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx.____x___x__x___xx_x____ clientDb)
        {
            var folders = clientDb._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            var defaultFolder = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x();
            defaultFolder.____x_xxx_xx__xxx__xxx_ = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x._x______xx_x_______xxxx;
            defaultFolder.__x_x__x_x___x____xxx___ = 0;
            folders.Add(defaultFolder);
            return folders;
        }

        void UpgradeBrainDatabases()
        {
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_> brains = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
            List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x> legacyFolders = new List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
            try
            {
                using (var db = _clientDataConnectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    brains = db._x__x_xxxxx__x____xxxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_>();
                    legacyFolders = LoadLegacyFolders(db);
                }
            }
            catch (Exception E)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(E.ToString(), Array.Empty<object>()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];
                var legacyFolder = legacyFolders.SingleOrDefault(brainSetting => brainSetting.____x_xxx_xx__xxx__xxx_ == brain._x_x_xxx_xxx__x_x_xxx_x);
                if (legacyFolder != null)
                {
                    Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("", "") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("cv(\u0017\u000E\0Y", "«\u001Bï\u0098\u0087") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("dc", "¢;\u000CZê{îè: Â") + $"{i + 1}" + DecodeString("Ð\u0098\u0098&", "å\tà!¿ÄFdI\nb¿8Å!") + $"{brains.Count}" + DecodeString("Ä", "(W¤ÉkNé¾\u0082\u00192ú"), Array.Empty<object>()));
                    var access = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(legacyFolder.____x_xxx_xx__xxx__xxx_, legacyFolder.__x_x__x______xxxx___x_, brain._x__xx______x_x_xxx_x_x, brain._x_x_x_x_x_x_x__x_______, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Readonly, true, legacyFolder.__x_xx_x__xxxxx___xxxxxx);
                    try
                    {
                        var status = _brainDataConnectionManager.__x_x_xxxxxxxxxxx__xxxxx(access);
                        if (status == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xxx__x__x__x_xx_x__x.Valid)
                        {
                            using (var connection = _brainDataConnectionManager._x__xx_xx_x_xxxx_xx___x_(access))
                            {
                                connection._x_xx___xxxxx____x___xxx();
                            }
                        }
                        else
                        {
                            Logger.__x__xx__xx___xxxx_xxxx(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("", "¥gkc¼è") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("", "") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("%2]ASOW]0/q++\u0007\u0019\u0011A¢", "À%ÊZ®äï\u007FÒÍ") + $"{status}" + DecodeString("Y", ""), Array.Empty<object>()));
                        }
                    }
                    catch (Exception E)
                    {
                        Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(DecodeString("hLX'9$>1\u000BL\u0004\u0012èäê¶íÖÄÑÜ³´§»»Ã\u008E\u0093Ømnig}WC^V\u001F \"&{\0\u001B\u0011\u001E\u0010¥", "\u0085Å.³") + $"{brain._x__xx______x_x_xxx_x_x}" + DecodeString("S¦øçþÐ\u0089", "Ñ]Ò}EÂÈÝ)ê\u000C") + $"{brain._x_x_xxx_xxx__x_x_xxx_x}" + DecodeString("B_", "xFÞÚô\u001Eú\u00ADj") + $"{E}", Array.Empty<object>()));
                    }
                }
            }
        }

        [MigrationVersion(37)]
        void MigrateTo37()
        {
        }

        [MigrationVersion(38)]
        void MigrateTo38()
        {
        }

        [MigrationVersion(39)]
        void MigrateTo39()
        {
        }

        [MigrationVersion(40)]
        void MigrateTo40()
        {
            UpgradeBrainDatabases();
        }

        [MigrationVersion(41)]
        void MigrateTo41()
        {
        }

        static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        static readonly Logging.ILogger Logger = Logging._x___xxxx_x_____xxx.GetLogger(DecodeString("\u0010#7\u001B\u0012\u0006\u0007\u001BRÀåãý±ëÄÓÉ£½¹¸°Ë¡\u009A\u009Dphdxl", "_FÝÀÌ%"));

        #region Version Checks
        class MigrationVersionAttribute : Attribute
        {
            public int Version { get; private set; }

            public MigrationVersionAttribute(int version)
            {
                Version = version;
            }
        }
        #endregion
    }
}
