using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;


namespace Ixlerio
{
    public abstract partial class ValueProvider
    {
        private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger _logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(DecodeString("\u0019<\u001A\u0006@!\u0019ûþÃýüÉÊÚÒ¸¬¢", "\u0011\u0007gÒAò-Ýì¤"));

        public enum _x__x__xx___xx__x_x_x_
        {
            _xxx____x___xxx_xx_xxxx,
            _xx_xxx_xxxx_xx_xx_xx_x,
            __xxx_xx__xx_x_xx_xxxxx_,
            ____xxxx_x____xx_x_xxxx
        }

        public abstract _x__x__xx___xx__x_x_x_ __xxx_x_xxx___xx___x___(string key, out object value, bool flag);


        private static List<Action> _actions = new List<Action>();

        public static void _x__xx_x_x___x__xxx__x(Action action)
        {
            _actions.Add(action);
            StartLoop();
        }

        public static void __x__x_xxxx____x___xx___(Action action) =>
            _actions.Remove(action);

        private static bool _isRunning = false;

        private static void StartLoop()
        {
            if (_isRunning)
                return;
            _isRunning = true;
            Task.Run(() =>
            {
                while (_actions.Count > 0)
                {
                    try
                    {
                        foreach (var action in _actions)
                            action();

                        Thread.Sleep(100);
                    }
                    catch (InvalidOperationException)
                    {
                        // Ignore InvalidOperationException due to collection being modified during enumeration
                    }
                    catch (Exception ex)
                    {
                        _logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("¼½£³·Ë¹«µ²·¿©¯®¼´±¹äÇµÌ÷×èÀï¬×ñ¿¹®é÷¡±®", "Avn&\u0089?\u001C") + $"{ex}", Array.Empty<object>()), 60);
                    }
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

    public abstract partial class ValueProvider
    {
        protected ValueProvider() { }
    }
}
