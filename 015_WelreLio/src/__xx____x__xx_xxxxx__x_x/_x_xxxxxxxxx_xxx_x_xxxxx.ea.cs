/*
 * Writes the export to the chosen path. When the links setting is on, it scans every entry of
 * MainDocument with a link pattern, asks the brain for a name for each match and rebuilds the
 * entry text with the replacements. Links that cannot be resolved keep their inner link text and
 * are counted. A nonzero count is shown to the user before the target-specific method writes the
 * file.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x_xxxxxxxxx_xxx_x_xxxxx
    {
        async Task CreateAsync(object target, string path, string name)
        {
            // Counts links whose lookup failed or returned no name, summed over all entries.
            int unresolvedLinks = 0;

            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____x_____x_xx_x_xx__x)
            {
                foreach (Guid entryId in MainDocument._x____x_xx__x__xxxxx___x)
                {
                    String text = MainDocument.__x___xxxxx_xx_x__xxx (entryId);

                    MatchCollection matches = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._xxxx_xxxxxx_x_x_x_x___.Matches (text);
                    // Entries without links are left untouched.
                    if (matches.Count <= 0)
                        continue;

                    var builder = new StringBuilder();
                    int position = 0;

                    foreach (Match match in matches)
                    {
                        // Append original first
                        builder.Append(text.Substring(position, match.Index - position));
                        // Drops the first and last character of the match; a 10-character match at
                        // index 5 gives the 8 characters starting at index 6.
                        string link = text.Substring(match.Index + 1, match.Length - 2);

                        // Without an id in the link, the hosting brain is used
                        Guid thoughtId = default(Guid), brainId = default(Guid);
                        // Parses the link into thought and brain ids; any id it does not set stays
                        // Guid.Empty.
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.___xxxx_xxx___xx___xx_x (link, ref thoughtId, ref brainId);
                        if (thoughtId == default(Guid))
                            thoughtId = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_brain).__xxxxx_x___xx_x____x___;

                        string replacement = link;
                        // Asks the brain for the thought's name and passes the brain id even when
                        // it is Guid.Empty.
                        var result = await ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_brain)._x_x_xx_x_x____xx___x._x__xx_x___x___xx_x_x_xx._____xx_xx__x___x_xxxx__ (thoughtId, new Guid?(brainId), WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x_xxxxx__x_xxxxxx_.Name);

                        // Only a successful result with a non-null item replaces the link text.
                        if (((WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______xx_x___xxx__<string>>)result)._x__xxx__x__xxx___xxx__x() && result.Item != null)
                            replacement = result.Item;
                        else
                            unresolvedLinks++;

                        // Append converted link
                        builder.Append(Decode ( "ö" , "\u0012\u0097w½9" ) + replacement + Decode ( "P" , "L£\u0019pf@_\u00A0\u0016" ));
                        // Continue after
                        position = match.Index + match.Length;
                    }

                    // Append last
                    builder.Append(text.Substring(position));
                    MainDocument._xxxxx_x______x___x_xx__(entryId, builder.ToString());
                }
            }

            // The count is formatted twice with the same format string and passed as two arguments
            // to the message.
            if (unresolvedLinks > 0)
            {
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx (
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "RtEG]^n\u0004<0=\u0017\u000F5\u0017\u001CóàñõÖ\u0087öÖ×©©·\u008E\u008E¯\u008A\u0082©mcf}I\\xS_\u00119>*" , "Ç\u009C!\u0090Òv8ÆFõ[" ), 0, false),
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "" ), 1, new string[] {
                        unresolvedLinks.ToString (Decode ( "\u009Dê" , "" )),
                        unresolvedLinks.ToString (Decode ( "ü\u0089" , "" )) }));
            }

            // A target that is not the enum writes nothing.
            if (target is Ixlerio._xxx___xx__x_xx_xx_x_x_ kind)
            {
                switch (kind)
                {
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualization:
                        CreateVisualization (name, path);
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromDirectory:
                        ExportDirectory (name, path);
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromTagOrKnowledge:
                        ExportFile (name, path);
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromFile:
                        ExportText (name, path);
                        break;
                }
            }
        }
    }
}
