/*
 * Exports brain data as one text file. The thoughts to export are the current selection, or null
 * when selectedOnly is false or nothing is selected. The data object builds an export message from
 * them. A second object is built from the data and that message, prepared, and then asked for
 * text, which is written to outputPath. Progress goes out through the shared activity object at
 * 20, 50 and 80, with a cancellation check after the 50 and 80 stages. Any exception is logged and
 * turned into a failure result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text.Json;

using Xwt;

using Ixlerio;

using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______._xx_x_xx__xx_____x_x___
{
    public class __xx____xx___x_x_xx___x : IBrainDataExporter
    {
    	/// <summary>
    	/// Created once for the type when it is first used, with its name produced by Decode.
    	/// </summary>
    	private static readonly ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Decode("", "ûçáW>3"));

        public string _x_xx_xx_xxx_xxx__x_ => Decode("ÊîíËÙÆÜ²é\u009A°¤\u0097¥\u0084\u008Cln`p", "1\u0085Á\u0017j\f©ø¯");

		/// <summary>
		/// Fixed flags: this exporter returns true and false, the folder exporter false and true,
		/// and the notes exporter false for both.
		/// </summary>
		public bool _x_x___x__xxxxxx__x__xxx => true;

		public bool _______xxx___x__x_xx_xx => false;

        public string __x_xx_xx_xxxx_x___x => Decode("îÙÜ", "F\u0092qP\u009Cð^òL!Nîw");

        public ExportResult _xxx___xx_x_xx____x_x(
            __x_xx_x______x__x_x__x_ brainData, Guid brainId, string outputPath, bool selectedOnly, CancellationToken cancellationToken,
            _x_xxxxx___xxxx_x__x_x activity)
        {
            try
            {
                List<Guid> thoughtIds;
                // The cast needs brainData to be of that runtime type; a failed cast is caught
                // below and becomes a failure result. An empty selection falls through to null,
                // just as selectedOnly false does.
                if (selectedOnly && ((_xx_x___xx_xx____xx_xxx_)brainData)._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.Count > 0)
                {
                    // The list constructor copies the selection, so later changes to it do not
                    // alter the ids passed on.
                    thoughtIds = new List<Guid>(((_xx_x___xx_xx____xx_xxx_)brainData)._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_);
                }
                else
                {
                    thoughtIds = null;
                }

                // The same activity object is filled in and handed to the reporter at each stage,
                // so each report overwrites the values of the one before.
                activity._xx__x_x__x___xxxx_x__    = ___x___xx_xx__x____xx_xx._xx_x_x_____xx_xx;
                activity.___xx_xx_x_xx_xxxx_xx_x_  = 20;
                activity._x_xx____x_xxx___x_xx_x   = ___x___xx_xx__x____xx_xx.InProgress;
                activity.___x___x_x_x_x_x____xx__  = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("fRAWM2\t=:\u000E\u0006\u0017Y.÷éãûÓÁÁÑ", "Ãþ\u0003]Ø"), 0, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x exportMessage = ((_xx_x___xx_xx____xx_xxx_)brainData)._x____xxx_xx_x_x_xxxxx_x(thoughtIds, false).Item;

                activity.___xx_xx_x_xx_xxxx_xx_x_ = 50;
                activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¸}||hUlFWQ+,|\u001A\u0001\u000B\r\0\u0010âþøöøîÄÑÉ£»³¿§", ""), 0, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

                // Cancellation is checked only between stages, not while the message is built or
                // the text is generated.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ÐäÓÅÃÌû¯¬¸´\u0085Ç³\u0096\u0090ehxwGM", "ì÷¯\u0001e\u009C"), 0, false));
                }

                WelreLio.__xxx_x__xxx_x____x_x___.__xxxx_x__x__x___xxx____ exporter = 
                    new WelreLio.__xxx_x__xxx_x____x_x___.__xxxx_x__x__x___xxx____(brainData, exportMessage);
                exporter._x__xxxxx_________xxx_x_();
                activity.___xx_xx_x_xx_xxxx_xx_x_ = 80;
                activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("aSBV23\n<=\u000F\u0005\u0016V,çûýõÅ", "\u0088ø§ú&)¨a\x7F"), 0, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode(">úùÿåêáÅÒÖ®¯á\u0095¼\u008A\u0088\u0097\u0095mmk", "\u008F£ùN\u0014\nâàWb>"), 0, false));
                }

                // The parameterless UTF8Encoding writes no byte order mark, and an existing file
                // at outputPath is overwritten.
                File.WriteAllText(outputPath, exporter._xxxx_x___xx___x______x(true), new System.Text.UTF8Encoding());

                return ExportResult.__x_xx_xx_xxx_xxxx_xxxx_(null);
            }
            catch (Exception ex)
            {
                // The log gets the full exception text with its stack trace, while the returned
                // result gets only ex.Message after the localized prefix.
                Logger.__x__xx_xx_xx__x__xxx__(
                    WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    Decode("\u0085µ¼º®Ã\u008E\u0084\u008Aiii5y[Z^JK|m", "«\u001EH®H~,\u0092") +
                    $"{ex}"), 81);
                return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "×Hr×g¹Ð,"), 0, false) +
                    Decode("Í", "") + ex.Message);
            }
        }

        /// <summary>
        /// Turns a stored literal and its key into text. The first four key characters are summed
        /// into seed, which wraps as a char, and character i is XORed with (seed + 7i) % 255. For
        /// example, a seed of 400 gives masks 145 and 152 at positions 0 and 1. The mask never
        /// exceeds 254, so only the low byte changes, and running the result through again with the
        /// same key gives back the input. The key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
