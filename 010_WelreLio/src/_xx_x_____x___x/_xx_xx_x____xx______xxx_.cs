/*
 * Holds a large set of client options as typed properties, each tied to a static string key that
 * is passed to the base class's generic read and write methods. The keys are built by Decode in
 * static field initializers, so they exist before any instance is constructed. The initialization
 * override passes an initial value for every key, then loads the properties that keep a private
 * backing field and copies selected values into static members of __xxx_xx_x_xxx_x_x_x_xx. Several
 * setters also update those static members on each write. One flag additionally times how long it
 * stays true and writes the elapsed whole seconds to a separate counter that has no public setter.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x.__xxxx___x_xx___x_xx_xx_;
using WelreLio._xx_x_____x___x.__xx__x___x__x__x_x____x;
using WelreLio._xx_x_____x___x._s;
using Ixlerio;
using Ixlerio._x_xxx_x___x_x_xxxxx_xxx;
using Ixlerio._xx_xx_x_x_xx_xx_xx_x_xx;
using Ixlerio.__xx_x_xx_x_x_x;
using Ixlerio.__xx___xx__xxx_x_xxxxxx;
using Ixlerio.__xxx_xx_x_xxx_x_x_x_xx;
using WelreLio;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xx_xxx___x__x__x_x;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xx___x_xx___x_xx;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__x_x___x__xx___x_;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xx__xx_x__x__x_;
using WelreLio._x_x_x_x_xxxxxx_xxxx.____x____x_xxxx__;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xxxxxx_x_x___xx;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xxxxx_x_x__x_xx;
using WelreLio._x_x_x_x_xxxxxx_xxxx.__xxxxxxx__xx_xxx;

namespace WelreLio._xx_x_____x___x
{
    public class _xx_xx_x____xx______xxx_ : __xx_____x_x_x________xx
    {
        /// <summary>
        /// Setting true stamps activeSince with the current UTC time; setting true again restarts
        /// the stamp. Setting false after a stamp writes the truncated elapsed seconds to the
        /// counter key read by _xx__xx_x___xxxx_x and clears the stamp, so set true at 10:00:00.0
        /// and false at 10:01:30.7 gives 90. Setting false with no stamp writes 0. The flag itself
        /// is written last, after the counter. The initialization override passes false for this
        /// key.
        /// </summary>
        public bool _xxxx__xxxxxx_x_xx_x__xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x____x_xxxxxxxx_); set { if (value) activeSince = DateTime.UtcNow; else if (activeSince.HasValue) { var z = (int)(DateTime.UtcNow - activeSince.Value).TotalSeconds; ___xxxxx_x_x_xxx_____x_x(__x__xxxxx__x_x_x_x__xxx, z); activeSince = null; } else ___xxxxx_x_x_xxx_____x_x(__x__xxxxx__x_x_x_x__xxx, 0); ___xxxxx_x_x_xxx_____x_x(_x____x_xxxxxxxx_, value); } }
        /// <summary>
        /// Kept only in memory and never loaded from the stored flag, so after construction the
        /// first write of false records 0 even if the stored flag was already true.
        /// </summary>
        DateTime? activeSince;
        /// <summary>
        /// Plain keyed flag; the initialization override passes true for its key.
        /// </summary>
        public bool _x__x__xxx___x_xx__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x__x_x_x___x_x____xx_); set => ___xxxxx_x_x_xxx_____x_x(__x__x_x_x___x_x____xx_, value); }
        /// <summary>
        /// Backing field for _xx__xx___x_xxxxxx_xxxx, filled from the stored value at the end of
        /// the initialization override; until then it holds false.
        /// </summary>
        bool _x_xx_____x___xx_x_x_xx;

        /// <summary>
        /// Each output character is the input character XORed with (seed + i*7) % 255, where seed
        /// is the sum of the key's first four characters truncated to a char. With a sum of 300,
        /// position 0 uses mask 45 and position 1 uses mask 52. Only the low 8 bits change, and
        /// applying Decode twice with the same key returns the input. The key must have at least
        /// four characters; a shorter key makes the indexing throw IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i]^((seed + i * 7) % 255)); return new string(chars); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __x__x__xx__x__xxx_x__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx_xxx_________xxx_x__); set => ___xxxxx_x_x_xxx_____x_x(_xx_xxx_________xxx_x__, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true for its key.
        /// </summary>
        public bool _x_x___x_xx_x___x_xx__x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx___xx__x__xxxx__x_xx); set => ___xxxxx_x_x_xxx_____x_x(__xx___xx__x__xxxx__x_xx, value); }
        /// <summary>
        /// Its initial value comes from the public static __x_xxx__xx_xxxxx_x___ at the moment the
        /// initialization override runs, not from a literal.
        /// </summary>
        public bool _x_xxxx_xxx_xx___xx__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_xx__xx__xxxx__xx_xx__); set => ___xxxxx_x_x_xxx_____x_x(_x_xx__xx__xxxx__xx_xx__, value); }
        /// <summary>
        /// Keyed flag whose key receives true in the initialization override.
        /// </summary>
        public bool __xxx_xxxxxx_xxxx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__xxx__x_xxxx_x_xxxxxx); set => ___xxxxx_x_x_xxx_____x_x(_x__xxx__x_xxxx_x_xxxxxx, value); }
        /// <summary>
        /// Keyed flag; starts from false in the initialization override.
        /// </summary>
        public bool __xx_xx___xxx_x_xxx__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x_xxxx__xx__x___x__x); set => ___xxxxx_x_x_xxx_____x_x(__x_xxxx__xx__x___x__x, value); }
        /// <summary>
        /// Read-only here: it is written only by the setter of _xxxx__xxxxxx_x_xx_x__xx and by the
        /// initialization override, which passes 0. It holds whole seconds from the last
        /// true-to-false change.
        /// </summary>
        public int _xx__xx_x___xxxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<int>(__x__xxxxx__x_x_x_x__xxx); }
        /// <summary>
        /// Keyed string whose initial value is a Decode result passed in the initialization
        /// override.
        /// </summary>
        public string ___x_x___xxx_x__x____xx_
        { get => _x_x___xxx_x_x___x_xxx_x<string>(___x_xx_x_xx__x__x_x_xx); set => ___xxxxx_x_x_xxx_____x_x(___x_xx_x_xx__x__x_x_xx, value); }
        /// <summary>
        /// Keyed string; the initialization override passes a Decode result for it.
        /// </summary>
        public string _xx_x_xx_x_xx____x___x_
        { get => _x_x___xxx_x_x___x_xxx_x<string>(__xx____x__x______xxxx_x); set => ___xxxxx_x_x_xxx_____x_x(__xx____x__x______xxxx_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x_____x__xxx___xxx__xx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxx_x_x____xx_x__xxx_); set => ___xxxxx_x_x_xxx_____x_x(__xxx_x_x____xx_x__xxx_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x_x____xx_x___xx__x_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___xxx__x_x__xx_xx__x_xx); set => ___xxxxx_x_x_xxx_____x_x(___xxx__x_x__xx_xx__x_xx, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool _x_x_x____xxxx_____x_x_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x_x_xxxx__x_x__x__x_x_); set => ___xxxxx_x_x_xxx_____x_x(__x_x_xxxx__x_x__x__x_x_, value); }
        /// <summary>
        /// Keyed float; the initialization override passes 1.2f.
        /// </summary>
        public float _____xxx_xx__x_xxxxxx___
        { get => _x_x___xxx_x_x___x_xxx_x<float>(_x_x__xx_x_x_xx____x___); set => ___xxxxx_x_x_xxx_____x_x(_x_x__xx_x_x_xx____x___, value); }
        /// <summary>
        /// Keyed enum read and written through the generic accessors; the initialization override
        /// passes the value cast from 0.
        /// </summary>
        public __xx__xxxx_x_____xxxxxx ____xxx_xxxxxxx_xxx__x_x
        { get => _x_x___xxx_x_x___x_xxx_x<__xx__xxxx_x_____xxxxxx>(_x__xx___xx__x______xx_x); set => ___xxxxx_x_x_xxx_____x_x(_x__xx___xx__x______xx_x, value); }
        /// <summary>
        /// Besides the keyed write, the setter copies the value into
        /// __xxx_xx_x_xxx_x_x_x_xx._xxx_xx__xx__xxxxx_xx so that static stays in step; the
        /// initialization override passes false and later copies the loaded value there too.
        /// </summary>
        public bool _x__xx___xxx_xx___x___xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx_x_xxx_x_x____x_x__); set { ___xxxxx_x_x_xxx_____x_x(__xx_x_xxx_x_x____x_x__, value); __xxx_xx_x_xxx_x_x_x_xx._xxx_xx__xx__xxxxx_xx = value; } }
        /// <summary>
        /// Mirrors each write into __xxx_xx_x_xxx_x_x_x_xx._____xxx_x__x__xxx___xx_; the
        /// initialization override passes true for the key.
        /// </summary>
        public bool ___xx_xx__xxx__x_x_xx__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x___xxx_xx_xxx_____x); set { ___xxxxx_x_x_xxx_____x_x(_x___xxx_xx_xxx_____x, value); __xxx_xx_x_xxx_x_x_x_xx._____xxx_x__x__xxx___xx_ = value; } }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _xxx___x___x__x_____x_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxx_xx_xxx_x_____x_x__x); set => ___xxxxx_x_x_xxx_____x_x(_xxx_xx_xxx_x_____x_x__x, value); }
        /// <summary>
        /// The setter also updates __xxx_xx_x_xxx_x_x_x_xx.__x_x___xxxx_______xxxx_, and the
        /// initialization override copies the getter's value there after passing true for the key.
        /// </summary>
        public bool __x_x__x_x_x___xx_x___x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x____x_xxxxxx__x_xx_x__); set { ___xxxxx_x_x_xxx_____x_x(_x____x_xxxxxx__x_xx_x__, value); __xxx_xx_x_xxx_x_x_x_xx.__x_x___xxxx_______xxxx_ = value; } }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx.____xx__xx___xx__x__x__ on write and once during
        /// initialization; its key receives true.
        /// </summary>
        public bool _xxxxx_x_x_xxx_xxxxx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x__xx_xx___xx_x_xxxx); set { ___xxxxx_x_x_xxx_____x_x(__x__xx_xx___xx_x_xxxx, value); __xxx_xx_x_xxx_x_x_x_xx.____xx__xx___xx__x__x__ = value; } }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx._x__x_x__x_xxxx_x__x_xxx on write and during
        /// initialization; its key receives true.
        /// </summary>
        public bool __xx__x_____xxx__x_x____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x_____xxxxx_x__x_xx_xx); set { ___xxxxx_x_x_xxx_____x_x(__x_____xxxxx_x__x_xx_xx, value); __xxx_xx_x_xxx_x_x_x_xx._x__x_x__x_xxxx_x__x_xxx = value; } }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xxxxx___xxx____xxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x___x_____x___xxx_x__x); set => ___xxxxx_x_x_xxx_____x_x(_x___x_____x___xxx_x__x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool ___x_xxx__x___x__xxxx_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx_xxx_xxxxx__xxxxxx_x); set => ___xxxxx_x_x_xxx_____x_x(__xx_xxx_xxxxx__xxxxxx_x, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool ____xxx__xxx__xxx_x_x_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_______x_x_x_xxx_x____xx); set => ___xxxxx_x_x_xxx_____x_x(_______x_x_x_xxx_x____xx, value); }
        /// <summary>
        /// Keyed enum; the initialization override passes the member _xxx_x_______x__x_x_xx__.
        /// </summary>
        public _x__xx___xx_x__x_x___x_x __xxx____xxx_x_________
        { get => _x_x___xxx_x_x___x_xxx_x<_x__xx___xx_x__x_x___x_x>(_x__x_xx___xx_x_x_x____x); set => ___xxxxx_x_x_xxx_____x_x(_x__x_xx___xx_x_x_x____x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __x____x_x_xx_xxx____x__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxx_x__x__x_x___x__x_x); set => ___xxxxx_x_x_xxx_____x_x(__xxx_x__x__x_x___x__x_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __xxx__xxxxx__x_xxx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___x____x__x_xxx__xxxx_); set => ___xxxxx_x_x_xxx_____x_x(___x____x__x_xxx__xxxx_, value); }
        /// <summary>
        /// Keyed flag; starts from true in the initialization override.
        /// </summary>
        public bool ____xx_xx_xxx___x_x_____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___xxx____x_xx_x_____x_); set => ___xxxxx_x_x_xxx_____x_x(___xxx____x_xx_x_____x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xxx_x_xxxx___xx____xx_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_x_x__xxxxx_x___x___xx); set => ___xxxxx_x_x_xxx_____x_x(_x_x_x__xxxxx_x___x___xx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __xxxxxx_x___x_x__x___
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___x___xxxx_xx_x_x_xxx_); set => ___xxxxx_x_x_xxx_____x_x(___x___xxxx_xx_x_x_xxx_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true for this key.
        /// </summary>
        public bool _x_x___x___xxxx____xxxx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___xxx__xxx__xxx__x); set => ___xxxxx_x_x_xxx_____x_x(___xxx__xxx__xxx__x, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool __xxxxx_x__xxx______x___
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_x_xx_xxxxx_xx__xx_xx_); set => ___xxxxx_x_x_xxx_____x_x(_x_x_xx_xxxxx_xx__xx_xx_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __xx_xx_xxxxx_xxx_x____x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x_x____x_xx____xx__x_); set => ___xxxxx_x_x_xxx_____x_x(__x_x____x_xx____xx__x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __xxx____xxx_x___xxxx__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___x_xx_x__x_x__xxx_xxxx); set => ___xxxxx_x_x_xxx_____x_x(___x_xx_x__x_x__xxx_xxxx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool __x__xx_x__xxx_xxx_xx_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxx_x_xx__x__xxx___x_x); set => ___xxxxx_x_x_xxx_____x_x(__xxx_x_xx__x__xxx___x_x, value); }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx._xxx__x_xxx___x_xx_xxx on each write and once at
        /// initialization; its key receives false.
        /// </summary>
        public bool _xx_xxx____xxx_xxx_xx_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_____x_xxxxx__xx___x__x_); set { ___xxxxx_x_x_xxx_____x_x(_____x_xxxxx__xx___x__x_, value); __xxx_xx_x_xxx_x_x_x_xx._xxx__x_xxx___x_xx_xxx = value; } }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx.__x_xx_xxx_xx____x______ on write and at
        /// initialization; its key receives true.
        /// </summary>
        public bool __x___x_x_xx_xxxxxxx___
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxxxxxxxx____xx__xx); set { ___xxxxx_x_x_xxx_____x_x(__xxxxxxxxx____xx__xx, value); __xxx_xx_x_xxx_x_x_x_xx.__x_xx_xxx_xx____x______ = value; } }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x_xx_xxx___xx_xxxx__xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxx_x_x___xx________x_x); set => ___xxxxx_x_x_xxx_____x_x(_xxx_x_x___xx________x_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x__x__xxx__x_x_____x__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxxxxxxx_xx_xxxxx_____); set => ___xxxxx_x_x_xxx_____x_x(__xxxxxxxx_xx_xxxxx_____, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__xxx_x________xxxxxx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_x_x_xx_xxx__x_xx_xx); set => ___xxxxx_x_x_xxx_____x_x(_x_x_x_xx_xxx__x_xx_xx, value); }
        /// <summary>
        /// Keyed flag; receives false in the initialization override.
        /// </summary>
        public bool __xxx_x_xxxxx_xxx___x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx__x_____xx__xxxxx__x); set => ___xxxxx_x_x_xxx_____x_x(__xx__x_____xx__xxxxx__x, value); }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx._x_x__xxx_xxx_xx_xxx_xx on write and at
        /// initialization; its key receives true.
        /// </summary>
        public bool _xxx_xxxxxxxx_x___xxx_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__x_x_xx_x_x_x_x_x_x__); set { ___xxxxx_x_x_xxx_____x_x(_x__x_x_xx_x_x_x_x_x_x__, value); __xxx_xx_x_xxx_x_x_x_xx._x_x__xxx_xxx_xx_xxx_xx = value; } }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx.__________xxxxxxxx_x___x on write and at
        /// initialization; its key receives true.
        /// </summary>
        public bool _x__xx___x___x__xx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(____x_x_xx_xxxxxx_xxxxx_); set { ___xxxxx_x_x_xxx_____x_x(____x_x_xx_xxxxxx_xxxxx_, value); __xxx_xx_x_xxx_x_x_x_xx.__________xxxxxxxx_x___x = value; } }
        /// <summary>
        /// Float that is also mirrored into __xxx_xx_x_xxx_x_x_x_xx._xxx_x_xxx_____x_xxx__; the
        /// initialization override passes 1.6f for the key, then copies the loaded value into the
        /// static.
        /// </summary>
        public float _xxxx_____x_xxx__xx__x_x
        { get => _x_x___xxx_x_x___x_xxx_x<float>(____xx_x___x________x_xx); set { ___xxxxx_x_x_xxx_____x_x(____xx_x___x________x_xx, value); __xxx_xx_x_xxx_x_x_x_xx._xxx_x_xxx_____x_xxx__ = value; } }
        /// <summary>
        /// Keyed int; the initialization override passes 80.
        /// </summary>
        public int ___xx___xx_x_xx__x__
        { get => _x_x___xxx_x_x___x_xxx_x<int>(______x_xxx______x___x__); set => ___xxxxx_x_x_xxx_____x_x(______x_xxx______x___x__, value); }
        /// <summary>
        /// Keyed double; the initialization override passes 5d.
        /// </summary>
        public double ____x____xxxxxxxxxx___xx
        { get => _x_x___xxx_x_x___x_xxx_x<double>(_xx__xxx_xxxxx__x_x_x_); set => ___xxxxx_x_x_xxx_____x_x(_xx__xxx_xxxxx__x_x_x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x__x_x_x_xxxx_xxx___x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_______x_x_x__x____x_xxx); set => ___xxxxx_x_x_xxx_____x_x(_______x_x_x__x____x_xxx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool ________xx____x_xxx_x_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___xx_x___x__x______xx__); set => ___xxxxx_x_x_xxx_____x_x(___xx_x___x__x______xx__, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__xx_xxx_x_xx_xx______
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x___x__xxx_xxxxxxxx_x_x); set => ___xxxxx_x_x_xxx_____x_x(_x___x__xxx_xxxxxxxx_x_x, value); }
        /// <summary>
        /// Keyed flag; receives false in the initialization override.
        /// </summary>
        public bool ___x___xx_xxxxxxxxxx____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx__xxx__xx______x__x); set => ___xxxxx_x_x_xxx_____x_x(__xx__xxx__xx______x__x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool __x___x_______x_____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___x___x__xxx_____xx__x_); set => ___xxxxx_x_x_xxx_____x_x(___x___x__xxx_____xx__x_, value); }
        /// <summary>
        /// The getter reads the stored value as int and casts it to the enum, while the setter
        /// passes the enum value itself; the initialization override passes the enum cast from 1.
        /// </summary>
        public Ixlerio.__xx___xx_xx_x___x_____ _x_x_xx__x__xxxxx_x___
        { get => (Ixlerio.__xx___xx_xx_x___x_____)_x_x___xxx_x_x___x_xxx_x<int>(_x__x__x__x_xxx_x_x_xxx); set => ___xxxxx_x_x_xxx_____x_x(_x__x__x__x_xxx_x_x_xxx, value); }
        /// <summary>
        /// Keyed int; the initialization override passes 75.
        /// </summary>
        public int _x_x_____x__xx__x____x_x
        { get => _x_x___xxx_x_x___x_xxx_x<int>(__x_xxxxxx_x__xxx___xx_x); set => ___xxxxx_x_x_xxx_____x_x(__x_xxxxxx_x__xxx___xx_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool __xxx_xxx__xxx__xxx_xx_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx_x_x__x___x__xx____xx); set => ___xxxxx_x_x_xxx_____x_x(_xx_x_x__x___x__xx____xx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__xxxx_____xxxxx__x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___xx__xx_x______x_x_); set => ___xxxxx_x_x_xxx_____x_x(___xx__xx_x______x_x_, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool __x__xxx__xx_________xx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x___xx____xx___x_); set => ___xxxxx_x_x_xxx_____x_x(__x___xx____xx___x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__x____x_xx___xxxxx_x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx_x_xx___x_x_xx_x___xx); set => ___xxxxx_x_x_xxx_____x_x(_xx_x_xx___x_x_xx_x___xx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xx_x__xx_xxx___x_xxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxx_x___x_xxxxxx____); set => ___xxxxx_x_x_xxx_____x_x(_xxx_x___x_xxxxxx____, value); }
        /// <summary>
        /// One key feeds two statics: each write sets both ___xxx__x_xxx____x__xx__ and
        /// __x______x____xx_xxxx_x_ of __xxx_xx_x_xxx_x_x_x_xx to the same value, and the
        /// initialization override does the same after passing true for the key.
        /// </summary>
        public bool __xxxx_xx_xx_x__xx____x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxx_xxxxx_xx_____x_); set { ___xxxxx_x_x_xxx_____x_x(_xxx_xxxxx_xx_____x_, value); __xxx_xx_x_xxx_x_x_x_xx.___xxx__x_xxx____x__xx__ = value; __xxx_xx_x_xxx_x_x_x_xx.__x______x____xx_xxxx_x_ = value; } }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx._xx___x_xx_x____x__xxx__ on write and at
        /// initialization; its key receives true.
        /// </summary>
        public bool __x_x_x_xx____xx___x_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(____xxx_____x__x__); set { ___xxxxx_x_x_xxx_____x_x(____xxx_____x__x__, value); __xxx_xx_x_xxx_x_x_x_xx._xx___x_xx_x____x__xxx__ = value; } }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool ___xxxx_x__xx_x_x_x_xx__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx____x_______x_x_x_x); set => ___xxxxx_x_x_xxx_____x_x(_xx____x_______x_x_x_x, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null, so readers should expect a null
        /// value.
        /// </summary>
        public string _xxxxx_x__x__xxx_xx___
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_xxx__xxxxxx_x___x_x_xxx); set => ___xxxxx_x_x_xxx_____x_x(_xxx__xxxxxx_x___x_x_xxx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x__x__x__x___x___x__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_______________xxxx___); set => ___xxxxx_x_x_xxx_____x_x(_______________xxxx___, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool __x_xxx_x__xxxxxx___xxx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_______xxxxxx_x__xxx_x_x); set => ___xxxxx_x_x_xxx_____x_x(_______xxxxxx_x__xxx_x_x, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool _x_____x_____xx__xx__x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__xxxxx_x_xx______x); set => ___xxxxx_x_x_xxx_____x_x(_x__xxxxx_x_xx______x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xxx_xxxxxx___xxxxx__x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__xx_x_xx__x__xx____x_); set => ___xxxxx_x_x_xxx_____x_x(_x__xx_x_xx__x__xx____x_, value); }
        /// <summary>
        /// Keyed string whose initial value is a Decode result passed in the initialization
        /// override.
        /// </summary>
        public string _x_xx__xxx_xxxx_x__x___
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_______xxx______xxx_x_x); set => ___xxxxx_x_x_xxx_____x_x(_______xxx______xxx_x_x, value); }
        /// <summary>
        /// Mirrors into __xxx_xx_x_xxx_x_x_x_xx.__xx__xxx_xxxxxx_xxxxx_ on write and at
        /// initialization; its key receives true.
        /// </summary>
        public bool _x___x_xx_xx___x_____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_xx_x_xx__xx___xx_x_); set { ___xxxxx_x_x_xxx_____x_x(_x_xx_x_xx__xx___xx_x_, value); __xxx_xx_x_xxx_x_x_x_xx.__xx__xxx_xxxxxx_xxxxx_ = value; } }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xx___xx__x__x_x_______x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx_xx_xxx__x_xxx_xx__x); set => ___xxxxx_x_x_xxx_____x_x(_xx_xx_xxx__x_xxx_xx__x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool ____x__x_xx_xx_xxx_x_xxx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_xx__xx_xx_____xxxxxxx); set => ___xxxxx_x_x_xxx_____x_x(_x_xx__xx_xx_____xxxxxxx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _x__xxxxx_xxxx_xxx__x__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxx___x_x_x__xx_x_xx___); set => ___xxxxx_x_x_xxx_____x_x(_xxx___x_x_x__xx_x_xx___, value); }
        /// <summary>
        /// Keyed flag; it is the first key the initialization override sets, passing true.
        /// </summary>
        public bool __xx_xx_x___x_xxxx___x_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx__x_xx_x___x__x_x); set => ___xxxxx_x_x_xxx_____x_x(_xx__x_xx_x___x__x_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _xx__x_xx_x_xx_x_x__x_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__x__x_x_____xx__xxxxx_x); set => ___xxxxx_x_x_xxx_____x_x(__x__x_x_____xx__xxxxx_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _xx_xxxx_xx__xxxxxx_xx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xxxx_xxxx___x_xx__xx_x); set => ___xxxxx_x_x_xxx_____x_x(__xxxx_xxxx___x_xx__xx_x, value); }
        /// <summary>
        /// Keyed float; the initialization override passes 0.5f.
        /// </summary>
        public float ___x___xxx_x__xxx_x_xx__
        { get => _x_x___xxx_x_x___x_xxx_x<float>(___xxx__xxx__xx____xx_xx); set => ___xxxxx_x_x_xxx_____x_x(___xxx__xxx__xx____xx_xx, value); }
        /// <summary>
        /// Keyed float; the initialization override passes 0f.
        /// </summary>
        public float __x_xx__x______xx__
        { get => _x_x___xxx_x_x___x_xxx_x<float>(__x__xx__x___xx_xxxx__x_); set => ___xxxxx_x_x_xxx_____x_x(__x__xx__x___xx_xxxx__x_, value); }
        /// <summary>
        /// Keyed float; the initialization override passes 16f.
        /// </summary>
        public float _x_x_xx__x_xxxx_x_xx____
        { get => _x_x___xxx_x_x___x_xxx_x<float>(___x_x_xx_x____x_x_xx); set => ___xxxxx_x_x_xxx_____x_x(___x_x_xx_x____x_x_xx, value); }
        /// <summary>
        /// Keyed double; the initialization override passes 0.78.
        /// </summary>
        public double _xx__x_xx__x__xx__x_xx__
        { get => _x_x___xxx_x_x___x_xxx_x<double>(__x_x___xx__xx___x__xx); set => ___xxxxx_x_x_xxx_____x_x(__x_x___xx__xx___x__xx, value); }
        /// <summary>
        /// Keyed int; the initialization override passes 0.
        /// </summary>
        public int ____x__x_xx___xxx__xx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<int>(___xx_xx__xxx_xx_x_x_x_x); set => ___xxxxx_x_x_xxx_____x_x(___xx_xx__xxx_xx_x_x_x_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool __xx_xxx_xxxxx______x___
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx__x_x_x__x____xx_); set => ___xxxxx_x_x_xxx_____x_x(__xx__x_x_x__x____xx_, value); }
        /// <summary>
        /// Keyed flag; receives true in the initialization override.
        /// </summary>
        public bool __xxxx_xx_xxx___x____xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(___x_xx__xx__xx__x__x_x_); set => ___xxxxx_x_x_xxx_____x_x(___x_xx__xx__xx__x__x_x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x_xxx__xx_x_x__x_x__xx_
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__x_x_x_x__xx_x_xxx_x_); set => ___xxxxx_x_x_xxx_____x_x(_x__x_x_x_x__xx_x_xxx_x_, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__xxx_x_xxx_x____xx__x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(____xxx_xx_x__xxx_x_xx); set => ___xxxxx_x_x_xxx_____x_x(____xxx_xx_x__xxx_x_xx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _xx_x_xxxx_x_xxx___
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(__xx_xx_x___xxxxxx_x_x_x); set => ___xxxxx_x_x_xxx_____x_x(__xx_xx_x___xxxxxx_x_x_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _xxx___x___xx_____x_xxxx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x_x__xx__x__x__x__x__xx); set => ___xxxxx_x_x_xxx_____x_x(_x_x__xx__x__x__x__x__xx, value); }
        /// <summary>
        /// Reads come from the private field, not the store, so a value written to the key by other
        /// code is not seen until the initialization override reloads the field. Writes update the
        /// field first, then the key.
        /// </summary>
        public bool _xx__xxx___x_xxxxxx_xxxx
        { get => _x_xx_____x___xx_x_x_xx; set { _x_xx_____x___xx_x_x_xx = value; ___xxxxx_x_x_xxx_____x_x(_xx_x_x___xx_x_xxx_xx_x, value); } }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x__xxx_xxx___x__xxxx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(____x__xx_xx___xx__xx); set => ___xxxxx_x_x_xxx_____x_x(____x__xx_xx___xx__xx, value); }
        /// <summary>
        /// Field-backed like the flag above: the getter returns __x___xx_x__xx_xx_x_ and the setter
        /// updates it before writing the key. The initialization override passes
        /// _x_x__xx___x__xx__x___x and then loads the field from the key.
        /// </summary>
        public _xxxxxxxxx_x_xxxxx_x_xxx _xx_x__x__xxx_xxxx__xxx
        { get => __x___xx_x__xx_xx_x_; set { __x___xx_x__xx_xx_x_ = value; ___xxxxx_x_x_xxx_____x_x(__x_xxx_xx___x_x_x___, value); } }
        _xxxxxxxxx_x_xxxxx_x_xxx __x___xx_x__xx_xx_x_;
        /// <summary>
        /// Field-backed enum value; the key receives _xxx_xxx_x_xxx_x_xxxx___ in the initialization
        /// override before the field is loaded from it.
        /// </summary>
        public __x__x_xxxx_x____x_____ _xxx_x__x___x_x___xxxx_
        { get => _x___xx_x_xx_x___x_; set { _x___xx_x_xx_x___x_ = value; ___xxxxx_x_x_xxx_____x_x(_xx____xx_x_x_xx__xxxxxx, value); } }
        __x__x_xxxx_x____x_____ _x___xx_x_xx_x___x_;
        /// <summary>
        /// Field-backed enum value; the key receives _____x_xx____xxxxx__xxx_ before the field is
        /// loaded.
        /// </summary>
        public __xx_x_x____xxxxxxxx____ _x_x___x_x_x___x__xx__xx
        { get => ___xx_x_x___xx__x___; set { ___xx_x_x___xx__x___ = value; ___xxxxx_x_x_xxx_____x_x(___x_x_xxx_x__xx_xxxxxx_, value); } }
        __xx_x_x____xxxxxxxx____ ___xx_x_x___xx__x___;
        /// <summary>
        /// Field-backed and also mirrored: the setter updates the field, the key and
        /// __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx. The initialization override passes the
        /// enum cast from 0, loads the field, and copies it to the static as its last step.
        /// </summary>
        public Ixlerio._________xxx__x__xx_x_ __xx__x______xx__x___
        { get => _xx_x_x__x_x_xxx_____x_x; set { _xx_x_x__x_x_xxx_____x_x = value; ___xxxxx_x_x_xxx_____x_x(__x____x_x_____x_x___x, value); __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx = value; } }
        Ixlerio._________xxx__x__xx_x_ _xx_x_x__x_x_xxx_____x_x;
        /// <summary>
        /// Field-backed enum value sharing the type of _xxx_x__x___x_x___xxxx_; its key receives
        /// __x__x_xx_xx____ in the initialization override.
        /// </summary>
        public __x__x_xxxx_x____x_____ _______xx__x_xxxxxx__xx
        { get => ______xx_x_x_xxx_x____x; set { ______xx_x_x_xxx_x____x = value; ___xxxxx_x_x_xxx_____x_x(_______xxx__x___xx____x_, value); } }
        __x__x_xxxx_x____x_____ ______xx_x_x_xxx_x____x;
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool ___x_xx____xx_xxx_____
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xxxxx__xx___x__xx__xx); set => ___xxxxx_x_x_xxx_____x_x(_xxxxx__xx___x__xx__xx, value); }
        /// <summary>
        /// Keyed int; the initialization override passes 0.
        /// </summary>
        public int _x__x_xx_x_x_xx__xxxxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<int>(__x_xx____x____x__xxxxxx); set => ___xxxxx_x_x_xxx_____x_x(__x_xx____x____x__xxxxxx, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes true.
        /// </summary>
        public bool _xx__x__xx_xx__xxx_xx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(____x_____x_xx_x_xx_x_xx); set => ___xxxxx_x_x_xxx_____x_x(____x_____x_xx_x_xx_x_xx, value); }
        /// <summary>
        /// Field-backed flag; the getter returns ____xx_____x_x__xxx_x___, which the initialization
        /// override loads from the key after passing false.
        /// </summary>
        public bool _xx____x__x_xxx_x_xxx__x
        { get => ____xx_____x_x__xxx_x___; set { ____xx_____x_x__xxx_x___ = value; ___xxxxx_x_x_xxx_____x_x(_xx___xx_x_xxxx___xx_x_, value);} }
        bool ____xx_____x_x__xxx_x___;
        /// <summary>
        /// Keyed string also mirrored into __xxx_xx_x_xxx_x_x_x_xx._xxxx__xxxxx_xxx__xx_x; its
        /// initial value is a static member of __xx__x___x__x__x_x____x, passed through the string
        /// overload.
        /// </summary>
        public string __xxx_x_____xxx_____x_x_
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_x__xxx___xx_x_x____xxx); set { ___xxxxx_x_x_xxx_____x_x(_x__xxx___xx_x_x____xxx, value); __xxx_xx_x_xxx_x_x_x_xx._xxxx__xxxxx_xxx__xx_x = value; } }
        /// <summary>
        /// Initial value is element 0 of an array on ______x__x__x__xxx_xx, taken when the
        /// initialization override runs; that array must then hold at least one element.
        /// </summary>
        public string _xx_x__xx_x_xx_xxxxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_xxx_x_xxx_xx_x__xx__x_); set => ___xxxxx_x_x_xxx_____x_x(_xxx_x_xxx_xx_x__xx__x_, value); }
        /// <summary>
        /// Keyed enum from another namespace; the initialization override passes the value cast
        /// from 2.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ _x__x_x_xx_xxxxxxxx___
        { get => _x_x___xxx_x_x___x_xxx_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____>(_x_xx_x___x_xxx_xxx__xx); set => ___xxxxx_x_x_xxx_____x_x(_x_xx_x___x_xxx_xxx__xx, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null.
        /// </summary>
        public string ___x_x_x_xxxx_xxx_xx_xx
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_x__xxx__x__x__xx____x__); set => ___xxxxx_x_x_xxx_____x_x(_x__xxx__x__x__xx____x__, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null.
        /// </summary>
        public string __x_____x__xxx_x_xx____x
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_x_x_xxxx_x_x____xxxxx_x); set => ___xxxxx_x_x_xxx_____x_x(_x_x_xxxx_x_x____xxxxx_x, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool _x_x___xxx_x______xxx__
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_xx__xxxxxx_xx_x___x_x_); set => ___xxxxx_x_x_xxx_____x_x(_xx__xxxxxx_xx_x___x_x_, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null.
        /// </summary>
        public string __xxxx___xxx___xxxxx_x_x
        { get => _x_x___xxx_x_x___x_xxx_x<string>(__xx__xxxx_x_xxx____x___); set => ___xxxxx_x_x_xxx_____x_x(__xx__xxxx_x_xxx____x___, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null.
        /// </summary>
        public string ___xx_xxx___x_xx_x_x_x__
        { get => _x_x___xxx_x_x___x_xxx_x<string>(__xxx_xxx_x_____x____x__); set => ___xxxxx_x_x_xxx_____x_x(__xxx_xxx_x_____x____x__, value); }
        /// <summary>
        /// Keyed flag; the initialization override passes false.
        /// </summary>
        public bool __xxx_x____x__x___xxx_x
        { get => _x_x___xxx_x_x___x_xxx_x<bool>(_x__xxx___x___xxx___xxx); set => ___xxxxx_x_x_xxx_____x_x(_x__xxx___x___xxx___xxx, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null.
        /// </summary>
        public string _x__xxxx__xx_xxx_x_xxxx
        { get => _x_x___xxx_x_x___x_xxx_x<string>(__xx_xxx_x___xx___x_xx); set => ___xxxxx_x_x_xxx_____x_x(__xx_xxx_x___xx___x_xx, value); }
        /// <summary>
        /// Keyed string; the initialization override passes null, and it is the last key set there.
        /// </summary>
        public string _xx___xxx___xx__xx___x_x
        { get => _x_x___xxx_x_x___x_xxx_x<string>(_x_xx__xx___x____x_xx___); set => ___xxxxx_x_x_xxx_____x_x(_x_xx__xx___x____x_xx___, value); }

        /// <summary>
        /// Hands the connection manager to the base class; every keyed read and write goes through
        /// base methods, so this class holds no connection itself.
        /// </summary>
        public _xx_xx_x____xx______xxx_(WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }
        /// <summary>
        /// Read once, when the initialization override passes it as the initial value for
        /// _x_xx__xx__xxxx__xx_xx__; changing it later does not alter a value already passed.
        /// </summary>
        public static bool __x_xxx__xx_xxxxx_x___ = false;
        /// <summary>
        /// Runs in three phases whose order matters: pass an initial value for every key, load the
        /// private backing fields from their keys, then copy current values into the statics of
        /// __xxx_xx_x_xxx_x_x_x_xx. Loading or mirroring before the first phase would read keys
        /// that had not yet been given values. Strings use the generic string overload; all other
        /// types use the plain overload.
        /// </summary>
        protected override void _xx___x_x____x__x_xxxxx()
        {
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx__x_xx_x___x__x_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x__x_x_____xx__xxxxx_x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_xx____x____x__xxxxxx, 0);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xxx__xxx__xx____xx_xx, 0.5f);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x_x_xx_x____x_x_xx, 16f);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_x___xx__xx___x__xx, 0.78);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx_xx_xxx__x_xxx_xx__x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_xx__xx_xx_____xxxxxxx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxx___x_x_x__xx_x_xx___, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxxx_xxxx___x_xx__xx_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx___xx__x__xxxx__x_xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_xx__xx__xxxx__xx_xx__, __x_xxx__xx_xxxxx_x___);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__xxx__x_xxxx_x_xxxxxx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_xxxx__xx__x___x__x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx__x_x_x__x____xx_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x_xx__xx__xx__x__x_x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x__xx__x___xx_xxxx__x_, 0f);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__x_x_x_x__xx_x_xxx_x_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(____xxx_xx_x__xxx_x_xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx_xx_x___xxxxxx_x_x_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx____x_x____x__x_x_x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_x__xx__x__x__x__x__xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx_x_x___xx_x_xxx_xx_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(____x__xx_xx___xx__xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x_x_xxx_x__xx_xxxxxx_, __xx_x_x____xxxxxxxx____._____x_xx____xxxxx__xxx_);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x____x_x_____x_x___x, (Ixlerio._________xxx__x__xx_x_)0);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_xxx_xx___x_x_x___, _xxxxxxxxx_x_xxxxx_x_xxx._x_x__xx___x__xx__x___x);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx____xx_x_x_xx__xxxxxx, __x__x_xxxx_x____x_____._xxx_xxx_x_xxx_x_xxxx___);
            _xx_xx_x_x_xxxxx_x_x_xxx(_______xxx__x___xx____x_, __x__x_xxxx_x____x_____.__x__x_xx_xx____);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxxxx__xx___x__xx__xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(____x_____x_xx_x_xx_x_xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx___xx_x_xxxx___xx_x_, false);
            // Explicit string type argument, because the value is a string member and the overload
            // choice must not depend on inference.
            _x__xx____xx__x___xx_x_<string>(_x__xxx___xx_x_x____xxx, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x._xxx___x_x_xx___x_______);
            _x__xx____xx__x___xx_x_<string>(_xxx_x_xxx_xx_x__xx__x_, Ixlerio._x_xxx_x___x_x_xxxxx_xxx.______x__x__x__xxx_xx[0]);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_xx_x___x_xxx_xxx__xx, (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____)2);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_xx_x_xx__xx___xx_x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_______xxxxxx_x__xxx_x_x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__xxxxx_x_xx______x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__xx_x_xx__x__xx____x_, false);
            // Initial value built by Decode at this call, not read from a static field like the
            // keys.
            _x__xx____xx__x___xx_x_<string>(_______xxx______xxx_x_x, Decode("ãØÑÖ\u0099ð\u0089ä¶½À¯¦Ï\u0091i", "Ò?ß¨Õ\u0006\u009BÛ{b"));
            _xx_xx_x_x_xxxxx_x_x_xxx(_______________xxxx___, true);
            _x__xx____xx__x___xx_x_<string>(_xxx__xxxxxx_x___x_x_xxx, null);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx____x_______x_x_x_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__x_xx___xx_x_x_x____x, _x__xx___xx_x__x_x___x_x._xxx_x_______x__x_x_xx__);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_x__xx_x_x_xx____x___, 1.2f);
            _xx_xx_x_x_xxxxx_x_x_xxx(____xx_x___x________x_xx, 1.6f);
            _xx_xx_x_x_xxxxx_x_x_xxx(______x_xxx______x___x__, 80);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx__xxx_xxxxx__x_x_x_, 5d);
            _xx_xx_x_x_xxxxx_x_x_xxx(_______x_x_x__x____x_xxx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xx_x___x__x______xx__, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x___x__xxx_xxxxxxxx_x_x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx__xxx__xx______x__x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x___x__xxx_____xx__x_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__x__x__x_xxx_x_x_xxx, (Ixlerio.__xx___xx_xx_x___x_____)1);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_xxxxxx_x__xxx___xx_x, 75);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx_x_x__x___x__xx____xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xx__xx_x______x_x_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x___xx____xx___x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx_x_xx___x_x_xx_x___xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxx_x___x_xxxxxx____, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__xx___xx__x______xx_x, (Ixlerio.__xx__xxxx_x_____xxxxxx)0);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxx_xxxxx_xx_____x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx_x_xxx_x_x____x_x__, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x___xxx_xx_xxx_____x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxx_xx_xxx_x_____x_x__x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(____xxx_____x__x__, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x____x_xxxxxx__x_xx_x__, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxx_x__x__x_x___x__x_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x____x__x_xxx__xxxx_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xxx____x_xx_x_____x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_x_x__xxxxx_x___x___xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x___xxxx_xx_x_x_xxx_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xxx__xxx__xxx__x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_x_xx_xxxxx_xx__xx_xx_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_x____x_xx____xx__x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___x_xx_x__x_x__xxx_xxxx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxx_x_xx__x__xxx___x_x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_____x_xxxxx__xx___x__x_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxxxxxxxx____xx__xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xxx_x_x___xx________x_x, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxxxxxxx_xx_xxxxx_____, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x_x_x_xx_xxx__x_xx_xx, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx__x_____xx__xxxxx__x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__x_x_xx_x_x_x_x_x_x__, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(____x_x_xx_xxxxxx_xxxxx_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x__xx_xx___xx_x_xxxx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_______x_x_x_xxx_x____xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_x_xxxx__x_x__x__x_x_, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(___xxx__x_x__xx_xx__x_xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xxx_x_x____xx_x__xxx_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x_____xxxxx_x__x_xx_xx, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x___x_____x___xxx_x__x, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(__xx_xxx_xxxxx__xxxxxx_x, true);
            _x__xx____xx__x___xx_x_<string>(___x_xx_x_xx__x__x_x_xx, Decode("", "Ûï\u009BGëTÇ\u0018Ï¡\r"));
            _xx_xx_x_x_xxxxx_x_x_xxx(___xx_xx__xxx_xx_x_x_x_x, 0);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x__xxxxx__x_x_x_x__xxx, 0);
            _x__xx____xx__x___xx_x_<string>(__xx____x__x______xxxx_x, Decode("\tnw`erS", ""));
            _xx_xx_x_x_xxxxx_x_x_xxx(_x____x_xxxxxxxx_, false);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx_xxx_________xxx_x__, true);
            _xx_xx_x_x_xxxxx_x_x_xxx(__x__x_x_x___x_x____xx_, true);
            _x__xx____xx__x___xx_x_<string>(_x__xxx__x__x__xx____x__, null);
            _x__xx____xx__x___xx_x_<string>(_x_x_xxxx_x_x____xxxxx_x, null);
            _xx_xx_x_x_xxxxx_x_x_xxx(_xx__xxxxxx_xx_x___x_x_, false);
            _x__xx____xx__x___xx_x_<string>(__xx__xxxx_x_xxx____x___, null);
            _x__xx____xx__x___xx_x_<string>(__xxx_xxx_x_____x____x__, null);
            _xx_xx_x_x_xxxxx_x_x_xxx(_x__xxx___x___xxx___xxx, false);
            _x__xx____xx__x___xx_x_<string>(__xx_xxx_x___xx___x_xx, null);
            _x__xx____xx__x___xx_x_<string>(_x_xx__xx___x____x_xx___, null);
            // Reloads each backing field from its key so the field-backed getters report the
            // stored or initial value; without this the fields would keep false, zero or null.
            _x_xx_____x___xx_x_x_xx = _x_x___xxx_x_x___x_xxx_x<bool>(_xx_x_x___xx_x_xxx_xx_x);
            __x___xx_x__xx_xx_x_ = _x_x___xxx_x_x___x_xxx_x<_xxxxxxxxx_x_xxxxx_x_xxx>(__x_xxx_xx___x_x_x___);
            _x___xx_x_xx_x___x_ = _x_x___xxx_x_x___x_xxx_x<__x__x_xxxx_x____x_____>(_xx____xx_x_x_xx__xxxxxx);
            ______xx_x_x_xxx_x____x = _x_x___xxx_x_x___x_xxx_x<__x__x_xxxx_x____x_____>(_______xxx__x___xx____x_);
            ____xx_____x_x__xxx_x___ = _x_x___xxx_x_x___x_xxx_x<bool>(_xx___xx_x_xxxx___xx_x_);
            ___xx_x_x___xx__x___ = _x_x___xxx_x_x___x_xxx_x<__xx_x_x____xxxxxxxx____>(___x_x_xxx_x__xx_xxxxxx_);
            _xx_x_x__x_x_xxx_____x_x = _x_x___xxx_x_x___x_xxx_x<Ixlerio._________xxx__x__xx_x_>(__x____x_x_____x_x___x);
            // From here on, each mirrored static receives the current getter result, which matches
            // what the setters would have written had each property been assigned.
            __xxx_xx_x_xxx_x_x_x_xx._xxx_x_xxx_____x_xxx__ = _xxxx_____x_xxx__xx__x_x;
            __xxx_xx_x_xxx_x_x_x_xx.___xxx__x_xxx____x__xx__ = __xxxx_xx_xx_x__xx____x_;
            __xxx_xx_x_xxx_x_x_x_xx.__x______x____xx_xxxx_x_ = __xxxx_xx_xx_x__xx____x_;
            __xxx_xx_x_xxx_x_x_x_xx._xx___x_xx_x____x__xxx__ = __x_x_x_xx____xx___x_xx;
            __xxx_xx_x_xxx_x_x_x_xx.__x_x___xxxx_______xxxx_ = __x_x__x_x_x___xx_x___x_;
            __xxx_xx_x_xxx_x_x_x_xx._x_x__xxx_xxx_xx_xxx_xx = _xxx_xxxxxxxx_x___xxx_x_;
            __xxx_xx_x_xxx_x_x_x_xx.__________xxxxxxxx_x___x = _x__xx___x___x__xx_xx;
            __xxx_xx_x_xxx_x_x_x_xx.__xx__xxx_xxxxxx_xxxxx_ = _x___x_xx_xx___x_____;
            // Set to a constant true rather than copied from any property of this class.
            __xxx_xx_x_xxx_x_x_x_xx.___xx_x__x__xxxx_x_x_xxx = true;
            __xxx_xx_x_xxx_x_x_x_xx._x__x_x__x_xxxx_x__x_xxx = __xx__x_____xxx__x_x____;
            // Set to a constant false, independent of any property here.
            __xxx_xx_x_xxx_x_x_x_xx.____xxx__xxxx_xxxx_xxx__ = false;
            __xxx_xx_x_xxx_x_x_x_xx.____xx__xx___xx__x__x__ = _xxxxx_x_x_xxx_xxxxx_xx;
            __xxx_xx_x_xxx_x_x_x_xx._xxx__x_xxx___x_xx_xxx = _xx_xxx____xxx_xxx_xx_x_;
            __xxx_xx_x_xxx_x_x_x_xx.__x_xx_xxx_xx____x______ = __x___x_x_xx_xxxxxxx___;
            __xxx_xx_x_xxx_x_x_x_xx._xxx_xx__xx__xxxxx_xx = _x__xx___xxx_xx___x___xx;
            __xxx_xx_x_xxx_x_x_x_xx._xxxx__xxxxx_xxx__xx_x = __xxx_x_____xxx_____x_x_;
            // Comes last so the field loaded earlier in this method is the value mirrored.
            __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx = __xx__x______xx__x___;
        }

        /// <summary>
        /// Each key is computed once by Decode when the type's static fields are initialized, so
        /// keys cost nothing per instance. Two properties whose key fields decode to the same
        /// string would read and write the same stored value.
        /// </summary>
        private static readonly string ___x_x_xx_x____x_x_xx = Decode("", "¡ðnr2Hy\u0096\u0016");
        private static readonly string __x_x___xx__xx___x__xx = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/f`bxWX[C%", "Pw\u008B`u\u008CFBc");
        private static readonly string __x__x_x_____xx__xxxxx_x = Decode("ñúêðøÖÎÜÚ¥´à´¿\u0097\u0083\u0087\u0099tbbtoWIC]^2(0/\n\u0006\u0005\u0010\u0016ñ", "TÆ\u009EÇ\u001F»õå¶");
        /// <summary>
        /// Key for _xxxx__xxxxxx_x_xx_x__xx, the flag whose setter also writes the elapsed-seconds
        /// counter.
        /// </summary>
        private static readonly string _x____x_xxxxxxxx_ = Decode("", "RîVRüç xSY");
        private static readonly string _xx_xxx_________xxx_x__ = Decode("¶®\u0095\u0080\u009A\u0099c}yxp\u000B_FH7!939\t\u0002\u001C\u0010íæâáõÎÏ", "¦Ñ\rR\u000CL^\u0081ü´Ú}AÊ!Q");
        private static readonly string __x__x_x_x___x_x____xx_ = Decode("Ø°·¢¼¿\u0082\u009E\u0098\u0097n)btoWOIQK1,'5\r\u001B\u001D\u0016\u0012", "");
        private static readonly string __xx___xx__x__xxxx__x_xx = Decode("ÙÏ¶¡½¸\u0083\u009D\u0099\u0098\u0090(i{}KEUD[$>02\u0004\u001B", "");
        private static readonly string _x_xx__xx__xxxx__xx_xx__ = Decode("E[BU)$/!5\u000C\u0004_\u001C\u001EôæùôÆÌ", "Å,çJ\u009AÑ\u0013");
        private static readonly string _x__xxx__x_xxxx_x_xxxxxx = Decode("d|cvHKNBT+%|8\u0015\u0013\u0001\u0011\u001Dñáü÷ûÃ", "µ\"èD\u009C\r¡rp\u0006¦pz}5");
        private static readonly string __x_xxxx__xx__x___x__x = Decode("tlSFX[^2$;5L\n\u001F\u001A\u000EäïçíÈÆËÙÊ°¢¦µ\u0085", "");
        /// <summary>
        /// Key for the elapsed-seconds counter; written by the timing setter and read by
        /// _xx__xx_x___xxxx_x.
        /// </summary>
        private static readonly string __x__xxxxx__x_x_x_x__xxx = Decode("rjQDFU\\0\"=7N\u000B\u000F\u0006\u0008ñÿÿìöËÈÇÞ¡¦¾³\u00AD", "ü}¼Û");
        private static readonly string ___xx_xx__xxx_xx_x_x_x_x = Decode("", "\u001B!?âª\u0089:");
        private static readonly string __xx____x__x______xxxx_x = Decode("", "LÈ·#\u000FýK_");
        private static readonly string ___x_xx_x_xx__x__x_x_xx = Decode("", "²\t\u009F\u000CYaW´\u0095ç");
        private static readonly string _x__xxx__x__x__xx____x__ = Decode("", "í¿¨>\n\u009E");
        private static readonly string _x_x_xxxx_x_x____xxxxx_x = Decode("qzjpxVN\\Z%4` /\u0006\u0018\u0006\u0017\ríäúüÆÀÂÒÝ±£¡£", "[´þñ¥!\u0094Ø");
        private static readonly string _xx__xxxxxx_xx_x___x_x_ = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÑØ×É²¨¶¬", "/à5\u000B\u000Cm\u009Ed");
        private static readonly string __xx__xxxx_x_xxx____x___ = Decode("óøôþúÔÈÚØ§ºþ§¬\u008A\u0094\u008A\u009BfmbrmV", "");
        private static readonly string __xxx_xxx_x_____x____x__ = Decode("nWIU_3-!58\u0017E\u0002\u000Bïÿ÷åóÑÞ", "anaìï^Jïnö\u0003");
        private static readonly string _x__xxx___x___xxx___xxx = Decode("¨\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008]FT:01\"*\r\t\u001D\u000EèëîâôËÅÀÜ±²§§¹\u0087", "ë¸\t+û4\u0011");
        private static readonly string __xx_xxx_x___xx___x_xx = Decode("", "¬¨\u009CÚ¤\u0002\u00AD©_ïï\r");
        private static readonly string _x_xx__xx___x____x_xx___ = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø\u00AD\u0096\u0084\u008A\u0080qi|ejKYV", ">xìå\u0018ü\u000C");
        private static readonly string __xxxx_xxxx___x_xx__xx_x = Decode("", "");
        private static readonly string _x__xxx___xx_x_x____xxx = Decode("", "6³µ§ÀùêüøêT,\t");
        private static readonly string _xxx_x_xxx_xx_x__xx__x_ = Decode("", "÷O\u0090]\u001F%¥lº");
        /// <summary>
        /// Protected rather than private, so derived types can reach this key as well.
        /// </summary>
        protected static readonly string __x_xxx__x____x__x_x_x = Decode("ÂÜÎ¤»ª²´\u0090\u0084\u0080×b`juvW[WU,. 2", "");
        private static readonly string _x_xx_x___x_xxx_xxx__xx = Decode("", "'\u0013\\`");
        private static readonly string ____x_____x_xx_x_xx_x_xx = Decode("", "¥Ç)R\u0092f\u009C1CT");
        private static readonly string _xx____x_______x_x_x_x = Decode("ÛÓ·¯¢½»\u008F\u0099\u009B\u0089-yywhQBF_!&%9*", "\u00049û|");
        private static readonly string _xx__x_xx_x___x__x_x = Decode("", "#Oqm\u00ADìw¶\u000E¢ILH¼");
        private static readonly string ___xxx__xxx__xx____xx_xx = Decode("DI'/5%;\u000B\u000F\u0016\t¯éáÿðÅßÛÖ®´¾°¹\u0087", "\\\u000B\u008BA\u001Ck");
        private static readonly string _xx_xx_xxx__x_xxx_xx__x = Decode("", "");
        private static readonly string _x_xx__xx_xx_____xxxxxxx = Decode("", "");
        private static readonly string _xxx___x_x_x__xx_x_xx___ = Decode("", "LI¨'Ä");
        private static readonly string _xx___xx_x_xxxx___xx_x_ = Decode("PUKSY1/?;:\u0015C\u0007\u0013íþüöüÀÀÕÕ³©¬¢´\u0092\u008E\u0086\u0091n}h~i", "");
        private static readonly string __xx__x_x_x__x____xx_ = Decode("ãèÄÎÊÄØª¨·ªÎ\u0084\u009B\u0087\u008Aao~pNL]", "");
        private static readonly string ___x_xx__xx__xx__x__x_x_ = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÅÇÅØ¹´½½³\u0094\u009E\u0099\u0097u`fasQFXVT(,9>\r\u0007\u0015\u0001\u001Bëø", "");
        private static readonly string __x__xx__x___xx_xxxx__x_ = Decode("oTHR^0,>4;\u0016B\u0007\u0012îýèþé×ÛÓÚ©©©", "");
        private static readonly string _x__x_x_x_x__xx_x_xxx_x_ = Decode("áêúÀÈÆÞ¬ªµ¤ð\u008B\u0083\u0087\u009Fq`~swFMGU3", ",\u0005£¼åf\u0092:óc");
        private static readonly string ____xxx_xx_x__xxx_x_xx = Decode("", "");
        private static readonly string __xx_xx_x___xxxxxx_x_x_x = Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u009B\u0086\u0099gd\u007FiADZAS,&39-\u0015\u000B\u001B\tìæäòí", "y²Â«:±");
        private static readonly string __xx____x_x____x__x_x_x_ = Decode("õþöüÄÚÊØÞ¡¸ü¸\u008E\u008E\u0083\u0094\u0088a{}iUW]", "");
        private static readonly string _x_x__xx__x__x__x__x__xx = Decode("", "");
        /// <summary>
        /// Key used both by the field-backed flag _xx__xxx___x_xxxxxx_xxxx and by the field reload
        /// in the initialization override.
        /// </summary>
        private static readonly string _xx_x_x___xx_x_xxx_xx_x = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/{gyjPNJM3//13\u0014\u0019", "è~\u00AD\u009E");
        private static readonly string ____x__xx_xx___xx__xx = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u008Dgl{djD^GI.&\"93\0\n\u000B", "d\u0002zÅ¥©");
        /// <summary>
        /// Key for the field-backed value __x___xx_x__xx_xx_x_, reloaded after its initial value is
        /// passed.
        /// </summary>
        private static readonly string __x_xxx_xx___x_x_x___ = Decode("\u0086\u008F`jvhDFLSNj/7?\u0001\u0012\u0002\u0001\u000CïïéôþßÂÁÏ", "\u008AÆs2\u008F1Í²");
        private static readonly string _xx____xx_x_x_xx__xxxxxx = Decode("ñúêðøÖÎÜÚ¥´à¡½\u0084\u009A\u0083\u009Dsb`a}WC^V", "");
        private static readonly string _______xxx__x___xx____x_ = Decode("", "«5\u0084Z'");
        private static readonly string ___x_x_xxx_x__xx_xxxxxx_ = Decode("", "");
        /// <summary>
        /// Key for the enum that is field-backed and also mirrored into __xxx_xx_x_xxx_x_x_x_xx.
        /// </summary>
        private static readonly string __x____x_x_____x_x___x = Decode("diGOUE[+/6)O\u000B\u0003\u001F\u001EïâüþÌÎÀÞÏª¤¿·«\u0083\u009E", "9ñ;\u00ADÒk");
        private static readonly string _xxxxx__xx___x__xx__xx = Decode("\u000FôèòþÐÌÞÔÛ¶â·µ\u0096\u0086\u0083\u0099\u009Caka{WA[WO7", "@\u008F[T");
        private static readonly string __x_xx____x____x__xxxxxx = Decode("", "\u0001\u0080+«£D/À");
        private static readonly string _x_xx_x_xx__xx___xx_x_ = Decode("lQOW]M##7>\u0011G\u0002\u0012\u000EéíðÿÔÚÃ", "");
        private static readonly string _______xxxxxx_x__xxx_x_x = Decode("]F^$,\"20\u0006\t\0TñéüâøÓÂÆÑ¯²º³³\u0091\u0087\u0090\u008Ctn`r", "\u009E\u000Cû\u0086«I");
        private static readonly string _x__xxxxx_x_xx______x = Decode("", "¼\u009A\u001Bþ~*Á:è");
        private static readonly string _x__xx_x_xx__x__xx____x_ = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u009A\u0085\u0098fy`nNEKWI!-=+\r\u0006\u001A", "\u009DðEÇêk");
        private static readonly string _______xxx______xxx_x_x = Decode("õþöüÄÚÊØÞ¡¸üº\u0095\u0094\u009A\u009A\u0091`jf|FH\\X]7", "P+ý\u000CÌ\u0096\u0005t");
        private static readonly string _______________xxxx___ = Decode("", "´Exo\u008ANïqÉØ\u0088êv\u0015F");
        private static readonly string _xxx__xxxxxx_x___x_x_xxx = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$u}yGXXO/&&28\u000C\0\u0016\u001CîäëóïÐÊÀÞ¥³", "");
        private static readonly string ____xx_x___x________x_xx = Decode("\u0089smisoAEQ\\3i :(\u0006\u0019\u0014\u0015\u0010ìäçòØÌ", "");
        private static readonly string ______x_xxx______x___x__ = Decode("\u0007\u000CàêöèÄÆÌÓÎê¥½\u00AD\u0085\u0094\u008F\u0081\u0088ehztEIZSS->\"1%\u0003", "\u0001JàK¸p/Z¼");
        private static readonly string _xx__xxx_xxxxx__x_x_x_ = Decode("", "");
        private static readonly string _______x_x_x__x____x_xxx = Decode("", "GZþ@aj\u0090³°");
        private static readonly string ___xx_x___x__x______xx__ = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008F\u0087\u009B\u0093\u008E`tcuS\\[^R1,:-\u000C\u0006\u000C\u0010\u0010ð", "AjJ\u0097");
        private static readonly string _x___x__xxx_xxxxxxxx_x_x = Decode("§¬\u0080\u008A\u0096\u0088ggsrm\u000BB\\N$;*.-\u000B\u0019\u0006\u0015ééåæýÍÎÜÝÑ²¤»µ\u0091", "\u0018;CAN¶î\u00808");
        private static readonly string __xx__xxx__xx______x__x = Decode("chDNJDX*(7*N\t\u0001\u0001\u0019ðïéèðÔÙÃÞ\u00A0½¸¸«\u0082\u0084\u0087\u008Fpec", "");
        private static readonly string ___x___x__xxx_____xx__x_ = Decode("[@\\&\"<02\0\u000F\u0002V\u0011éùñèÇÑÀØÌ±ª¼¨\u0082\u008D\u0098\u009E\u0094qic{FM", "");
        /// <summary>
        /// Key whose stored value is read back as int and cast to an enum by
        /// _x_x_xx__x__xxxxx_x___.
        /// </summary>
        private static readonly string _x__x__x__x_xxx_x_x_xxx = Decode("üáÿÇÍÝÓÓ§®¡÷\u008E\u0088\u009A\u0090\u008FasbvRSHZN.+%", "");
        private static readonly string __x_xxxxxx_x__xxx___xx_x = Decode("", "\u0097\u0002þÌÅÊ");
        private static readonly string _xx_x_x__x___x__xx____xx = Decode("\u0097\u009C\u0090\u009AaywwCB]\u001BR,>4+:\u001E\u001D\u001B\töùñðûËÙÞØ¤º©¹²\u0090\u008E\u0080", "");
        private static readonly string ___xx__xx_x______x_x_ = Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0096oskfy[Z^JK%\":-\u0007\u001B\u0004\u0003\u0011æãþ÷ÎÆÂ×Ï¯", "");
        private static readonly string __x___xx____xx___x_ = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õmee}lCUDT0=88,\u000C\u0016\u001C\u0014õéãäèÈÎÁ", "lxl]öø7,");
        private static readonly string _xx_x_xx___x_x_xx_x___xx = Decode("", "\u009C\u001Bµ\\ZÛ0");
        private static readonly string _xxx_x___x_xxxxxx____ = Decode("", "WA4û\"\u001CÅóè");
        /// <summary>
        /// Key behind the one property whose writes update two statics at once.
        /// </summary>
        private static readonly string _xxx_xxxxx_xx_____x_ = Decode("ñúêðøÖÎÜÚ¥´à´²\u008A\u0087\u0090\u008Ced{goLX", "\u001E1±\u0080Ö.");
        private static readonly string ____xxx_____x__x__ = Decode("", "H®b|µÒ\u0015£Ç\u001Dn");
        private static readonly string _xxx_x_x___xx________x_x = Decode("ajz@HF^,*5$p\u000B\u0003\u0007\u001FòááõñÑÏ×Í©³¢°³\u008D\u008F\u0089\u0088ouz", "Uï\u009F,Þ£\u009EN¢ÅWGýÒ±");
        private static readonly string __xxxxxxxx_xx_xxxxx_____ = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u0010êøöéÈÆÌÚÈ\u00A0®¾¸\u0082\u0082\u0082\u009A\u0092asbvRS", "\u000B)üøVniÅ\u0001¨Ó\u000B¡");
        private static readonly string _x_x_x_xx_xxx__x_xx_xx = Decode("ãèÄÎÊÄØª¨·ªÎ\u0089\u0081\u0081\u0099wb|zLRJP]7>0;7\u000B\u0008\u001A\u000FñæþòæÕÃÁÎ", "");
        private static readonly string __xx__x_____xx__xxxxx__x = Decode("\u000E÷éõÿÓÍÁÕØ·å¼¶\u0094\u0082\u009D\u009C\u0092ggg}EKG[W0+?<2\u0003\u0003\0\u0012íçãøðÀÔÃÕ³¼", "");
        private static readonly string ___xxx____x_xx_x_____x_ = Decode("tyw\u007FEUK[_&9\u007F60\u0012\u0008\u0007\u0012ìêüâúÀØÚÎ\u00AD\u00AD", "\u0088Ä\u0088.");
        private static readonly string _x_x_x__xxxxx_x___x___xx = Decode("QZJPX6.<:\u0005\u0014@\u001B\u0013÷ïâññÅÁÁß§\u0085±µ»\u0089", "®=\u0090¤Öõ±5D");
        private static readonly string ___x___xxxx_xx_x_x_xxx_ = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðhb`~QEYYU6)??\u0002\u001C\u000E\u0012\u0017åè÷÷ÔÓËÍÈ", "Òú\u0091R");
        private static readonly string _x__x_xx___xx_x_x_x____x = Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&ayiAXAQ/0'63\r", "+ÒqKÇU£");
        private static readonly string ___xxx__xxx__xxx__x = Decode("", "u>\u009Boz\u0091");
        private static readonly string _x_x_xx_xxxxx_xx__xx_xx_ = Decode("K0,62,\0\u0002\u0010\u001Fò¦áùéÁØÛ×£«»±¹\u008E\u008B\u0081\u0088ecb|rHY", "");
        private static readonly string __x_x____x_xx____xx__x_ = Decode("¶¿±½\u0087\u009B\u0095\u0099\u009Dc~:uM]UDW+/?/\u0005\r\r\u0017\u001Eïçû÷ËÔ", "");
        private static readonly string ___x_xx_x__x_x__xxx_xxxx = Decode("{`|FB\\PR /\"v1\t\u0019\u0011\u0008ëçóûëÁÉÆÔ\u00AD¡¡½¸\u0080\u0086\u0097\u0097ua`xn", "æZâæ¼ò\u0097\u008CyÌ\u0080È[òy");
        private static readonly string __xxx_x_xx__x__xxx___x_x = Decode("", "");
        private static readonly string _____x_xxxxx__xx___x__x_ = Decode("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u0093jxviN][ZT*.0+\u0001\u000E\0\u0019\u0015íáâ", "ò\u008BÑY^\u0099.");
        private static readonly string __xxxxxxxxx____xx__xx = Decode("\"+\u0005\u0001\u000B\u0007\u0019íéôë±ÈÂÀÞ±¼¾³»\u0097\u0080\u009A\u0094gg\u007Fy|WMZT-!!=.", "");
        private static readonly string _x__x_x_xx_x_x_x_x_x_x__ = Decode("¸½³»\u0081\u0099\u0097\u0097bm|8mVND\\.39<8\u000C\u001D\u0010\u0016\u001BéÿäóÃÇ", "");
        private static readonly string ____x_x_xx_xxxxxx_xxxxx_ = Decode("bkEAKGY-)4+q\u0016\u001F\u0011\rççäøìÕÄÒÔ©\u00AD®²¸\u0096", "&ä\u000Eø?KÍ\u0012ãM\u001B");
        private static readonly string __x__xx_xx___xx_x_xxxx = Decode("ajz@HF^,*5$p\u0016\u0001\u0012\u0008õùúùéÁØ", "");
        private static readonly string _______x_x_x_xxx_x____xx = Decode("", "");
        private static readonly string __xxx_x__x__x_x___x__x_x = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òlbv|NHZPO03\",:\u000B\u0019\u0015\u001Cñ", "¬\u0081\nw");
        private static readonly string ___x____x__x_xxx__xxxx_ = Decode("zc}yC_QU!,#y6\u000C\u0008\u0016\u0014îüêåîÝØÆÜ\u00AD³¯²¯\u0094\u0082\u0094\u0096t~~|rD", "¥nÌ)n;P");
        private static readonly string _x_x__xx_x_x_xx____x___ = Decode("", "\"\u008Aé#mï");
        private static readonly string __xx_x_xxx_x_x____x_x__ = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u000BöéæôÅÍÝÅÞ«¹·¿\u008F\u0095\u0087\u0081\u009DhbqjTFI", ")\u0018¡G»\u0094");
        private static readonly string _x___xxx_xx_xxx_____x = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0VD\\M-!!=)\u0005\u0019\u0015\u001Cô÷áåéÓÝØÖÛ©º", "");
        private static readonly string _xxx_xx_xxx_x_____x_x__x = Decode("", "");
        private static readonly string _x____x_xxxxxx__x_xx_x__ = Decode("\u0008\rãëñéÇÇÓÒÍë¤º½\u0089\u0084\u0086\u0091\u0095q`ztD[@XU+=7+", ")\u009ADpÁ");
        private static readonly string _x__xx___xx__x______xx_x = Decode("puksyQO_[Z5c:4\u0016\u000C\u0003\u001B\u001Füãæî", "4áozI\u0018\u0097=");
        private static readonly string __x_x_xxxx__x_x__x__x_x_ = Decode("^GY%/#=1\u0005\u0008\u0007Uíùõùî×ÃÃß³¼¦³®\u008B\u0085\u0093\u009AuaysiLDG^(3-95\0\u0001", "0¯XõaÞotx\u008Fºj");
        private static readonly string ___xxx__x_x__xx_xx__x_xx = Decode("`e{CIA_/+*%s\u0005\u001E\u0006\u0016ðëïìñÆÎØÙ", "E\u001B\"\u008D-ª");
        private static readonly string __xxx_x_x____xx_x__xxx_ = Decode("", "Øt\u008D\u0087ÁÉ`ªÀÐ\u0005×Ì#");
        private static readonly string __x_____xxxxx_x__x_xx_xx = Decode("SXT^Z4(:8\u0007\u001A^\u0012\u0013äåÿûÏÌßÞÒª®¼¬\u008D\u0085\u008B\u0087\u008Eah}~NNZ\\S-", "}ñÞÔ");
        private static readonly string _x___x_____x___xxx_x__x = Decode("\u008Cvnt|RB@VY0d86,\u0003\u001F\0\u0017ëçûâîÊÂÖÂµº®µ©\u0087\u0083\u009B\u0095e|gyhCCF", "2\u0005©\u001Cý|D");
        /// <summary>
        /// Key for ___x_xxx__x___x__xxxx_x_, whose initial value is true.
        /// </summary>
        private static readonly string __xx_xxx_xxxxx__xxxxxx_x = Decode("tyw\u007FEUK[_&9\u007F06\u0002\u0008\u0004\tëÿñãûÇÍÐÑ\u00AD¡¡½®", "Ã½à¡ÄºNÅï¸");
     }
}
