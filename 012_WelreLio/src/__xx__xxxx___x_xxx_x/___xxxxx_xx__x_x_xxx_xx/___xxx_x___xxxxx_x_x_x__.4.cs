/*
 * Parses folder names as dates and prunes the dated subfolders of one root directory, keeping the
 * newest few plus some first-of-month and first-of-January folders and deleting the rest. Folders
 * holding a marker file, or whose names don't parse, are logged and left alone. A Guid-keyed
 * timestamp dictionary links the other two methods: the report reads it to show when each listed
 * id was recorded, and the cancel method passes it to a helper along with the id.
 */
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.__x__x__x__xxx_xx.____x___x_x_x_x__xxx;
using WelreLio.____x_xxx__x__x_xxx_____.__xx___x__xx_x_x__xx;
using System.Collections.Concurrent;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using Path = System.IO.Path;
using WelreLio.__xx__x______xxx_._x___x_x__xx.__xx__x__xxxxx__x_x_xx___x;
using WelreLio.__x__x__x__xxx_xx.___x__xx_x__;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;


namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx;

public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
{
    /// <summary>
    /// Uses an exact format and the invariant culture, so a name parses the same way on any machine
    /// locale. A mismatch is written to the console and rethrown to the caller.
    /// </summary>
    private DateTime __xxxxxx_x__x______xx_x(string _xx___xxx_x_xxx_xx__xx_) {
        try {
            string? format = ___xxx_x___xxx_xx_____x("mb[P\u001Dzsh(7w) B\u001B\u0010", "oì½ù»0á");
            return DateTime.ParseExact(_xx___xxx_x_xxx_xx__xx_, format, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (FormatException ex) {
            Console.WriteLine(___xxx_x___xxx_xx_____x("", "}¬RI%\u0002âr") + _xx___xxx_x_xxx_xx__xx_ + ___xxx_x___xxx_xx_____x("¿¥\u0086", "8Û\u001Ajå\u0083E\u001Båü") + ex.Message);
            throw;
        }
    }

    private void _x_x______xx___xx_x_x_xx()
    {
        int newestKept = 0;
        HashSet<string> monthsKept = new HashSet<string>();
        HashSet<int> yearsKept = new HashSet<int>();
        // The keep buckets below fill in this descending full-path order, so which folders count
        // as newest depends on the names sorting lexically by date.
        foreach (DirectoryInfo folder in new DirectoryInfo(_x_x__xx__x_xxxx_xxx__x_).GetDirectories().OrderByDescending(_xx__xxxxxx_xx_____xxxxx => _xx__xxxxxx_xx_____xxxxx.FullName).ToList()) {
            DateTime folderDate;
            try {
                folderDate = __xxxxxx_x__x______xx_x(folder.Name);
            }
            catch {
                ___x___x_xx_xxx___xx._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xxx_x___xxx_xx_____x("Äâ³ïÏÍ×ÆØ§¿·½À\u0081\u0081\u0099\u0098ay2nAT\u000ESS6$5x>\u0012M", "W\u00AD\u0015k¢(") + folder.FullName), 2014);
                continue;
            }
            // Only folders without the marker file enter the retention counts; marked folders are
            // kept and use up no slot.
            if (!File.Exists(Path.Combine(folder.FullName, _xx___xxx_xxxx_xx__xxx_))) {
                // The key is the year, a separator and the zero-padded month, so each calendar
                // month can fill at most one monthly slot.
                string monthKey = string.Concat(new string[]{$"{folderDate.Year}", ___xxx_x___xxx_xx_____x("3", "ý\u0094ä¦S\""), $"{folderDate.Month:D2}"});
                int year = folderDate.Year;
                // Buckets are tried in order: the first seven unmarked folders, whatever their
                // date, then first-of-month folders up to the field's limit, then up to five
                // January-first folders. For example, while monthly slots are free, an eighth
                // folder dated 1 January takes a monthly slot. It reaches the yearly bucket only
                // once its month is already kept or the monthly slots are full.
                if (newestKept < 7) {
                    newestKept++;
                }
                else if (monthsKept.Count < _xxxx_x_xxxxx___x_x___ && !monthsKept.Contains(monthKey) && folderDate.Day == 1) {
                    monthsKept.Add(monthKey);
                }
                else if (yearsKept.Count < 5 && !yearsKept.Contains(year) && folderDate.Month == 1 && folderDate.Day == 1) {
                    yearsKept.Add(year);
                }
                else {
                    try {
                        // If deletion fails, the error is logged and the loop moves on to the next
                        // folder.
                        folder.Delete(recursive: true);
                        ___x___x_xx_xxx___xx.______x_x_____x____x___x(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xxx_x___xxx_xx_____x("", "öº¦ü") + folder.FullName), 2054);
                    }
                    catch (Exception ex) {
                        ___x___x_xx_xxx___xx._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xxx_x___xxx_xx_____x("9ñøþê¿ÂÈØÞ¶\u00A0¾°þ\u0081\u0085\u0081\u009Fa}\u007Feg\u0005", "QhðÑ¿õ-*ÃLN\u000E²é") + folder.FullName + ___xxx_x___xxx_xx_____x("vs", "") + ex.Message), 2056);
                    }
                }
            }
            else {
                ___x___x_xx_xxx___xx._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xxx_x___xxx_xx_____x("@f/\u007FsGD_I,\":0|\u0001\u000B\u0012\u0013\nö\u00ADãúÑ\u0089ÖØË«¨ó»\u0095È", "¨·ÑÎþ") + folder.FullName), 2021);
            }
        }
    }

    private void _xxx__xx_xx_xxxx_xx___() {
        // With nothing to report, a message is logged only when the flag is set.
        if (_xx__x_xx___xx__xx_xx__.Count == 0) {
            if (___x______x___xxx_x_xx._x__x_x_x_xxx_____x) {
                ___x___x_xx_xxx___xx._x__x_xx_x_xxx__x_xx_xxx(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xxx_x___xxx_xx_____x("", "")), 2065);
            }
            return;
        }
        StringBuilder message = new StringBuilder();
        message.Append(___xxx_x___xxx_xx_____x("ô\u000C.78\u0001\n\u0013\u0014\u001DfopyBKLU^¤ÈçëÒÂÀÁ\u009C\u0090¾¤»´Æ¯\u0086\u009Ajdb87", "WËK\u0090\u009E5") + _xx__x_xx___xx__xx_xx__.Count + ___xxx_x___xxx_xx_____x("", "\u009B!uta"));
        int shown = 0;
        foreach (Guid id in (IEnumerable<Guid>)_xx__x_xx___xx__xx_xx__) {
            DateTime addedAt;
            // The TryGetValue result is ignored, so an id with no recorded time prints the default
            // DateTime.
            __x_xxx____xxxxx_xxxxxx_.TryGetValue(id, out addedAt);
            message.Append(string.Concat(new string[]{___xxx_x___xxx_xx_____x("\u0004?52\u000C \u0014M^", ""), $"{id}", ___xxx_x___xxx_xx_____x("?Z\ryT1=p%;\u0006\t\u001D\u000E¡ýÿòüÐÎ\u0088\u0099", "£]õ(Êåmùë)}QRû"), $"{addedAt}", ___xxx_x___xxx_xx_____x("/", "$\u0012Ü\u0012ÕãI¸")}));
            shown++;
            // After ten ids the listing stops and appends the count shown, which keeps the message
            // short for large collections.
            if (shown == 10) {
                message.Append(___xxx_x___xxx_xx_____x("", "") + shown + ___xxx_x___xxx_xx_____x("sn", ""));
                break;
            }
        }
        message.Append(___xxx_x___xxx_xx_____x("K@¹¶¯¤\u009D\u009A\u0093\u0088\u0081þ÷ìåâÛÐÉÆ>7,%\u0015", "\u0096|`\u0003\u0098²;õø1Âº0à"));
        ___x___x_xx_xxx___xx._x__x_xx_x_xxx__x_xx_xxx(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(message.ToString()), 2087);
    }

    public void __xx_xx___x_____x____x_x(Guid ____xxx_xx_xxxx_xx_x_x__) {
        CancellationTokenSource tokenSource;
        // Cancellation happens only when a token source is registered for the id, but the steps
        // after this block run either way.
        if (_xxx________x_xxxxxx___x.TryGetValue(____xxx_xx_xxxx_xx_x_x__, out tokenSource)) {
            tokenSource.Cancel();
            _xx_x_x__x___x_x_xxx__x_.__x_x___x_____xx___x__x_(_xxx________x_xxxxxx___x, ____xxx_xx_xxxx_xx_x_x__);
        }
        ___x_xxx_x_xxxx_xxxx_x_.___x_x_____xx__x_x_xx_xx(____xxx_xx_xxxx_xx_x_x__);
        _xx_x_x__x___x_x_xxx__x_.__x_x___x_____xx___x__x_(__x_xxx____xxxxx_xxxxxx_, ____xxx_xx_xxxx_xx_x_x__);
    }
}
