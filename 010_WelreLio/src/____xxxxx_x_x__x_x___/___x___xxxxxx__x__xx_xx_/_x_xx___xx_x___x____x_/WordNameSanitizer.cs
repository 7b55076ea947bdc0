/*
 * Checks a word's name and label and repairs values that are blank, hold line breaks or tabs, or
 * run past 1024 characters. The single override looks at the name first: a null or whitespace name
 * gets a generated one. Otherwise the name is cleaned, and both name and label are cut to 1024
 * characters. Each kind of repair sets its own flag. If any flag is set, the word and its Id go to
 * two context members, and then one message per repair is added to a context collection. The
 * private DecodeString helper builds the log texts, the extra substring and the message keys used
 * here.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    internal sealed class WordNameSanitizer : _x__x_x___xxxxxx_xxx__<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>
    {
        /// <summary>
        /// One logger is shared by all instances and fetched once under the "WordApi" name.
        /// </summary>
        private static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.GetLogger("WordApi");

        public override void _xx_x_xxx__xxxx_xx_xx___(_xx_xx_x_xx__x_xxxx__x_ context, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ word)
        {
            // Each flag marks one kind of repair, so a word can get several messages from one
            // call, for example both a cleaning message and a name-trimming message.
            bool created = false;
            bool needsCleaningOfName = false;
            bool needsTrimmingOfName = false;
            bool needsTrimmingOfLabel = false;
            // The original name and label are kept so the trimming messages can report how many
            // characters were cut from the value as it arrived.
            string oldName = word.Name;
            string oldLabel = word.Label;

            if (string.IsNullOrWhiteSpace(word.Name))
            {
                // A null name and a whitespace name are logged differently; only the whitespace
                // case includes the current name value in the log text.
                if (word.Name == null)
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "")
                      + $"{word.Id}"
                      + DecodeString("#6SEFW\u0019}g\0\0\u0010/", "·8\u001B\u0004Üolüä\u0018")));
                }
                else
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("\u00ADigzquP\u000B", "\u008B\u001E`ï\u00A0\u0018àÃµG#\u00A0û")
                      + $"{word.Id}"
                      + DecodeString("ÎÉ¾\u0096\u0093c-);\0", "\u00ADwÓéôú")
                      + word.Name
                      + DecodeString("\u0010", "")));
                }
                // The generated name is a fixed decoded prefix plus the first five characters of
                // the Id's string form. For a Guid such as 3f2a9c1e-..., that adds "3f2a9". In
                // this branch the label is not checked or trimmed.
                word.Name = (
                    DecodeString("æÞ²¨¹¥»\u0081Ì§\u0092m|w\u007Fj\u0005", ""))
                    + word.Id.ToString().Substring(0, 5);
                created = true;
            }
            else
            {
                // The name is cleaned if it holds a newline, a tab or the decoded substring.
                if (
                    word.Name.Contains(('\n').ToString()) ||
                    word.Name.Contains(('\t').ToString()) ||
                    word.Name.Contains(DecodeString("y", "¦\u0010æÖ!`jÅ\u0094ò» "))
                    )
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("~YWJ!% {\u000C\u0008\u001D\u0012^æãýîÀÁÁÅ\u009Dª®¥µ\u0089\u0089\u008BÕ\u009Flj`xCSKGOmj\u0003=2\t\u001B\u001D\u0015å©þòéÉÅÝßá«§·¯\u0085\u0088\u0086\u009Cs{!6ILDG^(3\u00071fC", "Á,\u0086µS\u001BÊ¿_Y\u00A0")
                     + $"{word.Id}"
                     + DecodeString("Y", "InùÅdR*B?\u0011")));
                    // Every occurrence of the decoded substring is removed, and newlines and tabs
                    // become single spaces, so the name keeps its other characters.
                    word.Name = word.Name.Replace(DecodeString("\"", "´é\u0092ý]X\u000B"), "");
                    word.Name = word.Name.Replace(('\n'), (' '));
                    word.Name = word.Name.Replace(('\t'), (' '));
                    needsCleaningOfName = true;
                }
                // The length check runs after cleaning, so it sees the cleaned name.
                if (word.Name.Length > 1024)
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "ËÃÏìþ5û\u001C")
                      + $"{1024}"
                      + DecodeString("Û`bpj~EYQI1gp\u0003,\u000C\u0001\u001E\u0013ïï¡¶ÉÌÄÇÞ¨³\u0087±æÃ", "«Úñ\u0083º")
                      + $"{word.Id}"
                      + DecodeString("ä", "Ái?`Jg§")));
                    // Remove(1024) keeps the first 1024 characters. A 1500-character name keeps
                    // 1024 and drops 476.
                    word.Name = word.Name.Remove(1024);
                    needsTrimmingOfName = true;
                }
                // A null label is allowed and left as it is; only a label longer than 1024
                // characters is cut.
                if (word.Label != null && word.Label.Length > 1024)
                {
                    Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "¡¡U\\\u0094'bA¯å}")
                 + $"{1024}"
                 + DecodeString("ºÂÀÎÄÜ§¿·«\u0093ÉÎ¡\u008Emf\u007FpN@\0\u0015h+%$?7\u0012$\u0010A¢", "")
                 + $"{word.Id}"
                 + DecodeString("\u001F", "Ù\u0093]f·\u0091fKÏ·")));
                    word.Label = word.Label.Remove(1024);
                    needsTrimmingOfLabel = true;
                }
            }
            // The word and its Id are passed on only when at least one repair happened, and this
            // happens before any message is added.
            if (created || needsCleaningOfName || needsTrimmingOfName || needsTrimmingOfLabel)
            {
                context._x_x____x_xxxx____x___x_.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(
                    word,
                    true,
                    false);
                context._xxxxx_____x__x____xxx.__x_x____x_____x_xxxxx_(
                    new Guid[] { word.Id });
            }
            if (created)
            {
                context._xxx_x___xx___x_x__x__x_.Add(new __xxxx__x__x_xx_xx__x_
                {
                    _xxx_xxx_xx___xx_x__x_ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("«\u0097\u0089dE}nDO]_I=e\u00174\u0010\u0013\u0017!\u0014ìÿöðëèÌÙÞ\u0091¡¿¥ª¡\u0089\u0080\u0099p``cwJB", "Çè»\u0083!VÁ¢q¹\u001D"), new string[] { word.Name }),
                    ____xx_xxxx_xxx_xxxx___ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("KwiEb\\M% <<(\u001AD4\u0015\u000FòôÀóÍÜ×ßÊ\u008B\u00AD¾¿\u00AD\u0087\u0081\u0091¹`\u007FphHX[_R*", "5é|sÆ!I¦\u00999\u0004"), 0, false),
                    _x____x___x__xxxxxxxx__ = word

                });
            }
            if (needsCleaningOfName)
            {
                context._xxx_x___xx___x_x__x__x_.Add(new __xxxx__x__x_xx_xx__x_
                {
                    _xxx_xxx_xx___xx_x__x_ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "¬ð´Ø#\u0095i\u0013í"), new string[] { word.Name }),
                    ____xx_xxxx_xxx_xxxx___ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("7\u001BõéÆøéÁÌÀÐ´¾à\u0087¹\u0093\u008B\u0098\u008AecZ}sVMYLq' 1\u0017\r\u0007\u00173\u001BöïáóÑÜÆÙÓ", ""), 0, false),
                    _x____x___x__xxxxxxxx__ = word,
                });
            }
            if (needsTrimmingOfName)
            {
                context._xxx_x___xx___x_x__x__x_.Add(new __xxxx__x__x_xx_xx__x_
                {
                    _xxx_xxx_xx___xx_x__x_ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "¨·oï\u00ADo\u008Cêë"), 0, false),
                    ____xx_xxxx_xxx_xxxx___ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "¿ZyÈ{T"),
                        new string[] { (oldName.Length - 1024).ToString() }),
                    _x____x___x__xxxxxxxx__ = word,

                });
            }
            if (needsTrimmingOfLabel)
            {
                context._xxx_x___xx___x_x__x__x_.Add(new __xxxx__x__x_xx_xx__x_
                {
                    _xxx_xxx_xx___xx_x__x_ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0012<\u0010\n;\u0017ôâéçõ×Ó\u009FìÍ¯\u00A0¹¾\u0086½\u0098\u0098\u008Bae`WCKU[m-#!.%\r\u001C\u0015\u000FíûæðÏÉ", "2\u009EW.LÁ?\u009C\u000CÂ"), 0, false),
                    ____xx_xxxx_xxx_xxxx___ = _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "j\u0087áèmÆ"),
                        new string[] { (oldLabel.Length - 1024).ToString() }),
                    _x____x___x__xxxxxxxx__ = word,

                });
            }
        }
        /// <summary>
        /// Applies a reversible XOR mask to each character, so running the result through again
        /// with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string baseString, string key)
        {
            // Only the first four characters of the key are used; their sum is cast to char,
            // wrapping above 65535.
            char keyHashed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] baseStringAsCharacterArray = baseString.ToCharArray();
            for (int index = 0; index < baseStringAsCharacterArray.Length; index++)
            {
                // The mask grows by 7 for each position and is taken modulo 255. With keyHashed
                // 300, index 0 uses 45 and index 1 uses 52.
                baseStringAsCharacterArray[index] = (char)(baseStringAsCharacterArray[index] ^ ((keyHashed + index * 7) % 255));
            }
            return new string(baseStringAsCharacterArray);
        }
    }
}
