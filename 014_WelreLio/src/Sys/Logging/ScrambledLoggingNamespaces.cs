// Gap: files reach the program's logger through these namespaces, whose names (and the names of its LogManager.GetLogger,
// LogMessage.Format and logging methods) callers use and no file declares; these names hand on to WelreLio.Sys.Logging.
using System;

namespace WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _____x_x___x_xxxxx_x_x_x(string message, int line = 0) => Info(message, line);
        void __x__x__xx__x_xx_x_xx_x_(string message, int line = 0) => Error(message, line);
        void __xx_xx_xx_x__xxxx__x(string message, int line = 0) => Warn(message, line);
        void _xxxxxx__xx_xxx_xxxx___x(string message, int line = 0) => Info(message, line);
    }

    public static class __x__xx_x_xxxx__x_x_x__x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class __x__x____x__x___x___x : WelreLio.Sys.Logging.LogMessage
    {
        public static string __x_xx_xx_xxx_x_xxxx_x_x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ________x_xxx___x__xxxxx(string message, int line = 0) => Error(message, line);
        void __xxx_xxx_x_xxxxx_xx__xx(string message, int line = 0) => Info(message, line);
        void __xxxx_x_xxxxxxx__x_x_x_(string message, int line = 0) => Warn(message, line);
        void _xx_x__xxxx_xx___x____xx(string message, int line = 0) => Info(message, line);
    }

    public static class _x_xxxx_xxxxxxxxx_x__x_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _____xx__x___x_x__x_x : WelreLio.Sys.Logging.LogMessage
    {
        public static string _x___xx_x_x_x_xx__xxxxxx(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _____x_x__x_x__xxx__x_xx(string message, int line = 0) => Debug(message, line);
        void _____xx___xx_x_x_xx_x_x_(string message, int line = 0) => Error(message, line);
        void __x_xx____xx__xx____x_xx(string message, int line = 0) => Warn(message, line);
        void _xxxxxxx__xxxxxxx____xx(string message, int line = 0) => Info(message, line);
    }

    public static class _xx_x_x__xxx____x_x__
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class ____x_x_xx_x_x_____x_x_x : WelreLio.Sys.Logging.LogMessage
    {
        public static string _____x__xxx_xx_xxxx_xx__(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __xxxx__x__xxxxx__xxx(string message, int line = 0) => Info(message, line);
        void __xxxx__x_x_x_xxx_x_x_x_(string message, int line = 0) => Info(message, line);
        void _x_xxx_xx__x__x____x___x(string message, int line = 0) => Error(message, line);
    }

    public static class __xxxx__xxx__xx____xxx_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class ____xx__xxx_xxxxxx_xx_xx : WelreLio.Sys.Logging.LogMessage
    {
        public static string _x__xxxxx___x_x__x_x_xx(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __xx_xx_x___xxxxxx____x(string message, int line = 0) => Info(message, line);
        void __xxx_x_xx__xxxxxx_(string message, int line = 0) => Error(message, line);
        void _x_______xx_____x___xx(string message, int line = 0) => Warn(message, line);
    }

    public static class _x__xx_xx_x_xx___x_x_x_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xxxx_____xx_xx___ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___xx_xx_xx__x_xxxxxx_x_(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ______x_x_____x____x___x(string message, int line = 0) => Info(message, line);
        void ____xx____x____xx_______(string message, int line = 0) => Error(message, line);
        void _x__x_xx_x_xxx__x_xx_xxx(string message, int line = 0) => Info(message, line);
        void _xxxx_x_x__xx_xx_x__x_(string message, int line = 0) => Warn(message, line);
    }

    public static class __x__x____x_x__x__x_xx_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xx____x____xxxx_xx____x : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___xxx___x_x__xxx____x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _xxx_xx_x_xx_xxx_xxxx_x_(string message, int line = 0) => Error(message, line);
        void __xx_xx_xxxxxx_x_____xxx(string message, int line = 0) => Error(message, line);
        void _x__xxx_xx_______x_xxxx_(string message, int line = 0) => Info(message, line);
    }

    public static class _xx_x_xxxxxxxx__x__x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xx_xxxx__x_xxx__x______ : WelreLio.Sys.Logging.LogMessage
    {
        public static string FormatMessage(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ____x____x__xx___xx_x_x_(string message, int line = 0) => Error(message, line);
        void _xx__x__x__xx_xx_xxxx_(string message, int line = 0) => Info(message, line);
        void ___xxxxx_xxxxxxxx___x_x_(string message, int line = 0) => Warn(message, line);
    }

    public static class __xx_xxxx_xxxxxx_x_x_x_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class ___xx__xx_x_x_xx__xxx_x_ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___xx_xx__xxxxx_x____x__(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ______x_x_xxxx__xxx__(string message, int line = 0) => Info(message, line);
        void __x__xx_xx_xx__x__xxx__(string message, int line = 0) => Error(message, line);
        void _x___xxx__xxxxxxx____xx_(string message, int line = 0) => Warn(message, line);
    }

    public static class _x_x_xxxx_x__xxxxx____x_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xx__xxxx_____xx___x_x_x : WelreLio.Sys.Logging.LogMessage
    {
        public static string _xxxxxxx_xxxx___x_x_x__x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ___x_____xx_x__x____xx__(string message, int line = 0) => Error(message, line);
        void _____x___x___xx_xx_xx_x_(string message, int line = 0) => Error(message, line);
        void _x__xx_x_xx__xxx_x___(string message, int line = 0) => Info(message, line);
        void _x_xxx______x_xx___x__x(string message, int line = 0) => Info(message, line);
    }

    public static class _xx___x_xx__x___x_x_x_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _x_xx_x______xxx_x___x_ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___x__x_xxxxxx__xxx_xx_x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __xxx__xx_x____xx__x_xx(string message, int line = 0) => Error(message, line);
        void _x_x__xxx_x___x_x______x(string message, int line = 0) => Warn(message, line);
        void _x_xxxx_____xx_xxxx_xx_(string message, int line = 0) => Info(message, line);
    }

    public static class ___x__xx_x_____x__x_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _x_x_x_xxx_xxx__xx__x_xx : WelreLio.Sys.Logging.LogMessage
    {
        public static string _xx_x_xx_xxxxx_xxxxx___x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __x__xx__xx___xxxx_xxxx(string message, int line = 0) => Warn(message, line);
        void __x_x_____xx_xx__x__xxx_(string message, int line = 0) => Info(message, line);
        void _xx_x___xx_xxxx_xx_x__x(string message, int line = 0) => Error(message, line);
    }

    public static class _x___xxxx_x_____xxx
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class ___x__x__xx___x_xx__xx_ : WelreLio.Sys.Logging.LogMessage
    {
        public static string __xxx__x____x_xxx_xx_x__(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __x__x__xx_xx_xx___xx__(string message, int line = 0) => Info(message, line);
        void __xx_xxx_x_xxxxx__xxxx(string message, int line = 0) => Error(message, line);
        void _xxxx_xx_x_x__x_x(string message, int line = 0) => Warn(message, line);
    }

    public static class ____x_xxx__xx_x___xxx_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }
}

namespace WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ___x__xx___xxxxxxx_x____(string message, int line = 0) => Warn(message, line);
        void _xx___x__x_x__x___x_x__(string message, int line = 0) => Error(message, line);
    }

    public static class _xxxx__x____x____xxx_x_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xx_xxxx_xxx_xx_xxxxx_xx : WelreLio.Sys.Logging.LogMessage
    {
        public static string ____x_______xx____xxxx_x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __xx_x_x_x_xx_xx____x__(string message, int line = 0) => Info(message, line);
        void __xxx___x_x_x_xxxxx__xxx(string message, int line = 0) => Info(message, line);
        void __xxx__xxxxxxx_x___x____(string message, int line = 0) => Warn(message, line);
        void _x____xxx__xx_xxxx_x(string message, int line = 0) => Error(message, line);
    }

    public static class _x___x_xx___x____x_xxx__
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class __x_xx_x_xxxxxxx_xx___ : WelreLio.Sys.Logging.LogMessage
    {
        public static string __xx______x_xxx_x_xxxxxx(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ___x_x_x___xx_x_xxx___x_(string message, int line = 0) => Info(message, line);
        void ___xx_____xx__xx_x_xx_x_(string message, int line = 0) => Error(message, line);
        void _x__xxx___xx_xxx_x__xx_x(string message, int line = 0) => Info(message, line);
        void _xx_x_xx____xxxxxx_x_xx_(string message, int line = 0) => Warn(message, line);
    }

    public static class ______xx_x__x___xxxx_xxx
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
        public static void SetLogFile(string path) => WelreLio.Sys.Logging.LogManager.SetLogFile(path);
    }

    public class _x__x_xxxx__xx_x__x_xx_ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ________x___xx_____x_x_(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _x__x_xx__x__xx_xx_xx___(string message, int line = 0) => Error(message, line);
        void __x___x_xxxxx_xxx___xx__(string message, int line = 0) => Error(message, line);
        void __x_x_x___x_x____x__x___(string message, int line = 0) => Info(message, line);
        void ___xx__xx__xx__xx_x_x___(string message, int line = 0) => Warn(message, line);
    }

    public static class ___x__xxxxxx_x_x_xx_xx
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class ____x_x__x___xx_x_____ : WelreLio.Sys.Logging.LogMessage
    {
        public static string _x_x_x_____xx_xxxx_x_xxx(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ____xxxxx___xx__xx_x__x_(string message, int line = 0) => Warn(message, line);
        void __xx__x_xxxxx_x_xxx__x_(string message, int line = 0) => Error(message, line);
        void _xxxxx_xxxx___x__xxx__(string message, int line = 0) => Info(message, line);
        void _x_x__xxxxx_xxxxxxx(string message, int line = 0) => Info(message, line);
    }

    public static class __x__x__x_xxx_xxxx_x_x__
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class __xxxxxxxx_____x_x_x__xx : WelreLio.Sys.Logging.LogMessage
    {
        public static string __xxxxxx_xx__x_xx__xxxx_(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void __x_xxx______x____xxxxx_(string message, int line = 0) => Error(message, line);
        void _x____xxx__xxxxxxxx_x(string message, int line = 0) => Info(message, line);
        void _x_x__xx___x_x___x__xx_x(string message, int line = 0) => Info(message, line);
        void _x_x__xxx_x_xxx_____xxxx(string message, int line = 0) => Warn(message, line);
    }

    public class _x_______x______xxxxx__ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___xx_xxxx_xxx_xx___x_x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _x_______x_xx__x_xxx____(string message, int line = 0) => Error(message, line);
        void _xxx__x__x____xxx__x__(string message, int line = 0) => Info(message, line);
        void __x_xxxx__xxx___x__x____(string message, int line = 0) => Warn(message, line);
    }

    public static class _xx_x_xxx_xxxx__x_xx_
    {
        public static ILogger ___xx_xx_xx_x_x_xx_xxx__(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger ___xx_xx_xx_x_x_xx_xxx__(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class __x_xxxx_xxxx_xx___xx___ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ______x__x___x_x_x_x_x(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ___xxx__xxxx__xxx____xxx(string message, int line = 0) => Error(message, line);
        void __xx_xxxxxxxx___xxxxx_xx(string message, int line = 0) => Warn(message, line);
        void _x_x__xxx_xx_xx_xx__x_x(string message, int line = 0) => Info(message, line);
        void _xxxxx_xx__x_xx_xx__xxx_(string message, int line = 0) => Error(message, line);
    }

    public static class _x____xxxx_xxxx__x___
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xxx_x_xx____x_xxx_xx___ : WelreLio.Sys.Logging.LogMessage
    {
        public static string ___xxx_x_____x____x_xxx_(string format, params object[] args) => Format(format, args);
    }
}

namespace WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void _xx_x___xx__xxx____x(string message, int line = 0) => Warn(message, line);
        void _xxxx________x_x_xxxxxx_(string message, int line = 0) => Error(message, line);
    }

    public static class _xxxxxxxxxx_xx_x___xxx_x
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }
}

namespace WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void ___xx__x__xx___x__x_x_x(string message, int line = 0) => Info(message, line);
        void _xxxxxx_xxx____________x(string message, int line = 0) => Error(message, line);
        void _x___x_x_xxx_xxx_xxx_x(string message, int line = 0) => Warn(message, line);
        void ____xx_xxxx___xxxx_xxx(string message, int line = 0) => Trace(message, line);
    }

    public static class __x_xx__x_x____x____x_x_
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class _xx_x_x___x_xxx_xx_x_ : WelreLio.Sys.Logging.LogMessage
    {
        private _xx_x_x___x_xxx_xx_x_(string text) : base(text)
        {
        }

        // EntityFrameworkLoggerProvider keeps the formatted line in a variable of this type.
        public static implicit operator _xx_x_x___x_xxx_xx_x_(string text) => new _xx_x_x___x_xxx_xx_x_(text);

        public static string _xx_x___xx_____xxxxx_(string format, params object[] args) => Format(format, args);
    }
}
