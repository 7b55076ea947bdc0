/*
 * Copies a sorted list of command identifiers to the clipboard. It takes every command from a
 * shared read-only collection and keeps those whose flag property, the one this class overrides to
 * false, is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ListAllCommands")]
    public class ListAllCommandsCommand : _x__xx__x__xx_x_x____x_
    {
        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            IReadOnlyCollection<_x__xx__x__xx_x_x____x_> commands = __xxx___x_x_xxxxxxx_x_x_.______x_xxx_x_xx_xxxxxxx;

            List<_x__xx__x__xx_x_x____x_> filteredCommands = new List<_x__xx__x__xx_x_x____x_>();

            foreach (_x__xx__x__xx_x_x____x_ cmd in commands)
            {
                // Commands whose flag is true are skipped, so an empty collection, or one where
                // every flag is true, puts an empty string on the clipboard.
                if (!cmd.___x__xx_xxxx_x________x)
                {
                    filteredCommands.Add(cmd);
                }
            }

            List<string> ids = filteredCommands.Select(command => command._x___x_xx_xxxxx_x_xxx).ToList();
            // Sorting uses the default string comparer, and duplicate identifiers are kept.
            ids.Sort();

            // The separator is the single char Unscramble returns; Join places it only between
            // items, never after the last.
            Clipboard.SetText(string.Join(Unscramble("\u000F", "Á\u0013û4i¼"), ids));
        }

        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
            => false;

        public override bool ___x__xx_xxxx_x________x => false;

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
