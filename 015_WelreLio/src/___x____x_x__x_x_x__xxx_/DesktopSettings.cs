/*
 * Exposes a large set of named options as typed properties; each getter forwards to an inherited
 * generic lookup and each setter to an inherited store call, both keyed by a private static
 * string. The key strings are built once, at type initialization, by running pairs of literals
 * through Decode. An overridden initialization method pairs every key with an initial value, then
 * migrates one older boolean entry into ChoiceOption1 and copies a static value into TextOption11.
 * Most properties only forward, but a few add logic. ValidatedDate runs an external check and
 * caches the last date that passed. FeatureOption and FlagOption14 are gated by static flags held
 * elsewhere. IdSetOption round-trips a set through JSON, and the list-entry methods keep a lazily
 * loaded in-memory list that they write back whole.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CoreFx.System.Drawing;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    /// <summary>
    /// Each getter names its type as the generic argument of the lookup, so the value held under a
    /// key must be readable as that type. A property whose type changes needs its default in the
    /// initialization method changed to match.
    /// </summary>
    public class DesktopSettings : _xx_xx_x__xx______x____x._xx___xx____xx__xxxx_x {

        /// <summary>
        /// In-memory copy of the list held under ListEntriesKey. It stays null until HasListEntry
        /// first runs and is never reloaded afterwards, so entries written under that key by other
        /// code are not seen once it is filled.
        /// </summary>
        private List<string> listEntries;

        /// <summary>
        /// Like most properties here, this one does no checking of its own: null or empty strings
        /// go straight to the store call, and what an absent key yields is decided by the inherited
        /// lookup.
        /// </summary>
        public string TextOption1 {
            get {
                return _____x____x___xx_x___x<string>(TextOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption1Key, value);
            }
        }
        public string TextOption2 {
            get {
                return _____x____x___xx_x___x<string>(TextOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption2Key, value);
            }
        }
        public string TextOption3 {
            get {
                return _____x____x___xx_x___x<string>(TextOption3Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption3Key, value);
            }
        }
        public string TextOption4 {
            get {
                return _____x____x___xx_x___x<string>(TextOption4Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption4Key, value);
            }
        }
        public ___xx__x_x_x_x_x__x_____ ColorOption {
            get {
                return _____x____x___xx_x___x<___xx__x_x_x_x_x__x_____>(ColorOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ColorOptionKey, value);
            }
        }
        public DateTime DateOption1 {
            get {
                return _____x____x___xx_x___x<DateTime>(DateOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(DateOption1Key, value);
            }
        }
        /// <summary>
        /// Besides being a plain option, its current value is one of the inputs of the check in
        /// ValidatedDate.
        /// </summary>
        public Int32 NumberOption1 {
            get {
                return _____x____x___xx_x___x<Int32>(NumberOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(NumberOption1Key, value);
            }
        }

        /// <summary>
        /// Applies a character-wise XOR mask derived from key. Because XOR undoes itself, running
        /// the output through again with the same key restores the input. Only key[0] to key[3] are
        /// read; any further characters of key have no effect.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four characters are added as int and the cast to char keeps only the low 16
            // bits, so a sum above 65535 wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            // Worked example: with a seed of 300, position 0 is XORed with 300 % 255 = 45,
            // position 1 with 52 and position 2 with 59. The mask is always 0 to 254, so only the
            // low eight bits of a character change, and the mask pattern repeats every 255
            // positions because 7 × 255 is a multiple of 255.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7)%255));

            return new string(chars);
        }
        
        /// <summary>
        /// Its value is passed to the ValidatedDate check together with NumberOption1 and
        /// KindOption.
        /// </summary>
        public string TextOption5 {
            get {
                return _____x____x___xx_x___x<string>(TextOption5Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption5Key, value);
            }
        }
        /// <summary>
        /// Returns the stored date only if it equals the last date that passed, or if the external
        /// check accepts it together with NumberOption1, KindOption and TextOption5. Otherwise it
        /// returns DateTime.MinValue, while the stored value itself is left unchanged.
        /// </summary>
        public DateTime ValidatedDate
        {
            get
            {
                var val = _____x____x___xx_x___x<DateTime>(ValidatedDateKey);

                // Shortcut for a date that already passed: the check is skipped, even if any of
                // the other three inputs have changed since then. Because lastValidatedDate starts
                // at MinValue, a stored MinValue, which is also the registered default, is
                // returned here without the check ever running.
                if (val == lastValidatedDate)
                    return val;

                if (_xxxxx_____x_xxxx___x._xx_xx___xxx_xxxxx_xxxxx.______xx_xxxx_xxx___x(val, NumberOption1,
                        KindOption, TextOption5))
                {
                    // Caching the passing date means only the first read of a given date runs the
                    // check. A different stored date runs it again and, if it passes, replaces the
                    // cached one.
                    lastValidatedDate = val;
                    return val;
                }

                // A failed check is not cached, so every later read of the same date repeats the
                // check.
                return DateTime.MinValue;
            }
            set
            {
                // Writing does not touch lastValidatedDate; a newly written date is checked on its
                // next read.
                __xx_xxx_xx_x_x_xx___x(ValidatedDateKey, value);
            }
        }

        public DateTime DateOption2 {
            get {
                return _____x____x___xx_x___x<DateTime>(DateOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(DateOption2Key, value);
            }
        }
        /// <summary>
        /// Also one of the inputs of the ValidatedDate check, read fresh on every uncached read of
        /// that property.
        /// </summary>
        public _xxx__xx_x__xx______x_ KindOption {
            get {
                return _____x____x___xx_x___x<_xxx__xx_x__xx______x_>(KindOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(KindOptionKey, value);
            }
        }
        public string TextOption6 {
            get {
                return _____x____x___xx_x___x<string>(TextOption6Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption6Key, value);
            }
        }
        /// <summary>
        /// Like the other three version options, this defaults to null in the initialization
        /// method, so callers have to handle a null Version.
        /// </summary>
        public Version VersionOption1 {
            get {
                return _____x____x___xx_x___x<Version>(VersionOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(VersionOption1Key, value);
            }
        }
        public Version VersionOption2 {
            get {
                return _____x____x___xx_x___x<Version>(VersionOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(VersionOption2Key, value);
            }
        }
        public Version VersionOption3 {
            get {
                return _____x____x___xx_x___x<Version>(VersionOption3Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(VersionOption3Key, value);
            }
        }
        public Version VersionOption4 {
            get {
                return _____x____x___xx_x___x<Version>(VersionOption4Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(VersionOption4Key, value);
            }
        }
        public string TextOption7 {
            get {
                return _____x____x___xx_x___x<string>(TextOption7Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption7Key, value);
            }
        }
        /// <summary>
        /// Held as a compact JSON string rather than as a set. Each get deserializes a new set, so
        /// adding to or removing from the returned set changes nothing stored; the caller has to
        /// assign the changed set back.
        /// </summary>
        public HashSet<Guid> IdSetOption {
            get {
                var val = JsonConvert.DeserializeObject<HashSet<Guid>>(_____x____x___xx_x___x<string>(IdSetOptionKey));

                // A null result from deserialization is replaced by a new empty set, so this
                // getter never hands back null.
                if (val != null)
                    return val;

                return new HashSet<Guid>();
            }
            set {
                // Null is written as an empty string, which is also the default registered for
                // this key.
                var val = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);

                __xx_xxx_xx_x_x_xx___x(IdSetOptionKey, val);
            }
        }

        public string TextOption8 {
            get {
                return _____x____x___xx_x___x<string>(TextOption8Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption8Key, value);
            }
        }
        public string TextOption9 {
            get {
                return _____x____x___xx_x___x<string>(TextOption9Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption9Key, value);
            }
        }
        public string TextOption10 {
            get {
                return _____x____x___xx_x___x<string>(TextOption10Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption10Key, value);
            }
        }
        public string TextOption11 {
            get {
                return _____x____x___xx_x___x<string>(TextOption11Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(TextOption11Key, value);
            }
        }
        /// <summary>
        /// Returns whatever list the lookup yields, with a registered default of null. Unlike
        /// IdSetOption and HasListEntry, there is no fallback to an empty list, so callers must
        /// check for null.
        /// </summary>
        public List<_x__xxxx__x_x_x_xxx_____> ItemListOption1 {
            get {
                return _____x____x___xx_x___x<List<_x__xxxx__x_x_x_xxx_____>>(ItemListOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ItemListOption1Key, value);
            }
        }
        public Int32 NumberOption2 {
            get {
                return _____x____x___xx_x___x<Int32>(NumberOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(NumberOption2Key, value);
            }
        }
        public List<_xx_xx_x__xx______x____x._xx_xx_____x_xxxxx_x__x_> ItemListOption2 {
            get {
                return _____x____x___xx_x___x<List<_xx_xx_x__xx______x____x._xx_xx_____x_xxxxx_x__x_>>(ItemListOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ItemListOption2Key, value);
            }
        }
        public double DecimalOption {
            get {
                return _____x____x___xx_x___x<double>(DecimalOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(DecimalOptionKey, value);
            }
        }
        public Guid IdOption {
            get {
                return _____x____x___xx_x___x<Guid>(IdOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(IdOptionKey, value);
            }
        }
        public ___x_xx__x_xxx_xxxx__x StyleOption {
            get {
                return _____x____x___xx_x___x<___x_xx__x_xxx_xxxx__x>(StyleOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(StyleOptionKey, value);
            }
        }
        public float ScaleOption {
            get {
                return _____x____x___xx_x___x<float>(ScaleOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ScaleOptionKey, value);
            }
        }
        public bool FlagOption1 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption1Key, value);
            }
        }
        public bool FlagOption2 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption2Key, value);
            }
        }
        public bool FlagOption3 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption3Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption3Key, value);
            }
        }
        public bool FlagOption4 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption4Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption4Key, value);
            }
        }
        public bool FlagOption5 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption5Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption5Key, value);
            }
        }

        public bool FlagOption6 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption6Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption6Key, value);
            }
        }

        public bool FlagOption7 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption7Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption7Key, value);
            }
        }

        public bool FlagOption8 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption8Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption8Key, value);
            }
        }

        public int NumberOption3 {
            get {
                return _____x____x___xx_x___x<int>(NumberOption3Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(NumberOption3Key, value);
            }
        }

        public bool FlagOption9 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption9Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption9Key, value);
            }
        }

        public bool FlagOption10 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption10Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption10Key, value);
            }
        }

        public bool FlagOption11 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption11Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption11Key, value);
            }
        }

        public bool FlagOption12 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption12Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption12Key, value);
            }
        }

        public bool FlagOption13 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption13Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption13Key, value);
            }
        }

        /// <summary>
        /// While the static flag tested here is set, reads return false whatever is stored, even
        /// though the registered default is true. Writes still store the value, and it becomes
        /// visible again once that flag is cleared.
        /// </summary>
        public bool FlagOption14 {
            get {
                if (_xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx) 
                    return false;

                return _____x____x___xx_x___x<bool>(FlagOption14Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption14Key, value);
            }
        }

        public bool FlagOption15 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption15Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption15Key, value);
            }
        }

        public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___ ChoiceOption1 {
            get {
                return _____x____x___xx_x___x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___>(ChoiceOption1Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ChoiceOption1Key, value);
            }
        }

        public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x ChoiceOption2 {
            get
            {
                return _____x____x___xx_x___x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x>(ChoiceOption2Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ChoiceOption2Key, value);
            }
        }

        /// <summary>
        /// The effective value is the stored flag AND a static capability flag, so it reads false
        /// whenever the capability flag is false, regardless of what is stored.
        /// </summary>
        public bool FeatureOption {
            get {
                return _____x____x___xx_x___x<bool>(_x__xx___xxx__xx___xxxx_) && _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
            }
            set
            {
                // The comparison is against the effective value, not the stored one. With the
                // capability flag false the getter reads false, so assigning false returns here
                // and assigning true falls into the branch below; the stored value cannot change
                // while that flag is off.
                if (value == FeatureOption)
                    return;

                // Turning the option on without the capability calls an external method with two
                // texts fetched through GetText. It then returns before storing anything, so the
                // stored value stays as it was.
                if (!_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_ && value)
                {
                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                        _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "zh\x9A×®ô¡bZ"), 0, false),
                        _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("tK%\"\u000B15\u0017\u0003\u001E\u0016QÕýñ÷ÎÊØÒÝ®¥½½¨\u0086¿\u0084\u0092", ""), 0, false)
                    );

                    return;
                }

                // Reached only when the new value differs from the effective one and, for true,
                // the capability flag is set.
                __xx_xxx_xx_x_x_xx___x(_x__xx___xxx__xx___xxxx_, value);
            }
        }
        public _xx_xx_x__xx______x____x.__x_xx_x__xx_x__x_x___xx ModeOption {
            get {
                return _____x____x___xx_x___x<_xx_xx_x__xx______x____x.__x_xx_x__xx_x__x_x___xx>(ModeOptionKey);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(ModeOptionKey, value);
            }
        }
        public bool FlagOption16 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption16Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption16Key, value);
            }
        }
        public bool FlagOption17 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption17Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption17Key, value);
            }
        }
        public bool FlagOption18 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption18Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption18Key, value);
            }
        }
        public bool FlagOption19 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption19Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption19Key, value);
            }
        }
        public bool FlagOption20 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption20Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption20Key, value);
                // Besides storing the value, the setter copies it onto a member of Platform. Only
                // assignments through this setter do that; this class does not push the registered
                // default of true, or a value read back later, to that member.
                _xxxxx_____x_xxxx___x.Platform._x__x___x_x_x__xx______ = value;
            }
        }
        public bool FlagOption21 {
            get {
                return _____x____x___xx_x___x<bool>(FlagOption21Key);
            }
            set {
                __xx_xxx_xx_x_x_xx___x(FlagOption21Key, value);
            }
        }
        public bool FlagOption22 {
            get
            {
                return _____x____x___xx_x___x<bool>(FlagOption22Key);
            }
            set
            {
                // Comparing with the current value first skips the store call when nothing
                // changes; FlagOption23 and FlagOption24 follow the same pattern.
                if (FlagOption22 == value)
                    return;

                __xx_xxx_xx_x_x_xx___x(FlagOption22Key, value);
            }
        }
        public bool FlagOption23 {
            get
            {
                return _____x____x___xx_x___x<bool>(FlagOption23Key);
            }
            set
            {
                if (FlagOption23 == value)
                    return;

                __xx_xxx_xx_x_x_xx___x(FlagOption23Key, value);
            }
        }
        public bool FlagOption24 {
            get
            {
                return _____x____x___xx_x___x<bool>(FlagOption24Key);
            }
            set
            {
                if (FlagOption24 == value)
                    return;

                __xx_xxx_xx_x_x_xx___x(FlagOption24Key, value);
            }
        }

        /// <summary>
        /// Adds or removes one entry so that its presence matches present, then writes the whole
        /// list back under ListEntriesKey. Adding an entry that is already there, or removing one
        /// that is not, does nothing and makes no store call, so this method never adds duplicates.
        /// </summary>
        public void SetListEntry(string entry, bool present) {
            // HasListEntry runs before any Add or Remove in both branches. When present is true it
            // runs in the first condition; when false, the && short-circuits and the else-if calls
            // it. So listEntries is loaded and non-null by the time it is modified.
            if (present && !HasListEntry(entry)) {
                listEntries.Add(entry);
                __xx_xxx_xx_x_x_xx___x(ListEntriesKey, listEntries);
            }
            else if (!present && HasListEntry(entry)) {
                // List.Remove drops only the first match, which is enough because additions
                // through this method never create a second copy.
                listEntries.Remove(entry);
                __xx_xxx_xx_x_x_xx___x(ListEntriesKey, listEntries);
            }
        }

        /// <summary>
        /// Loads the stored list on first use and caches it in listEntries. Matching uses
        /// List.Contains, which for strings is an ordinal, case-sensitive comparison, so entries
        /// differing only in case count as different.
        /// </summary>
        public bool HasListEntry(string entry) {
            if (listEntries == null) {
                listEntries = _____x____x___xx_x___x<List<string>>(ListEntriesKey);
                // A null from the lookup becomes an empty list, so SetListEntry can always modify
                // listEntries. This empty list is not stored until SetListEntry changes it.
                if (listEntries == null) {
                    listEntries = new List<string>();

                }
            }
            return listEntries.Contains(entry);
        }

        /// <summary>
        /// Last date that passed the check in ValidatedDate. It is per instance, so each
        /// DesktopSettings object runs its own first check, and it starts at MinValue.
        /// </summary>
        private DateTime lastValidatedDate = DateTime.MinValue;

        /// <summary>
        /// Reads and writes go through the base class, which receives the connection manager here.
        /// Apart from listEntries and lastValidatedDate, the class keeps no state of its own.
        /// </summary>
        public DesktopSettings(_xx_xx_x__xx______x____x._xx___x_xxx___x__xxx___x.IClientDataConnectionManager connectionManager) : base(connectionManager) {
        }

        /// <summary>
        /// Calls the base version first, then pairs every key with an initial value through two
        /// inherited calls. It then migrates the legacy flag and finally copies a static value into
        /// TextOption11. The migration comes after the ChoiceOption1 default, so its assignment is
        /// the later write to that key.
        /// </summary>
        protected override void _xxx__xxxxx_x_x_xx__() {
            base._xxx__xxxxx_x_x_xx__();

            __x__xxx_xxxx__xx__xxx_x<string>(TextOption1Key, "");
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption2Key, "");
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption3Key, "");
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption4Key, "");
            ___x___xx_x__xxxxx_xx_x_<___xx__x_x_x_x_x__x_____>(ColorOptionKey, ___xx__x_x_x_x_x__x_____._xx__x_x__xx_xx___x_x_xx);
            ___x___xx_x__xxxxx_xx_x_<DateTime>(DateOption1Key, DateTime.MinValue);
            ___x___xx_x__xxxxx_xx_x_<int>(NumberOption1Key, 0);
            ___x___xx_x__xxxxx_xx_x_<DateTime>(ValidatedDateKey, DateTime.MinValue);
            ___x___xx_x__xxxxx_xx_x_<DateTime>(DateOption2Key, DateTime.MinValue);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption5Key, "");
            __x__xxx_xxxx__xx__xxx_x<Version>(VersionOption1Key, null);
            __x__xxx_xxxx__xx__xxx_x<Version>(VersionOption2Key, null);
            __x__xxx_xxxx__xx__xxx_x<Version>(VersionOption3Key, null);
            __x__xxx_xxxx__xx__xxx_x<Version>(VersionOption4Key, null);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption7Key, __xxx_xxxx_xx__x_x__xxx.Default.ToString());
            __x__xxx_xxxx__xx__xxx_x<string>(IdSetOptionKey, "");
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption8Key, null);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption9Key, null);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption11Key, null);
            __x__xxx_xxxx__xx__xxx_x<List<_x__xxxx__x_x_x_xxx_____>>(ItemListOption1Key, null);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption10Key, null);
            ___x___xx_x__xxxxx_xx_x_<int>(NumberOption2Key, 0);
            __x__xxx_xxxx__xx__xxx_x<List<_xx_xx_x__xx______x____x._xx_xx_____x_xxxxx_x__x_>>(ItemListOption2Key, _xx_xx_x__xx______x____x._xx_xx_____x_xxxxx_x__x_._x___x_xx__x_xxxxx__xxx);
            ___x___xx_x__xxxxx_xx_x_<double>(DecimalOptionKey, -1d);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption8Key, false);
            ___x___xx_x__xxxxx_xx_x_<Guid>(IdOptionKey, _xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__);
            ___x___xx_x__xxxxx_xx_x_<___x_xx__x_xxx_xxxx__x>(StyleOptionKey, ___x_xx__x_xxx_xxxx__x._x_xx_xxx_x__xxxx__x___);
            ___x___xx_x__xxxxx_xx_x_<float>(ScaleOptionKey, 1f);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption6Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption7Key, false);
            ___x___xx_x__xxxxx_xx_x_<int>(NumberOption3Key, 0);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption9Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption10Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption11Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption1Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption2Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption4Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption5Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption13Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption15Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption14Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption12Key, false);
            // This key holds the stored half of FeatureOption. Its default of true still reads as
            // false while the capability flag tested in that getter is false.
            ___x___xx_x__xxxxx_xx_x_<bool>(_x__xx___xxx__xx___xxxx_, true);
            ___x___xx_x__xxxxx_xx_x_<_xx_xx_x__xx______x____x.__x_xx_x__xx_x__x_x___xx>(ModeOptionKey, default(_xx_xx_x__xx______x____x.__x_xx_x__xx_x__x_x___xx));
            ___x___xx_x__xxxxx_xx_x_<_xxx__xx_x__xx______x_>(KindOptionKey, _xxx__xx_x__xx______x_.Default);
            __x__xxx_xxxx__xx__xxx_x<string>(TextOption6Key, "");
            ___x___xx_x__xxxxx_xx_x_<_x__xx__x__x_x___xx_x___>(ChoiceOption1Key, _x__xx__x__x_x___xx_x___.Ask);
            ___x___xx_x__xxxxx_xx_x_<_x_xxx_x__xx__xxx___x>(ChoiceOption2Key, _x_xxx_x__xx__xxx___x.Default);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption16Key, false);
            // The default is a fresh empty list; HasListEntry also falls back to an empty list if
            // the lookup yields null.
            __x__xxx_xxxx__xx__xxx_x<List<string>>(ListEntriesKey, new List<string>());
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption17Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption18Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption3Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption19Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption20Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption21Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption22Key, false);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption23Key, true);
            ___x___xx_x__xxxxx_xx_x_<bool>(FlagOption24Key, false);

            bool legacyValue;
            // The out-parameter call reports whether a value exists under the legacy key, and only
            // then is it migrated. Example: a stored true becomes Always and false becomes Never.
            // With no legacy value, ChoiceOption1 keeps its registered default, Ask.
            if (__x____xxxxx_x____xxxx_x<bool>(LegacyFlagKey, out legacyValue)) {
                var migrated = legacyValue ? _x__xx__x__x_x___xx_x___.Always : _x__xx__x__x_x___xx_x___.Never;
                // The legacy key is removed before the assignment, so a later run finds no legacy
                // value and does not migrate again over a choice made since.
                _x__xx_xxx___x_xxxx___(LegacyFlagKey);
                ChoiceOption1 = migrated;
            }

            // Runs on every initialization, so a non-null static value overwrites whatever
            // TextOption11 held. When the static value is null, TextOption11 keeps its stored
            // value or its null default.
            if (_____x_x__x_xx_x_xxx___._x_xxxx_____xx__xxx_ != null) {
                TextOption11 = _____x_x__x_xx_x_xxx___._x_xxxx_____xx__xxx_;
            }
        }

        /// <summary>
        /// Key strings for every property, each built once during type initialization by Decode
        /// from a pair of literals. Changing either literal of a pair changes the resulting key,
        /// and values held under the old key are then no longer found by the property.
        /// </summary>
        private static readonly string ColorOptionKey = Decode("°\x85\x82\x9C\x8Ehfkyj\nI]L.#=", "");

        private static readonly string TextOption1Key = Decode("¸»°\u0088Ã\u0097\u009Awovwm_", "\u0004ÌP°QÏ\u0094\\Öà\u00906¶");

        private static readonly string TextOption2Key = Decode("", ",IÒÚÑnEèxå");

        private static readonly string TextOption3Key = Decode("", "?æ2\x12I)V}#ä");

        private static readonly string TextOption4Key = Decode("", "\u001Bè\u009BöïG\u0001#(B");

        private static readonly string DateOption1Key = Decode("txkwiA\u0005^X33-=9\0\u0001", "Ü\u001Dæ ");

        private static readonly string VersionOption1Key = Decode("vzuykC\u0003D^,-999\u0010\u001C\u0017\u001Bõíùóï×ÂÝ×", "(¯ý-\u008B\u008A6,×©");

        private static readonly string VersionOption2Key = Decode("²¾±½\u0097\u008Fß\u0091giagyUOCKV)#", "\u0095bo`º\u000EzÝ");

        private static readonly string VersionOption3Key = Decode("", "ÚÃÕÆÈ¤«§¥Ú\x8AÔÐ¥");

        private static readonly string VersionOption4Key = Decode("akFHDR\u0010)- .\u0017\r\u001D\u0005\u0014ëåçéÄÆÚÐØ·¥", "¡\u0094G\u0096½kè");

        private static readonly string TextOption7Key = Decode("", "¢Áû¿ÁÉû¹ÚÒ\x9Eà");

        /// <summary>
        /// Its value is JSON text, read and written only through IdSetOption.
        /// </summary>
        private static readonly string IdSetOptionKey = Decode("öúõùëÃ\u0083ÝÜ¬¦¢²¬\u0080\u008F\u009C\u0097ol~s{AZVH2! 8;\u000B\u0019\u0010\u000Báîàæ", "");

        private static readonly string ItemListOption1Key = Decode(".&-\u0008\u0002\u0011\u0018ôîáû²ÐÞÐÌÚ", "");

        private static readonly string TextOption8Key = Decode("ÂÚÁÔÖ¥¬\u00A0²\u008D\u0087Þ\u0092\u0086vbfoRHD_", "¢\u009C¨»«¥\\Hr\u009Bàê");

        private static readonly string TextOption9Key = Decode("", "/\x0B \x87\x93X ");

        private static readonly string TextOption11Key = Decode("", "³±\u0013/¬÷Ê\u0097");

        private static readonly string TextOption10Key = Decode("CZ.% 6.\0\x1E]\x16àûûåøÈÎÑÍ¥£¨º°\x87\x8F\x83", "Psæ\x89ÆÃëÛ_þô\x1Bæüè¿ù");

        private static readonly string ItemListOption2Key = Decode("ozD^QZ0*8y-\0\r\u0001\u0019éíáñôÊÎÀÜ£¨¼±¯", "©¤5\u0094àtjù\u0006");

        private static readonly string NumberOption2Key = Decode("", "ÜÇdÔ\u0004¹|");

        private static readonly string DecimalOptionKey = Decode("ÊÌÍÔ·½þ´±\u008B\u0098\u0096\u0094vz`{wQXVH", "\u0096IzL~ÃAì[²f");

        private static readonly string IdOptionKey = Decode("´¬\u0093\u0086\u0098\u009Basgzr\rFPKK3>1)\u000B\r", "_GäJ\u0093gR\u0003Ø");

        private static readonly string StyleOptionKey = Decode("íÀÍÄÐ¥°«§ò\u0090\u0089\u0090\u0094ejaqy", "v\u0011SÂ&\u0090");

        private static readonly string ScaleOptionKey = Decode("", ")¿NeÊµ\u001Dî¦ê\u001E");

        private static readonly string FlagOption9Key = Decode("", "¼ÕÓëò\x8E");

        private static readonly string FlagOption10Key = Decode("iRBHPN&$2=,H\u000E\u001B\u0015öìþãî×ÉÅÓ¤¿¼°²\u0096\u0098\u0097\u0098skg", "Ôä\u007Fßsä");

        private static readonly string FlagOption11Key = Decode("", "Ç\x93Ý\x7F\x90Û©ðö");

        private static readonly string FlagOption1Key = Decode("°µ«³¹\u0091\u008F\u009F\u009Bet fwJZPMK.(:/\u000B\n\u0011\u0003\u0017êâàùÓÍÊØ", "çn^\u000CKS\u008B\u009D");

        private static readonly string FlagOption4Key = Decode("ãèÄÎÊÄØª¨·ªÎ\u008E\u009D\u0096\u008Eajf|TOA@[+>51>\n\u0002\u0013\u001EúùñùúÀÈ", "");

        private static readonly string FlagOption5Key = Decode("L1/7=-\x03\x03\x17\x1Eñ§ùäêÍÃÆÝ©¼¿¤²\x94\x8E\x80\x8Dhm|rtEG]^%?>42\x07\x0F\x15", "1\x06L¸É\x86î");

        private static readonly string FlagOption12Key = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u0093\u008Duil~pAEF]%3/<0\u0010\u001D\u0019\u001D\u0011éýñõËÇ×", "ú\u00837èM¼\u000B");

        private static readonly string FlagOption8Key = Decode("", "{tJ(Óvñ\x96áé");

        private static readonly string FlagOption13Key = Decode("DI'/5%;\x0B\x0F\x16\t¯íâôøÀÏ×Ý¢µ¡¢¯\x86\x98", "");

        private static readonly string FlagOption19Key = Decode("\u0081\u008AeakgyMITK\u00115%;,\u0003\n\u0013\u0018\u000BëøàõÏÊÝ×Ôª¸¾°\u0093\u0093", "ßÏRïÌÇ\u000EÈ");

        private static readonly string FlagOption15Key = Decode("±ºª°¸\u0096\u008E\u009C\u009Ad{!~t@NpK!. \u001B=\u000E\u000F8\u0016+çï", "pO\u0098iR1\u0012{\\P");

        private static readonly string FlagOption14Key = Decode("\u0010\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ÑÖ\u00A0¬´³»\u0081\u008D\u0087\u008Ecjxz{KXCH$>&3*", "¦/ã¦¤J\u0005*");

        private static readonly string ChoiceOption1Key = Decode("", "");

        private static readonly string FlagOption6Key = Decode("õþöüÄÚÊØÞ¡¸üª\u0088\u0088\u0099\u0081\u0095tjfjTF\\AI3", "$\u008Bqd\u0099Øæ");

        private static readonly string FlagOption7Key = Decode("\u0081\u008AeakgyMITK\u001128&5\r\u000F\u0016\0\u001AöûòèÏÁÁÑ", "");

        private static readonly string NumberOption3Key = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u008Eky~bsGIA", "");

        private static readonly string FlagOption2Key = Decode("ñúêðøÖÎÜÚ¥´à¦´\u008C\u009D\u0090\u008Ctfm}qFDEOW##:4\u0016\u000C\u0003\u001E\ràáãîØ", "7æ\u0087Û.h");

        private static readonly string ModeOptionKey = Decode("", "U´Õe\u0016\u0092ñq");

        private static readonly string FlagOption16Key = Decode("\u0008\rãëñéÇÇÓÒÍë¹\u00A0¿\u0082\u009D\u009C\u0082\u0092havtT[", "ñÜë½ûã%ÅISñ");

        /// <summary>
        /// Key for the list that HasListEntry loads and SetListEntry writes back whole.
        /// </summary>
        private static readonly string ListEntriesKey = Decode("", "F+kïxÆ#\u0004");

        private static readonly string FlagOption17Key = Decode("\tòâèðîÆÄÒÝÌè¬¡¯\u008D\u009C\u0080\u0093\u009FrhwsGJ[", ")\u0005Ów");

        private static readonly string FlagOption18Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0094\u0089pdgiDFZPZ1/471\n\u0014", "\u0018Y]Ò;M\u0019§¨Dç");

        private static readonly string FlagOption3Key = Decode("CH$.*$8\n\u0008\u0017\n®óáàÿËÏÂÙÌ«¢¡¨\u0087\u008C\u0086\u0092\u0090r~", "N\u00931 D\u0080»|âuè\u0090få");

        private static readonly string FlagOption20Key = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0FC]I$:938\n\u000E\0\u001Eù", "\u009FÅ.=xO=\\@Á§");

        private static readonly string ChoiceOption2Key = Decode("\u008Ethr~PL^T[6b!?\u0011\u0007\u001D\u0002\u000EëùæöÒÃËÇ", "1[\u0003o\u0018");

        private static readonly string FlagOption21Key = Decode("bkEAKGY-)4+q\u0002\u0004\u0007\u001Aàåõÿÿ×ÈÄÛ³\u00AD½³³\u0080\u008E\u0080\u0090oo", "");

        private static readonly string FlagOption22Key = Decode("", "®\u0099;Ä\u000F");

        private static readonly string FlagOption23Key = Decode("|a\x7FGM]SS'.!w\x13\x1E\x00\x16\x13íëáèóÏÎÕÏ«¦¾²¦\x8C\x98", "");

        private static readonly string FlagOption24Key = Decode("Üíüð×ýñµ¶ÿêñûþýúìÖÔ×·±¹ãä¼¨ÖÖÊÉ×ÜÆ«««×ÀÈ×Ë¿çå¼¼Íòåçå×Î×ÓÙúû¯ûýñâ¿»ÓÇÏ¡¸¥»×äædgdX[ZW/:>>$(×ÙáâäâáÎáàâ¬Ã©®Ã³ºÉçÂÎÕÓßÛÑÑßÞÏß¤ÔÊÖÔ¨óëâ¤ß¿ÀÅÅñÛæáå×¸­§¾Çwy~xilo\\][SXIK;;2×.÷áú×ÖáÒì¿÷·þ¬áÅâ®çÚ¶·¯²¨°¬¤ñßÙð¼¼·é¹¨»®¶Ñ¢¥¢ªÕÝðÖñÏÜÚÏÖÙÖ®¯ì¼¤¯º×ËÛ¨®ÕÆÆóä²ãÆÒårå\x81", "");

        /// <summary>
        /// Read only by the migration in the initialization method, which removes it after moving
        /// its value into ChoiceOption1.
        /// </summary>
        private static readonly string LegacyFlagKey = Decode("âëÅÁËÇÙ\u00AD©´«ñ\u008B\u0082\u0082\u009Eec}}lICPU&", "");

        /// <summary>
        /// This key and the next three hold the inputs of the ValidatedDate check: NumberOption1,
        /// the date itself, TextOption5 and KindOption.
        /// </summary>
        private static readonly string NumberOption1Key = Decode("Ö×ÓūœîÐ¸ÍÁ×éÖÃÝÜÄÁÏÓÌÖÀó¯íÞÈÏàîëÚÒÒÝÐÒæÁÉÍØÐô", "»ÌôÜ");

        private static readonly string ValidatedDateKey = Decode("W\\PZ&846<\x03\x1EZ\x1Eúýâöí", "\x7F¸\x06è");

        private static readonly string TextOption5Key = Decode("puksyQO_[Z5c!+\x06\x08\x04\x12", "\"³ØQ1\x88ìg\x8F\na");

        private static readonly string KindOptionKey = Decode("ûàüÆÂÜÐÒ\xA0¯¢ö«\x9F\x9D\x91", "Y¨a(ÖÙ`M³\x01");

        private static readonly string TextOption6Key = Decode("\\A_'-=33\x07\x0E\x01WíâýæýÄÏ", "");

        private static readonly string DateOption2Key = Decode("enFLTJZ(.1(L\0\x1E\x04\n", "");
    }
}
