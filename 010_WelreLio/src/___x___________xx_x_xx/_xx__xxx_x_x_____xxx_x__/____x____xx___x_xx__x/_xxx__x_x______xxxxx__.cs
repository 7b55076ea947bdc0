/*
 * Validates one thought's name and label before they are kept, repairing them in place. A blank
 * name is replaced with a generated one. A non-blank name has newlines and tabs turned into spaces
 * plus one further sequence removed. The name and the label are each cut to 1024 characters when
 * longer. Whenever any repair happens, the thought and its id are passed to the context once, and
 * one localized log entry per kind of repair is added to the context's action collection.
 */
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio.___x___________xx_x_xx.__xx__x_xxx__x____x_x_;
using WelreLioCore;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x
{
    internal sealed class _xxx__x_x______xxxxx__ : _x__x_x______xxx_x____xx<____x_xxx_x_xxxxxx_x_x_>
    {
        public override void _xxxx__xxx_x_xx__x__x__(_x_xx_x___xx_x__xx_xxx context,
            ____x_xxx_x_xxxxxx_x_x_ thought)
        {
            // Each flag drives one log entry at the end, and any of them triggers the single
            // context update.
            bool
                nameCleaned = false,
                nameUpdated = false,
                descriptionTruncated = false,
                labelTruncated = false;

            // The originals are kept so the truncation entries can report how many characters were
            // cut after the properties have been shortened.
            string originalName = thought.Name;
            string originalLabel = thought.Label;

            if (string.IsNullOrWhiteSpace(thought.Name))
            {
                // Null and whitespace-only names get different warnings, and only the whitespace
                // case includes the old value.
                if (thought.Name is null)
                    Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        DecodeString("\\gyhCCF\u0019", "óå\u008B¢\u00A0P»") + $"{thought.Id}" +
                        DecodeString("", "7¯\u0013\u0017¹ÓPol")));
                else
                    Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        DecodeString("ePP3*</B", "\n\u00A08NO\u001AfU\u0002H") + $"{thought.Id}" +
                        DecodeString("", "ฟฅໞྫբᡍ") +
                        thought.Name +
                        DecodeString("«", "")));

                // The generated name ends with the first five characters of the Id's string form,
                // which keeps it tied to that thought.
                thought.Name = DecodeString("ôÈÄÚ«»µ³þ±\u0084\u009C\u008Fead7", "\u0004x}¬¯\u009C`Ó^") +
                               thought.Id.ToString()[..5];

                nameUpdated = true;
            }
            else
            {
                // This branch is only reached for a non-blank name, so it can never also set
                // nameUpdated.
                if (thought.Name.Contains('\n') || thought.Name.Contains('\t') ||
                    thought.Name.Contains(DecodeString("\u001D", "\u0089/V\u0001ª³")))
                {
                    Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        DecodeString("§ľĻŶľľŻĔŨľľı", "ẳẨภ.ỵẼẸ") + $"{thought.Id}" +
                        DecodeString("¯", "䭋䯗䬂䵉䩄䗣䑣䎨䋫䄢䨟")));
                    // Newlines and tabs become spaces rather than being removed, so words stay
                    // separated and the length doesn't change from those two replacements.
                    thought.Name = thought.Name.Replace(DecodeString("q", "ಝಘ㆞⇟ジ㲊釅뉸薝飇ਗ਼"), "");
                    thought.Name = thought.Name.Replace('\n', ' ');
                    thought.Name = thought.Name.Replace('\t', ' ');
                    nameCleaned = true;
                }

                // The name check sets descriptionTruncated, despite that flag's name, and the
                // matching log entry reports the name's cut count.
                if (thought.Name.Length > 1024)
                {
                    Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        DecodeString("ãÖª¹´²\u0095È\u0081\u0097\u0090`,vbBMJRNd", "\u008Fq1\u0085Ò_") + $"{1024}" +
                        DecodeString("0tvD^RY5-=%sD?\0\u0010íêçûû\u008D\u008AåÐÐ³ª¼¯«\u008DÊ×", "S_\u0080ÜêÈ\u00A0") + $"{thought.Id}" +
                        DecodeString("ê", "ÑØ2ç\u0091Ô](")));
                    thought.Name = thought.Name.Remove(1024);

                    descriptionTruncated = true;
                }
                // Label may be null, so it is only measured when present.
                if (thought.Label is not null && thought.Label.Length > 1024)
                {
                    Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        DecodeString("¸\u009B\u0095wnxc>IMQ_-h*.>\u0001\u000E\u0016\n\u00A0", "\u0004\u001D¾\ro") + $"{1024}" +
                        DecodeString("¾ÆÄÒÈ\u00A0«»³¯\u0097ÅÒ\u00ADsab{tJL\u001C\u0019\u0014/! ;\u000B\u001E8\u001CE¦", "\u0017d.ô¥\u0096Ö") + $"{thought.Id}" +
                        DecodeString("\u0088", "\u0006\u008AÂSý}?aB1 ")));
                    thought.Label = thought.Label.Remove(1024);

                    labelTruncated = true;
                }
            }

            // Runs once even when several flags are set, passing the thought with true and false,
            // then an array holding only its Id.
            if (nameCleaned || nameUpdated || descriptionTruncated || labelTruncated)
            {
                context.___xxx_xxx_x__xx____xx_.__xx___x________xxx__x(thought, true,
                    false);
                context._x____xx_x_xx___xx__xxxx._xxx_xx__xxx__xxxxxx_x_(new[] { thought.Id });
            }

            if (nameUpdated)
            {
                var action = context._xxx__xxxx__x_xx_____;
                var log = new __x___xx_xxxx__x_x_xx_();
                // The message receives the newly generated name as its argument.
                log._____xx__x__xx____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("Ñý×ËøÖË£ª¦²\u0096\u0090Þ²\u0093vymOJFEPV1\u000227\u0004;\u0007\u0019\u000FðÏ÷êÃÕÇÅÈª¥¿", "퓓펐폺폎폄폘폘폕폇폓"),
                    new[] { thought.Name });
                log.__xxxxxxx_x_x_x___ =
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("±\u009Dpj[wTBIGU73\u007F\u001D2\u0016\u0019\r/êæåðöÑâÒ×¤\u0084\u00A0¸º\u00A0\u008E\u0081\u009Asa\u007FbtKE", "ìeÆÜ\u0092\u009F1(ßdq"),
                        fields: 0, transferableLog: false);
                log.__xx____xxx_xxx_xxx_xx_ = thought;

                action.Add(log);
            }

            if (nameCleaned)
            {
                var action = context._xxx__xxxx__x_xx_____;
                var log = new __x___xx_xxxx__x_x_xx_();
                log._____xx__x__xx____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("\u001E\0\u001C\u000E?\u0013ðîõëÉÓ×\u009Bî¦º°±\u00AD\u0083\u0089\u00A0\u0093l\u007FvpkhLY^\u0011!?%*!\t\0\u0019óáÿâôËÅ", ""),
                    new[] { thought.Name });
                log.__xxxxxxx_x_x_x___ =
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString(":äøòÓÏÜÊÑÏ\u00AD¿«÷²\u0082\u009E\u0094\u0095vnvMHH[RT7\u000405:*\u0002\u001A\u001CÆìãôìÌÜÇÓ®¦", ""),
                        fields: 0, transferableLog: false);
                log.__xx____xxx_xxx_xxx_xx_ = thought;

                action.Add(log);
            }

            if (descriptionTruncated)
            {
                var action = context._xxx__xxxx__x_xx_____;
                var log = new __x___xx_xxxx__x_x_xx_();
                log._____xx__x__xx____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("_C]Q~P1)4(\u0008\u001C\u0016X)öâÿôÅÃúÝÓ¶\u00AD¹¬\u0091\u0087\u0080\u0091¨kecl[C^WI+9$>1\u000B", "苸茯敘櫌優讄"),
                    fields: 0, transferableLog: false);
                // The count comes from the length captured on entry: a 1500-character original
                // name reports 1500 - 1024 = 476.
                log.__xxxxxxx_x_x_x___ =
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("ÓÿÑÍúÔµ\u00AD¨¤´\u0090\u0092Ü\u00ADsab{x@\u007FZV5 &!\u0012\u0002\u0007\u00144\u0010èêÐþÑÊÂÞÎ±¥¼´", "9~E\u009A\n©VÌ0"),
                        new[] { (originalName.Length - 1024).ToString() });
                log.__xx____xxx_xxx_xxx_xx_ =
                    thought;

                action.Add(log);
            }

            // originalLabel is non-null here, because labelTruncated is only set after the null
            // check.
            if (labelTruncated)
            {
                var action = context._xxx__xxxx__x_xx_____;
                var log = new __x___xx_xxxx__x_x_xx_();
                log._____xx__x__xx____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeString("ÃïáýêÄÅÝØ´¤\u00A0¢Ì½\u0082\u009E\u0093khpOJFEPV1\028\u0004\u0004<\u001E\u0012öÿÖüÓÄÜÜÌ·£¾¶", "䰅䬥䬤䬰䭒䯤䯜䯟䰱䰴䰰䯂𣩃𣩚"),
                    fields: 0, transferableLog: false);
                log.__xxxxxxx_x_x_x___ =
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("挻挺挘拕挮挮挅挋挺挄挦挘挎挭挭挺㭲㭞㮿㮘㮔㮣ⷔ⷗ⷴⷎⷝⷭⷍⷜⷜⶵ⶯", "k¨åðØû{"),
                        new[] { (originalLabel.Length - 1024).ToString() });
                log.__xx____xxx_xxx_xxx_xx_ =
                    thought;

                // Entries are added in a fixed order: updated name, cleaned name, cut name, cut
                // label.
                action.Add(log);
            }
        }

        /// <summary>
        /// Same scheme as the shared cache class: XOR each character with (seed + i * 7) % 255,
        /// where the seed is the sum of the key's first four characters.
        /// </summary>
        private static string DecodeString(
            string value,
            string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = value.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Created once per type when the class is first used.
        /// </summary>
        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger =
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(
                DecodeString(
                    "óÆÐþ±«¸¶ñ¥\u0082\u0086\u009E-Npl~oC@^%;9#'K8\u0012\têû¡ÓðÔßËí¨¨»²´\u0097¤\u0090\u0095eCoa}jDE]X4$ \"6\u0008\u0003\u001C", "µXÈÐÑO'¡"
                ));
    }
}
