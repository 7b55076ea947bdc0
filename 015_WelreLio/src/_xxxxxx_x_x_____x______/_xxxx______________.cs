/*
 * Records whether the last clipboard registration was a cut or a copy, and applies that mode to
 * later clears and pastes. Both registration methods set the flag, then pass the platform only
 * entries in one of five states. The paste methods build a holder from a single entry and run it
 * through the manager. Only a cut that yields at least one attachment goes on to follow up on the
 * source entry. Before any registration _isCut is false, so clears and pastes act in copy mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.____xxxxx_x_x__x_x___;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class _xxxx______________
    {
        private bool _isCut;

        private void RegisterEntries(List<_xx_x__xxx_xx_xx_xxx__> entries)
        {
            // Keeps Originated plus the four summary and fill-in request states; an empty list, or
            // one with no matching entries, still reaches the platform as an empty list.
            ___xxxx_x_x_xx__x_____x.Platform.__xx______xx_xxx__x__xx_(entries.Where((_xx_x__xxx_xx_xx_xxx__ entry) => entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Originated || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.GptSummaryRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.GptFillinRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalFillInRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalSummaryRequested).ToList());
        }

        public void ___x_xx___x___x_x__xx___(List<_xx_x__xxx_xx_xx_xxx__> entries)
        {
            _isCut = false;
            RegisterEntries(entries);
        }

        public void _xx___x__xxxx_xxx_xxx_xx(List<_xx_x__xxx_xx_xx_xxx__> entries)
        {
            _isCut = true;
            RegisterEntries(entries);
        }

        public void __xx___xx_____xx_xx__xx()
        {
            // In copy mode the clipboard is left untouched, so the same entries can be pasted
            // again.
            if (_isCut)
            {
                Clipboard.Clear();
            }
        }

        public void _x__x____x_x__xx_x___xx_(_xx_x__xxx_xx_xx_xxx__ entry)
        {
            _x_x_x__xx_xxxx_xx__x_xx manager = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
            // The holder kind defaults to User, and the three states below switch it to
            // AttachmentHolder; GptFillinRequested and Originated keep User.
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x holderKind = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.User;
            if (entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalSummaryRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.GptSummaryRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalFillInRequested)
            {
                holderKind = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.AttachmentHolder;
            }
            // The cast throws InvalidCastException if the entry's object is of another type;
            // sameBrain is true only when its BrainId equals the current one.
            bool sameBrain = ((_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)entry._x__x_____x__x_xx_xx__).BrainId == _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._x__x_xxxxx_xx___x_x_x_;
            // The entry's id is passed twice, inside the holder and as a separate one-element
            // array, with Replace mode and false.
            _x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx result = manager._x____xxxxxx_x_x_xxxxxx(_x_x_x__xx_xxxx_xx__x_xx._x____x_xxx_x_x___xx__x(holderKind, new string[] { entry._xx__x_xx_x_____xx_x___x }), __xxx__x__xx_xxxx___xx_.Replace, false, sameBrain, new string[] { entry._xx__x_xx_x_____xx_x___x });
            // The follow-up needs a successful result, at least one attachment and cut mode; for
            // example, a copy paste that returns two attachments does nothing more.
            if (result.___xxx___xxx__xx______x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                _x__x______x_xxxx__xx_x._x___x_x_xx_____xx_x(entry._xx__x_xx_x_____xx_x___x);
                _xx__x____x____xxx__x_._x_xxxx_x_xx__x_xx_xx(entry._xx__x_xx_x_____xx_x___x);
                manager.__x___x___xx___xxx_xxxx_(entry._xxx_x_x___x_xx____x__x, true);
            }
        }

        /// <summary>
        /// Follows the same steps as the paste above, but against a caller-given source and in
        /// Default mode, and returns the result to the caller.
        /// </summary>
        public _x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx _xxx_______xx_xxxx_x__x(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.IAttachmentSource source, _xx_x__xxx_xx_xx_xxx__ entry)
        {
            _x_x_x__xx_xxxx_xx__x_xx manager = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x holderKind = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.User;
            if (entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalSummaryRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.GptSummaryRequested || entry._xxxx_x_xx_xx___x_xxx == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LocalFillInRequested)
            {
                holderKind = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.AttachmentHolder;
            }
            // Here sameBrain compares against the source's BrainId instead of the current one.
            bool sameBrain = ((_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)entry._x__x_____x__x_xx_xx__).BrainId == source.BrainId;
            _x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx result = manager._xxxxx__x_____xx___xx_xx(source, _x_x_x__xx_xxxx_xx__x_xx._x____x_xxx_x_x___xx__x(holderKind, new string[] { entry._xx__x_xx_x_____xx_x___x }), __xxx__x__xx_xxxx___xx_.Default, sameBrain, new string[] { entry._xx__x_xx_x_____xx_x___x });
            // Unlike the other paste, only the manager follow-up runs here, not the two static
            // calls on the entry id.
            if (result.___xxx___xxx__xx______x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                manager.__x___x___xx___xxx_xxxx_(entry._xxx_x_x___x_xx____x__x, true);
            }
            return result;
        }
    }
}
