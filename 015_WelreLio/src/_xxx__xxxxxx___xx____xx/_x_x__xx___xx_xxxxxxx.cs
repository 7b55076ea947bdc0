/*
 * Shows a level-based list of items taken from the brain object and reacts when the user picks
 * one. The constructor starts at level 1 and calls BuildItems, which fetches the ids for the
 * current level and turns them into thought entries. It then hands the base class a header, those
 * entries, an optional extra entry and a next-level entry. The pick handler does one of three
 * things: it applies the current level's ids as true and all others as false and disposes, it
 * advances the level and rebuilds, or it passes the picked entry's Id to the brain. Text keys and
 * format arguments go through Decode before use.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio.Sys;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _x_x__xx___xx_xxxxxxx : _xxx___x_xxx_xxxx___x
    {
        /// <summary>
        /// Kept in addition to passing brain to the base constructor, because BuildItems needs the
        /// concrete type's members.
        /// </summary>
        private _x_x___xxxxx_x_x___x_xxx _brain;

        private int    _level;
        private string _nextLevelText;

        /// <summary>
        /// Ids of the current level, replaced on every BuildItems call; the pick handler splits all
        /// ids into this set and the rest.
        /// </summary>
        private HashSet<Guid> _levelIds;

        public _x_x__xx___xx_xxxxxxx(
            Widget          owner,
            Rectangle       area,
            WindowFrame     parentWindow,
            _x_x___xxxxx_x_x___x_xxx brain)
            : base(
                owner,
                area,
                parentWindow,
                brain,
                null,
                true
            )
        {
            _brain = brain;
            // Must be set before BuildItems, which asks the brain for this level's ids.
            _level = 1;
            BuildItems();
            _xx_____x____x_x_xxx__xx += (sender, e) =>
            {
                // Entries of this type are matched by their text against the two command texts;
                // any other picked entry goes to the brain by Id.
                if (e.__xxxxx_xxxx__x_xx is __xxxxx_x_x_xxxx__x__x__)
                {
                    if (e.__xxxxx_xxxx__x_xx.__x_x_x_x____x______x == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
                            .GetText(Decode("", ""), 0, false))
                    {
                        var otherIds = new HashSet<Guid>();
                        // Copies all ids and then removes the level's ids. For example, with ids
                        // {A,B,C} and level ids {A}, otherIds ends as {B,C}, so A is applied with
                        // true and B, C with false.
                        otherIds.UnionWith(brain._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__);
                        otherIds.ExceptWith(_levelIds);
                        brain._x_x__xxxx___x_____xxx_x._x__x__xxx____x_x__xx_xx(_levelIds, true);
                        brain._x_x__xxxx___x_____xxx_x._x__x__xxx____x_x__xx_xx(otherIds, false);
                        // The window is closed once the choice is applied; the return keeps the
                        // next-level check from running on a disposed object.
                        Dispose();
                        return;
                    }

                    if (e.__xxxxx_xxxx__x_xx.__x_x_x_x____x______x == _nextLevelText)
                    {
                        _level++;
                        // Rebuilding replaces _levelIds and _nextLevelText, so the next pick
                        // compares against the new level's text.
                        BuildItems();
                        return;
                    }
                }
                else
                {
                    brain._xxxx____xxxxx_xx_xxxxx(e.__xxxxx_xxxx__x_xx.___x_xxx_xx_x_xx___xxxx.Id, true,
                        (WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x)null);
                }
            };
        }

        /// <summary>
        /// Static logger shared by all instances, created from a name produced by Decode.
        /// </summary>
        protected static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger _x_x__xx___xx_xx__xxx_ = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'SxsHC]y)!#2/\u0001\u0005\"\u0016ðèøðî", "oKÒ\u000B+"));

        private void BuildItems()
        {
            _levelIds = _brain._x_____x____xxx____x(_level);
            var levelData = _brain._x_xx_x_______x___xx_x_(_levelIds,
                _brain._x__x_________xx__x_x__x);
            var thoughts = _brain.___x_x_x_x_x__x__x_x_x_(null, levelData.Thoughts);
            // The header always comes first and the next-level entry always comes last, with the
            // thought entries and the optional extra entry in between.
            List<_xxxx______x__xx___xxxxx> items = new List<_xxxx______x__xx___xxxxx>();

            var item = new _xxxx______x__xx___xxxxx(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x,
                _xxx__x__xx__x_xx_x_x_x._xx__x_____x___xxxxxxxxx, __x_xxx__xxxxx_x_x_x__x.__x___xx__x_x_xxxxxxx_xx,
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.Regular)
            {
                _x__x_x_x___x____x____x_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
                    .GetText(Decode("", ""), new[] { thoughts.Count.ToString(Decode("à\u0085", "ò\u00A0ç3¦\u0019|")) })
            };
            items.Add(item);
            
            // The extra entry is added only when the level has at least one thought.
            if (thoughts.Count > 0)
            {
                items.AddRange(____x______x_xxxx__xx__x(thoughts, _brain));

                item = new _xxxx______x__xx___xxxxx(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x,
                    _xxx__x__xx__x_xx_x_x_x._xx__x_____x___xxxxxxxxx, __x_xxx__xxxxx_x_x_x__x.__x___xx__x_x_xxxxxxx_xx,
                    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.Regular)
                {
                    _x__x_x_x___x____x____x_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
                        .GetText(Decode("", "ã%åÎ\u0080ï+"), 0, false)
                };
                items.Add(item);
            }

            item = new _xxxx______x__xx___xxxxx(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x,
                _xxx__x__xx__x_xx_x_x_x._xx__x_____x___xxxxxxxxx, __x_xxx__xxxxx_x_x_x__x.__x___xx__x_x_xxxxxxx_xx,
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.Regular);
            // Stored in a field so that the pick handler can tell the next-level entry from other
            // entries by comparing text. It is formatted with the current and the following level
            // numbers, for example 2 and 3.
            _nextLevelText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
                .GetText(Decode("", "½b.\u0082$~\u009A"), new[] { _level.ToString(Decode("Î·", ""))
                    , (_level + 1).ToString(Decode("\u0088ý", "))þum*£¼þ|<\u0090Ò"))
                });
            item._x__x_x_x___x____x____x_ = _nextLevelText;
            items.Add(item);

            __xx__x_____x__x_xxx_x(items);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
        /// characters wrapped to a char. For example, a seed of 300 gives masks 45, 52 and 59 for
        /// positions 0, 1 and 2. Applying the same key twice returns the input. The key needs at
        /// least four characters or an IndexOutOfRangeException is thrown.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] ^= (char)(((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
