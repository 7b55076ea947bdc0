/*
 * Opens the files or locations attached to the current thought. The availability check and Execute
 * both look up the thought's links and turn them into attachment entries. No entries does nothing
 * and one entry is opened directly. For several, a text value from another helper is checked
 * first; if it holds a marker and an item Id, only that item is opened. Otherwise a chooser window
 * is built over all entries, with the same open logic as its callback. Entries of kind Attachment
 * open by location and all others by path. Both open helpers go through RunForSource, which can
 * delay the open.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Thought.OpenItemAttachment")]
    public class _x_xxx_xx__x__xx_xx_x_x : __x_xx__xx_x_xx_x_x__xx
    {
        /// <summary>
        /// Keeps the most recently created chooser window; only Execute assigns it, and each
        /// multi-attachment run replaces it.
        /// </summary>
        public static ___xx_x_x_x____x______ ______xxx_x__x_x_x_xxxx_ { get; private set; }

        /// <summary>
        /// Passed on to the open helpers for every entry opened through this instance.
        /// </summary>
        public ___x___________xx_x_xx.______xxx_xx_x____x_._xxx____x____xx_x_xxxx__._____x_xxxxx___xx_x_xxx ___x_____xxx__x_xx__x__ { get; set; }

        public override bool __xx__xx_xxx___xxx_x => false;

        public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ modifiers)
        {
            // Enabled only when the flag is true and the link lookup returns at least one link.
            // Execute repeats the same lookup rather than reusing this result.
            return ____xxxxx__xxx_xx_xx_xx_ && ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_).___x___x__xx_x____xx(__xx___xx____xxx___xx_xx.Id, __xx___xx____xxx___xx_xx.____x______xxxxxxx_xxx_).Count > 0;
        }

        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ modifiers)
        {
            List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_> links = ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_).___x___x__xx_x____xx(__xx___xx____xxx___xx_xx.Id, __xx___xx____xxx___xx_xx.____x______xxxxxxx_xxx_);
            List<_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx> attachments = _xxx__xx____x_______x_._x______x____x__x___xx_(links);

            // No entries means nothing to open.
            if (attachments.Any() == false)
            {
                return;
            }

            if (attachments.Count == 1)
            {
                // Attachment-kind entries open by their location value; every other kind opens by
                // its path value.
                if (attachments[0].___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Attachment)
                {
                    ____xx_x_x__x_xxx_x_xx__(attachments[0].__xxx_xxxx__x____, ___x_____xxx__x_xx__x__);
                }
                else
                {
                    __x__xx__x__x___xx__x__x(attachments[0]._xxxx__x__x_x_xx_x_x____, ___x_____xxx__x_xx__x__);
                }
                return;
            }

            string cdt;

            // Only when the helper hands back a text value is the chooser skipped; this branch
            // returns even when no matching item is found.
            if (_x__x___x_______x_x_xxx.___xxx__xx_xx_x__xx_xx.___x____x_xxx___xxxxxxx(_x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____, out cdt))
            {
                // The marker is a static prefix followed by the Attachment enum name and "§". The
                // item Id is read as all text after the first occurrence of that marker.
                string welInP = ___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_ + ___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.Attachment.ToString() + "§";
                ___x___________xx_x_xx._x____x_xx_____xx_xx_x_ brain = (___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_;
                _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ att = brain._____xx_____xx_x__xx___x(brain._____x_xx_xxxxx__xx___x_.Id, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Type, false).Item.FirstOrDefault((wel) =>
                {
                    // Each candidate's Id is compared as a string with that trailing text, so the
                    // first item whose Id matches exactly is taken.
                    return wel.Id.ToString() == cdt.Substring(cdt.IndexOf(welInP) + welInP.Length);
                });
                // The lookup result is null-checked before use, since there may be no matching
                // item.
                _xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx cel = _xxx__xx____x_______x_.__x_xx___x_x__xx____xx__(att);
                if (cel != null)
                {
                    if (cel.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Attachment)
                    {
                        // Unlike the single-entry path, this branch calls the open routines
                        // directly and does not pass through RunForSource.
                        _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(cel.__xxx_xxxx__x____, true);
                    }
                    else
                    {
                        _x__x___xxxxxx__x_xxxxxx._x_x___xxxxx___xxxx_x_(cel._xxxx__x__x_x_xx_x_x____);
                    }
                }
                return;
            }

            // The chooser gets the full entry list and a callback that repeats the single-entry
            // dispatch, so picking an entry opens it the same way.
            ______xxx_x__x_x_x_xxxx_ = new ___xx_x_x_x____x______(_xxx__xx____x_______x_, __x_xx__x_x___x___x_x, new ___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__(__xx___xx____xxx___xx_xx, ___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.All), (attch) => {
                if (attch.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Attachment)
                {
                    ____xx_x_x__x_xxx_x_xx__(attch.__xxx_xxxx__x____, ___x_____xxx__x_xx__x__);
                }
                else
                {
                    __x__xx__x__x___xx__x__x(attch._xxxx__x__x_x_xx_x_x____, ___x_____xxx__x_xx__x__);
                }
            }, attachments, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_____x_x_xx_xx___x, false);

            // Positioning falls back in order: an explicit value if one is set, then a provider
            // whose item Id equals the thought's Id, then default placement. The "as" cast gives
            // null when the thought is not of that type.
            IEnumerable<___x___________xx_x_xx.______xxx_xx_x____x_._x__x_x_xx_xxx_____> providers = _xxx_____xxxx_x_xxx___xx.__x_xxxxxxx__x_xx___x_;
            ___x___________xx_x_xx.______xxx_xx_x____x_._x__x_x_xx_xxx_____ atpr = providers?.FirstOrDefault(p => p._x_xx_xx___xxx_xxx___xx.Id == (__xx___xx____xxx___xx_xx as _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx)?.Id);
            if (_xxx_____xxxx_x_xxx___xx._x__x___xxx_xxx____xxx != null)
                ______xxx_x__x_x_x_xxxx_._______xx_x_xx_x_____x_x(__x_xx__x_x___x___x_x, _xxx_____xxxx_x_xxx___xx._x__x___xxx_xxx____xxx);
            else if (null != atpr)
                ______xxx_x__x_x_x_xxxx_._xx_xx__x_xxx_x_xxx_x_x_(__x_xx__x_x___x___x_x, atpr);
            else
                ______xxx_x__x_x_x_xxxx_.___x__x___xx__xx_xxxx_();
            // The chooser is given the owner window's screen before it is shown.
            ______xxx_x__x_x_x_xxxx_.______x__xxx___xxxx_x_(((WindowFrame)__x_xx__x___________x_x).Screen);
            ((WindowFrame)______xxx_x__x_x_x_xxxx_).Show();
        }

        /// <summary>
        /// When the static object exists and the flag is set, the action is handed off: the object
        /// is told the thought Id and source, and its callback schedules the action with the value
        /// 5. The scheduled callback runs the action and returns false. Otherwise the action runs
        /// at once.
        /// </summary>
        private static void RunForSource(___x___________xx_x_xx.______xxx_xx_x____x_._xxx____x____xx_x_xxxx__._____x_xxxxx___xx_x_xxx source, Action action)
        {
            if (_xxx_____xxxx_x_xxx___xx != null && __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._x_x_x_xx_xxxxx___xx___x)
            {
                _xxx_____xxxx_x_xxx___xx.__x__xx_xx_xx__x_xxx_x__(__xx___xx____xxx___xx_xx.Id, source, () =>
                {
                    _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(5, () =>
                    {
                        action();
                        return false;
                    });
                });
                return;
            }
            action();
        }

        /// <summary>
        /// Opens a location, with the true flag, after any source step RunForSource requires.
        /// </summary>
        public static void ____xx_x_x__x_xxx_x_xx__(string location, ___x___________xx_x_xx.______xxx_xx_x____x_._xxx____x____xx_x_xxxx__._____x_xxxxx___xx_x_xxx source)
        {
            RunForSource(source, () =>
            {
                _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(location, true);
            });
        }

        /// <summary>
        /// Opens a path through the same helper used for item folders, also routed through
        /// RunForSource.
        /// </summary>
        public static void __x__xx__x__x___xx__x__x(string path, ___x___________xx_x_xx.______xxx_xx_x____x_._xxx____x____xx_x_xxxx__._____x_xxxxx___xx_x_xxx source)
        {
            RunForSource(source, () =>
            {
                _x__x___xxxxxx__x_xxxxxx._x_x___xxxxx___xxxx_x_(path);
            });
        }
    }
}
