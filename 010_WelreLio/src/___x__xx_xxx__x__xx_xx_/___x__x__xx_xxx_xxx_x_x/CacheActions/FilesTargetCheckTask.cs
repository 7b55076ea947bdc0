using System;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class FilesTargetCheckTask : _x____x______x_xx_x
{
    private readonly _xx_____x_x_xxxx_x__xx__ _taskEnvironment;
    private readonly IBrainDataConnectionManager _connectionManager;

    public FilesTargetCheckTask(
        _xx_____x_x_xxxx_x__xx__ taskEnvironment, 
        IBrainDataConnectionManager connectionManager)
    {
        _taskEnvironment = taskEnvironment;
        _connectionManager = connectionManager;
    }

    public override void _x_x_x_xxxx_xxx___x___x_(_x_x____x_x____xxxx_x_xx context)
    {
        var setting = context._____xx_xxxx_xxx__xxxx__.__xx__xx__x_x_xxx___x__x;
        if (setting.__x_xx_x_xxxx_xxx_x_xxxx)
        {
            return;
        }

        var processFilesInBrain = 
            context.___x__xx_x__x_x______xx._xx_x___xx_xx__xxx_xx_x_<_x_x____xxxxxxx_x_____x>()
            .SingleOrDefault(it => it.Id == _x_x____xxxxxxx_x_____x._x_x_____xxx__xx___x(context.__xx__x___xx_x___xxxxxx_.__x_xxx__x_x_x_____x___, BrainSettingKey.ProcessFilesThought));

        if (processFilesInBrain is not null)
        {
            var brainId = Guid.Parse(processFilesInBrain.Value);
            if (context.___x__xx_x__x_x______xx.____xxx_____x__xx_x____<___xxx_x_____xxxxx_xxx_>(brainId)
                is not null)
            {
                return;
            }

            Logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("ÑöÕËÊ\u0095Ò¬¾ñ¾¶\u0088\u0089Ô\u0093lgt8KNBA\\*=p11\u0017L1\u0008àáá¶", "`P>£ù´") + context.__xx__x___xx_x___xxxxxx_.__x_xxx__x_x_x_____x___, Array.Empty<object>()), 50);
        }
        else
        {
            Logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("Åâá÷Æ\u0089ÞØÊåªº´\u0085È\u0087\u0099\u0090`,GrN]H^Id87-\u0014\u000E\0\u0012\\ååã¸ÝÔÌÝÕâ", "") + context.__xx__x___xx_x___xxxxxx_.__x_xxx__x_x_x_____x___, Array.Empty<object>()), 55);
        }

        context._xxxxxxx_xxxxx_xx_x_x___.Add(new ____x__xxx__xx_x__x_x
        {
            _xxx_xx_xxx_xxxx_x__xx_ = __xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "¯IÎý|"), 0, false),
            _____xx___xxx_xx_x__xxx_ = __xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "~gM\u0008\u009D¡"), 0, false),
            ______x__xx_x_x_xxx__x_x = new ProcessFilesTask(_taskEnvironment, _connectionManager, context.__xx__x___xx_x___xxxxxx_)
        });
    }

    private static string DecodeString(string encoded, string keySource)
    {
        char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

        char[] chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }
        return new string(chars);
    }

    private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("ÙüþàÛÑÞÐë\u008F¼¨\u0084Æ«\u0097\u0089dE}nDO]_I=e\u00068\u0013\u000C\u001D[1êùâññÁåÛÖ§\u009D¸¸«\u0082\u0084\u0087¾c}q^pQITH(<6\u0002<\u0017\0", "Íã'´V\"\u0013"));

    private sealed class ProcessFilesTask : __xxx__x__x___x___x_
    {
        private readonly _xx_____x_x_xxxx_x__xx__ _taskEnvironment;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly _xx_x__x_xxx______xxx__x _brain;

        public override string __xx_xxxx_x_xx_xx_x_xxx => __xx_xx_x_x_xx__x___xx__.GetText(DecodeString("°", "m~Y\u0016Â\u0016L"), 0, false);

        public ProcessFilesTask(_xx_____x_x_xxxx_x__xx__ taskEnvironment, IBrainDataConnectionManager connectionManager, _xx_x__x_xxx______xxx__x brain) : base(taskEnvironment)
        {
            _taskEnvironment = taskEnvironment;
            _connectionManager = connectionManager;
            _brain = brain;
        }

        private static string DecodeString(string encoded, string keySource)
        {
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            char[] chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
