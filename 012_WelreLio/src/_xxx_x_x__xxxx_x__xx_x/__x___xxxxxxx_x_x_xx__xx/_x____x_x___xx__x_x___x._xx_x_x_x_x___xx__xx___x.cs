/*
 * Keeps a directory of date-named snapshot folders trimmed and reports on a queue of pending ids.
 * PruneSnapshots turns each subfolder's name into a date through ParseSnapshotDate. It then keeps
 * the folder under a recent, monthly or yearly quota, or deletes it. Folders whose names fail to
 * parse, or that hold the marker file, are left untouched. The ____x__xx__x_x__xxx__ map is
 * shared: LogPendingQueue reads each queued id's time from it, and _x_x_____x_x__xx_x_xxxx_ also
 * passes it to a helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx {
    public partial class _x____x_x___xx__x_x___x
    {
        /// <summary>
        /// The name must match the format exactly under the invariant culture. A mismatch is
        /// written to the console and rethrown, so the caller decides what to do with the folder.
        /// </summary>
        private DateTime ParseSnapshotDate(string folderName) 
        {
            try {
                var format = __xx_xx___x_xx_x_xxxx_x("¸±¶¯ð©¦ß\u009De%G^0IF", "");
                return DateTime.ParseExact(folderName, format, CultureInfo.InvariantCulture);
            } catch (FormatException ex) {
                Console.WriteLine(__xx_xx___x_xx_x_xxxx_x("\u009d¿¯\u0019îRå×½|$A?&5bo~pj_JS8%6z®¸ôÊÙ", "ùÈÌxG²÷ÛÎ/G^d") + folderName + __xx_xx___x_xx_x_xxxx_x("ÖÂ ", "Â¸¤Ñ\u000Ecgù") + ex.Message);
                throw;
            }
        }
        private void PruneSnapshots() 
        {
            var recentKept = 0;
            var keptMonths = new HashSet<string>();
            var keptYears = new HashSet<int>();
            // Folders are visited in descending string order of their full paths, not by parsed
            // date. The quotas therefore favour the names that sort last, which matches date order
            // only when the name format sorts lexically.
            foreach (var folder in new DirectoryInfo(___xxx_x__xx_xxxxx_____).GetDirectories().OrderByDescending(directory => directory.FullName).ToList()) {
                DateTime snapshotDate;
                try 
                {
                    snapshotDate = ParseSnapshotDate(folder.Name);

                } catch 
                {
                    // This catch takes any exception from parsing, not only FormatException. The
                    // folder is logged with code 2040, is neither kept nor deleted, and does not
                    // use up a recent slot.
                    _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("ÔÚîü:?326\u0002qk\u0087°v¸\u0085v}~¤\u009c\u008dUTS", "Ó\u008F?©ÈøÉL") + folder.FullName, Array.Empty<object>()), 2040);
                    continue;

                }
                var markerPath = Path.Combine(folder.FullName, __xx____xx_x_xxxx__xx_x);
                // The marker check comes before every quota, so a marked folder is never deleted
                // and never counts toward the seven recent slots.
                if (File.Exists(markerPath)) {
                    _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("ÜÊ\u008BÛ×£¨£¥°\u0086\u009E\u0094Øbfm~iS\nFYLf+;.\u000C\rP\u0016\n¥", "WÀS2RæÜ") + folder.FullName, Array.Empty<object>()), 2047);
                    continue;
                }
                var monthKey = $"{snapshotDate.Year}" + __xx_xx___x_xx_x_xxxx_x("C", "iÇ¾~\u0007éU Ù`À") + $"{snapshotDate.Month:D2}";
                var year = snapshotDate.Year;
                // The first seven folders that reach this point are kept whatever their dates.
                if (recentKept < 7) 
                {
                    recentKept++;
                }
                else if (keptMonths.Count < __x___xx_xxxx_xxxx_xxxxx && !keptMonths.Contains(monthKey) && snapshotDate.Day == 1 ) 
                {
                    keptMonths.Add(monthKey);
                } else if (keptYears.Count < 5 && !keptYears.Contains(year) && snapshotDate.Month == 1 && snapshotDate.Day == 1 ) {
                    keptYears.Add(year);
                }
                else 
                {
                    // Deletion is recursive. If it fails, the error is logged with code 2082 and
                    // the loop continues with the next folder.
                    try {
                        folder.Delete(true);
                        _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("oWU%3+1|\u0001\u000B\u0012\u0013\nö·´", "Ø]\u0007í\u009Ap²4") + folder.FullName, Array.Empty<object>()), 2080);
                    } catch (Exception ex) {
                        _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("", "") + folder.FullName + __xx_xx___x_xx_x_xxxx_x("\u009A\u0087", "v\u0098Î\u009FæÊÄý\u0083S") + ex.Message, Array.Empty<object>()), 2082);
                    }
                }
            }
        }
        private void LogPendingQueue() 
        {
            var count = _xxx____x____x__x__x.Count;
            if (count == 0)
            {
                // With an empty queue nothing is listed, and a message is logged only when this
                // flag is true.
                if (_x__xxxxx__x_x_x__xxxx_x._xx___x_xx_x__x_x_xx_x_x)
                {
                    _xx___xx_x_xxxxx_xx__xx._x_xxx_xx__xxx______x__(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("ßôú°öä", "/©ç\u0018èlò\u0087Ä&u(\u008EÆ"), Array.Empty<object>()), 2091);
                }
                return;
            }
            var message = new StringBuilder()
               .Append(__xx_xx___x_xx_x_xxxx_x("t\u008F¯°¹\u0082\u008B\u008C\u0095\u009EçèñúÃÄÍÖß$HgkRB@A\u001C\u0010>$;4F/\u0006\u001Aëçã·¶", "¥\u0090¶\u0091g"))
               .Append($"{count}")
               .Append(__xx_xx___x_xx_x_xxxx_x("T¾«±º\u0083\u0084\u008D\u0096\u009FàéòûüÅÎ×Ø )\u001B", "\u009D\u0009Ò\u007Fè©Ho×\u0087û¿Ö"));
            var listed = 0;
            foreach (var id in _xxx____x____x__x__x) {
                // The result of TryGetValue is ignored, so an id with no entry in the map is
                // printed with the default value of the map's value type.
                ____x__xx__x_x__xxx__.TryGetValue(id, out var queuedAt);
                message.Append(__xx_xx___x_xx_x_xxxx_x("", "E5sp,`\u0093")).Append($"{id}").Append(__xx_xx___x_xx_x_xxxx_x("ý\u0098Ë¿\u0096r|/dxGN\\M`2>1=\u0017\u000FKX", "ßM\u00AD\u0003~ÅÑÚôÒZh\u0094")).Append($"{queuedAt}").Append(__xx_xx___x_xx_x_xxxx_x("Æ", "ì¥ßZdÇ\u0019\u0096Y4"));
                listed++;
                // The listing stops after ten ids. The trailing note is added as soon as the tenth
                // is written, even when the queue holds exactly ten.
                if (listed == 10) {
                    message.Append(__xx_xx___x_xx_x_xxxx_x("ØæöÐ×ËÑ\u009C¢¬¥½\u00ADÆ\u008B\u009D\u0089p~1", "ºº­²Ò÷ö¼^")).Append($"{listed}").Append(__xx_xx___x_xx_x_xxxx_x("\u0001<", ""));
                    break;
                }
            }
            message.Append(__xx_xx___x_xx_x_xxxx_x("ôô", "Ë$l*G\u0087"));
            _xx___xx_x_xxxxx_xx__xx._x_xxx_xx__xxx______x__(_xx_xxxx__x_xxx__x______.FormatMessage(message.ToString(), Array.Empty<object>()), 2113);
        }
        /// <summary>
        /// Cancels only if the id has an entry in _xx_x_xx_xxx_x_xx___xx__, then passes that map
        /// and the id to _xx_x_xx_xx_______xxx._xxxxxxx____xxxx_xxxxx_x. The call on
        /// ___x_x___xxx__xx_xxx_x_ and the helper call on ____x__xx__x_x__xxx__ run whether or not
        /// an entry was found.
        /// </summary>
        public void _x_x_____x_x__xx_x_xxxx_(Guid __xx__x_xx_xxxxxx_x_x_) 
        {
            if (_xx_x_xx_xxx_x_xx___xx__.TryGetValue(__xx__x_xx_xxxxxx_x_x_, out var cancellation)) 
            {
                cancellation.Cancel();
                _xx_x_xx_xx_______xxx._xxxxxxx____xxxx_xxxxx_x(_xx_x_xx_xxx_x_xx___xx__, __xx__x_xx_xxxxxx_x_x_);
            }
            ___x_x___xxx__xx_xxx_x_.__x__x___x______xx___x_x(__xx__x_xx_xxxxxx_x_x_);
            _xx_x_xx_xx_______xxx._xxxxxxx____xxxx_xxxxx_x(____x__xx__x_x__xxx__, __xx__x_xx_xxxxxx_x_x_);
        }
    }
}
