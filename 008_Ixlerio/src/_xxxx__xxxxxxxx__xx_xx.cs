using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlerio
{
    public abstract partial class _xxxx__xxxxxxxx__xx_xx
    {
        private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger _logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger("/>\"0.:m&4$55`9# 5mq`uoP2f'F1&.*?\u00066#!=;9");
        public static List<string> ________xx_x_xx_xx__x___ = new()
        {
            WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.___xxxx_____x_x_x_x,
            DecodeString("ëû±öù", "\u0015÷»Å39Pµ"),
            DecodeString("ae?^b", "UÄ\u0090Y¡-Þ¹\"áR"),
            DecodeString("#/", ""),
            DecodeString("ÅÍ", "C\u0017ðVZþO8G\u008A@ÀAõ"),
            DecodeString("\u0099w", "EúËð1:"),
            DecodeString("ÑÌ", ""),
            DecodeString("\n\u001E", "ÊYéUÛ"),
            DecodeString("NE\u0003{s", "¼i¢W|¿r³)Õ÷]\u008A"),
            DecodeString("\u0006\u0003", "Ê=iö"),
            DecodeString("âý·ïç", "ÄüáèÀ|ÁÙöß×¸g"),
            DecodeString("¿º", "\u0094áóe"),
            DecodeString("Êµå\u008D\u0084", "\u000Fì@~Î\u009DçÐ\u000BÇ"),
            DecodeString("\u000Fò\u00A0ÄÏ", "Z\u007F¿åN"),
            DecodeString("XD", "\u009BSÓhs\u0093q")
        };
        
        public abstract void _x_xxxxx__xxx_xxxx_x_x_x(string first, string second, string third, Action<Action> dispatcher);
        public abstract void _xx__x_x_______xx_xxxx_x();
        public abstract bool _x___x_xx_xx_x___xxx__xx(string value);
        public abstract List<string> _xx_x__x_xx_xx_xxx_xx__(string value);
        public abstract void __xxx_xxxx_x______x__x(string value);
        public abstract void _x_x__xx__x_x_____x_x_xx(string value);
        
        private static List<Action> _actions = new List<Action>();

        public static void _x__xxxxxxxxx__x__x__x_(Action action)
        {
            if (action is not null)
                _actions.Add(action);
            StartLoop();
        }

        public static void _xxxxx_xx_xxxx_xxxx__x_(Action action) =>
            _actions.Remove(action);

        private static bool _isRunning = false;

        private static void StartLoop()
        {
            if (_isRunning) return;

            _isRunning = true;
            Task.Run(() =>
            {
                while (_actions.Count > 0)
                {
                    try
                    {
                        foreach (var action in _actions)
                            action();
                    }
                    catch (InvalidOperationException)
                    {
                        // Ignore InvalidOperationException due to collection being modified during enumeration
                    }
                    catch (Exception ex)
                    {
                        _logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("\u0016$4 /\u0003\u000E\0\u001Eæ©õïýÀÜÇÓ®¦ï²¨\u0096\u0082\u009C\u009E!{\u007FsqHHZ\\#,tu", "¸\u0007\u0011r") + $"{ex}", Array.Empty<object>()), 51);
                    }

                    Thread.Sleep(100);
                }

                _isRunning = false;
            });
        }

        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    public abstract partial class _xxxx__xxxxxxxx__xx_xx
    {
        protected _xxxx__xxxxxxxx__xx_xx() { }
    }
}
