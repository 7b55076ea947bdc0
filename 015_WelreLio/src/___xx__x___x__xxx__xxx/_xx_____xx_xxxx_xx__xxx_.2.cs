/*
 * Static helpers of this partial class refresh a target directory from an archive, guarded by a
 * marker file and its timestamp, and answer message requests on the Xwt UI thread. They also run
 * the start and restart sequence of the application. Startup sets a once-only flag and can copy
 * fields of the first matching license registration into shared settings. It then ends in a common
 * step that resolves a service and records visibility. Restart asks for confirmation when a
 * condition holds, reruns startup, logs a version banner with an underline of matching length and
 * exits. License lookups share one loader that gives the license item only when its check passes,
 * and null otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class _xx_____xx_xxxx_xx__xxx_ : _x_x___xxx_xx___xxx__x_.IAllowProProvider
    {
        /// <summary>
        /// Works only when no marker exists or the archive is newer than the marker. The marker is
        /// named after the archive plus a fixed suffix. Example: marker at 10:05 and archive at
        /// 10:00 means an early return; if the archive is rewritten at 10:10, the marker is deleted
        /// and the work reruns.
        /// </summary>
        private static void __xx___x_xxx__xx____xx_x(string targetDirectory, string archivePath)
        {
            // Runs before the null check, so the directory exists even with no archive;
            // CreateDirectory does nothing if it already exists.
            Directory.CreateDirectory(targetDirectory);

            // A null archive is only logged with the target directory.
            if (archivePath == null)
            {
                _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("ÓÈÛÇß¦\u0088¤¶»\u008A\u0088¤\u009Awb1ql\u0006CAW.i68,E", "ëw¤\u0098¸Þ\u0088") + targetDirectory), 432);
                return;
            }

            string markerPath = Path.Combine(targetDirectory, Path.GetFileName(archivePath) + __xxx_xx_xxxx_xx___xx_x_);

            if (File.Exists(markerPath))
            {
                // Only a strictly newer marker returns early; equal timestamps redo the work.
                if (File.GetLastWriteTime(markerPath) > File.GetLastWriteTime(archivePath))
                {
                    return;
                }

                // Deleting the stale marker first means a failure below leaves no marker, so the
                // next call retries.
                File.Delete(markerPath);
            }

            if (File.Exists(archivePath))
            {
                try
                {
                    ___x_xx_x___xx__x__x.__xx____x__xxxx_x_x_x_._x__xxx____x__x__x__x(archivePath, targetDirectory, true);
                    // The marker is created only after the call above returns without throwing.
                    // Dispose closes the empty file's handle, so later timestamp reads and deletes
                    // are not blocked by it.
                    File.Create(markerPath).Dispose();

                    _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("ýÀß\u00A0¯¢«¹\u0093\u0081\u0098\u0082#oilmGN@^&i", "") + archivePath + _x_xxxx__x___xx_x_xx_xx("%x|:", "\u0002¾å^Z\u0081*«^") + targetDirectory), 452);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged with archive, target and message and are not rethrown.
                    _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("~(m\u0011#\u0001\u000C\0\u0003\u0017êâ³õÂËÚÄÏ¡¯ò®\u0088\u008E\u0082\u0090ÜvnamOUG[[c>9=\u007F\u001D]\t[öæ°ì¯Ø\u0096\u0093Áóµ", "R:·úÊ¡"), archivePath, targetDirectory, ex.Message), 455);
                }
            }
            else
            {
                // A missing archive file is logged and no marker is created.
                _xxx_x_x_x_x____x___xx_.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("", "³kÝ\u0096´\u00AD"), archivePath), 459);
            }
        }

        private static void _xx__xxxx_x_x_x__xxxx__(object sender, __x_xxx____x____xxxxx_x args)
        {
            // All work runs inside Application.Invoke, which queues it on the Xwt UI thread where
            // dialogs can be built.
            Application.Invoke(() =>
            {
                // A request whose title equals one localized text goes to another handler with its
                // message and false, and nothing is written back to args.
                if (args._x_x_x___xx_x___x__xxxx_ == _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("", "Ú2dë¢}Õ\u0081a\u001C\u009FÔ¾÷"), 0, false))
                {
                    _xx_xx_x__xx_x___x_x____(args._xx___x_x_x____xx_x__x__, false);
                    return;
                }

                using (_x____xx_xx_xxx__xxxx_x_ dialog = new _x____xx_xx_xxx__xxxx_x_
                {
                    Title = args._x_x_x___xx_x___x__xxxx_,
                    Content = new ___xx_____x_x_x__xx_x_(args._xx___x_x_x____xx_x__x__)
                    {
                        Margin = 10.0,
                        Wrap = WrapMode.Word,
                        WidthRequest = 500.0
                    }
                })
                {
                    // The first list entry becomes one argument and the rest an array; an empty
                    // list makes First throw.
                    string title = args._x__xxxxxx_xx___x____x_x.First();
                    dialog._x__x__x_x__xxx______x_x(title, args._x__xxxxxx_xx___x____x_x.Skip(1).ToArray());

                    // The dialog's result is written back into args, which is how this handler
                    // returns a value to whoever raised the event.
                    args.__xxx__xx_x__xxx__x_x___ = dialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
                }
            }, false);
        }

        public static void __x__x_x____xxxx_xxxxx(bool resetState, bool isVisible, bool openStart, bool loadLicense, bool allowStartup)
        {
            // When both flags hold, the license, reset and startup steps are skipped. If only the
            // first flag holds, everything runs again.
            if (_x___x____xx__xx__x__x__ && __xx_x__xxxxx_x_x__x_xx._x__xx_xx_x_x_x__x__xx_x)
            {
                ____x_xxx____xxx_x_x_x_x(isVisible, openStart);
                return;
            }

            // Set before the work below, so a call that throws part way still counts as done for
            // the next call.
            _x___x____xx__xx__x__x__ = true;

            // License data is copied only when asked for and a registration collection exists;
            // otherwise settings keep their earlier values.
            if (loadLicense && __xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_ != null)
            {
                _xxx__x_______x_x__xx_x_._xx_x_x_x___x_x___x__ = _x___xx___x_x___x___xx__;

                // FirstOrDefault gives null when no registration has the matching key and a set
                // flag, which skips the copy.
                _xx___xx_____xxxxxx_xx__ registration = __xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.FirstOrDefault(item => item._x__x____x_xxxx____xx__x == _x___xx___x_x___x___xx__ && item._xx__x__x_x_x_xxx__xx);

                if (registration != null)
                {
                    // Null when loading throws or the check fails; all six settings then stay
                    // unchanged.
                    var l = ____x_xx_xx_xxx_xx_xxx(registration);
                    if (l != null)
                    {
                        _xxx__x_______x_x__xx_x_._x_xx_xx___x__xx__x__x = l.LVer;
                        _xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx = l.LVUntil;
                        _xxx__x_______x_x__xx_x_.___xx__x_xxxx___xxxxx = l.LHCheck;
                        _xxx__x_______x_x__xx_x_.___x_xxxxx__xxxx_xxx__xx = l.ServicesExpiration;
                        _xxx__x_______x_x__xx_x_.___x_xx__xxx___x__xxx_x_ = l.AccountType;
                        _xxx__x_______x_x__xx_x_._xx__xxx__x_xxxxx___xxx = l.Message;
                    }
                }
            }

            if (resetState)
            {
                ____xx_xxxxxx_x___xx._xxxx_xx_xx____xx___xx_();
            }

            _x_xxx____x_x_x_xxxx_xxx.__xx____xx_x_____xxxxxxx(true);

            // All three conditions are needed, so a hidden start never makes this call.
            if (isVisible && allowStartup && _x_xxxx_x__xx_xx___xxxx_)
            {
                __xx_x__xxxxx_x_x__x_xx.__x___xx_x__x_x_xx_x_xxx();
            }

            ____x_xxx____xxx_x_x_x_x(isVisible, openStart);
        }

        /// <summary>
        /// Shared final step of both startup paths: resolves one service by type, clears a flag,
        /// records visibility, then optionally runs the start action.
        /// </summary>
        public static void ____x_xxx____xxx_x_x_x_x(bool isVisible, bool openStart)
        {
            __xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<_xxx_x__x__xxx_xxxxx__x>().______x__xx_x___x______();
            _xxx__x_______x_x__xx_x_.___xxx__xxxxxx__xx____x = false;
            _xxx__x_______x_x__xx_x_.__xx_x____xx_x_x__xx_xxx = isVisible;

            if (openStart)
            {
                __xx__x__x_xx_x_xx__xx__.__x_xx__x_x__x_x__x_x_x_();
            }
        }

        public static bool __x_x_x_x_x__x_xxx_xxxxx()
        {
            // Without this condition the method returns true with no prompt.
            if (_x__x___xx__________x__.__x_x_xxx_xxxxx_____x__x())
            {
                string acceptButton = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("õÒ©¦³·\u0084É¯\u0085\u008ChbqxTNA[\u0012\u0012?8,", "Bûï\u0088\u001BÑN"), 0, false);
                string currentValue = _x__x___xx__________x__.__x____xx__x__xxxx__xx_();

                string title = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("", "(Y\u0017=7r^ÊÝ\u0004#:"), 0, false);
                string message = string.Format(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("¶\u0090`d`q3tY]Z%4=\u00195\u0005\u000F\u0016\r\u001EôéºËÐÆÝÇÊ", ""), 0, false), currentValue);
                string cancelButton = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("ThP_]Wn\u0004/;?\u0006\u0006", ""), 0, false);

                // Buttons are compared by text, so any result other than the accept text returns
                // false.
                if (_xxxx_xx___x__x__x__x__.__x_xx_x___xxx_xx_xx_xxx(title, message, new string[] { acceptButton, cancelButton }) != acceptButton)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false only when confirmation is declined; then only the two optional calls have
        /// run.
        /// </summary>
        public static bool ____x_xxx_xx__xxx_x____(bool resetState, bool isVisible, bool openStart, bool loadLicense = true, bool allowStartup = false)
        {
            // Null-conditional calls skip whichever object is absent.
            ___xx__x____xx_x_xxx_x__?._x_xx__x___x_____xxx__();
            _xx__xx_______x_xxx__xxx?.____xx_______xxxxx_x___();

            if (!__x_x_x_x_x__x_xxx_xxxxx())
            {
                return false;
            }

            _xxxxxx_x__xxxx_xx___xx_.__xxxxx_x__x____xxxx_xx_();
            __x__x_x____xxxx_xxxxx(resetState, isVisible, openStart, loadLicense, allowStartup);
            // Disposed only after startup has rerun.
            _xxx___x_x__x___x__x_x_?.Dispose();

            // The extra suffix is added only for a hidden start.
            string suffix = isVisible ? "" : _x_xxxx__x___xx_x_xx_xx("t=\u0003\n\u0015\u0013^äâ³ÿÓÚÀÄ\u0091ä£³½À\u0093\u0081Õ\u009Ea+quOTKQ\u001C\"$5", "\u0016õöQx½P7E");

            // GetEntryAssembly can return null, and the ! only silences the compiler, so GetName
            // would then throw.
            string banner =
                _x_xxxx__x___xx_x_xx_xx("\u00A0\u0093fHcyvH\r\u001CM", "Áæ¥¦\u0085 ") + $"{Assembly.GetEntryAssembly()!.GetName().Version}" +
                _x_xxxx__x___xx_x_xx_xx("ü", "h¾\u0015\u0099qÃ@") + suffix +
                _x_xxxx__x___xx_x_xx_xx("q/>\u0015M\u0007\u000EáêõäíÃÙßÖ¸è¬º²\u0097\u008E\u0096×", "Ô2cæÌ7HRÞ?{\u0003");

            // Appends one piece per banner character, so the underline's size follows the banner's
            // length.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < banner.Length; i++)
            {
                sb.Append(_x_xxxx__x___xx_x_xx_xx("ç", "üÃê\u0019øC¿\u0011ºÖ«"));
            }

            _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("-", "\u0016\u0087^+Tr") + banner + _x_xxxx__x___xx_x_xx_xx("ù", "·R,½ÖáA¥}èpr") + sb.ToString() + _x_xxxx__x___xx_x_xx_xx("ofy", "")), 570);

            // Exit comes after the banner is logged; true is returned once Exit returns.
            Application.Exit();
            return true;
        }

        /// <summary>
        /// Readable everywhere, assignable only inside this class.
        /// </summary>
        public static bool _xx___x____xxxx_xx___xx_
        {
            get;
            private set;
        }

        /// <summary>
        /// Gives none both for a null registration and for a license that fails to load or check.
        /// </summary>
        public static _x_xxxxx__xx_xxxxxxx_ _xx___x___x_xxxxxx_____x(_xx___xx_____xxxxxx_xx__ registration)
        {
            if (registration != null)
            {
                var l = ____x_xx_xx_xxx_xx_xxx(registration);

                if (l != null)
                {
                    return l.AccountType;
                }
            }

            return _x_xxxxx__xx_xxxxxxx_.none;
        }

        /// <summary>
        /// Null registration, failed check and any exception all give null, so callers cannot tell
        /// these cases apart.
        /// </summary>
        private static __xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___ ____x_xx_xx_xxx_xx_xxx(_xx___xx_____xxxxxx_xx__ registration)
        {
            if (registration == null)
            {
                return null;
            }

            try
            {
                ____x_____x_x_x__xx___xx<__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___> license = __xx__x__x_xx_x_xx__xx__.__x_____xxx___xx__xx_x(registration._x__x____x_xxxx____xx__x)._x_xx__x___xx__xxxxx_x_(_xx_xxx__xxxxxxxx__xx_._x___xx_xx____xxx__x___x);

                // The check runs through an interface cast; only a passing result returns the
                // item.
                if (((__xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___>>)license)._xxx__x_xxxx__xxxxxx_xx())
                {
                    return license.Item;
                }
            }
            catch (Exception ex)
            {
                // Logs the registration key and full exception text instead of rethrowing.
                _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("Pd@OALV)#t8\u0003\u001C\u0017\u001F\n¥ûûóÍÍ\u008FÂÏ½¢¼¾À\u0093\u0081Õ\u0089tosmE\u0007OV_,??,\u007F\u000F\u0003\u0012\u0014¢ïÿå¾ÐßÖÈá\u0081\u008Bö", "{V\n9t") + $"{registration._x__x____x_xxxx____xx__x}" + _x_xxxx__x___xx_x_xx_xx("30", "\u0013=\u00871g\u0018Õcãä]ê\u00AD") + $"{ex}"), 608);
            }

            return null;
        }

        public static void _x_x_xx__x_xxx__x_xx_x(_xx___xx_____xxxxxx_xx__ registration, bool silent = false, bool apply = false)
        {
            try
            {
                // Loading happens even when apply is false, so load errors are logged either way.
                ____x_____x_x_x__xx___xx<__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___> license = __xx__x__x_xx_x_xx__xx__.__x_____xxx___xx__xx_x(registration._x__x____x_xxxx____xx__x)._x_xx__x___xx__xxxxx_x_(_xx_xxx__xxxxxxxx__xx_._x___xx_xx____xxx__x___x);

                // Only with apply set and a passing check is the item handed on with the
                // registration's other field and the silent flag.
                if (apply && ((__xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___>>)license)._xxx__x_xxxx__xxxxxx_xx())
                {
                    _x_x__x___xxx_x__xxx____._xxx___xxx___x_xx_xxxx_x(license.Item, registration._______x_xx_____x_x__x_x, silent);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here and never reach the caller.
                _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("ÀôðÿÑÜÆÙÓä¨³¬\u0087\u008F\u009AÕ\u008Blb~|\0S\\LU--q,0F\u0018\u0004\u001Fãýõ·ÿÆÏÜÏ¯¼ï¿³\u0082\u0084Ò\u009Fnz/cnAY\u0012p\u0004g", "¨Â>ÛÑ¡åÓ\u0014\rY") + $"{registration._x__x____x_xxxx____xx__x}" + _x_xxxx__x___xx_x_xx_xx("À\"", "") + $"{ex}"), 629);
            }
        }
    }
}
