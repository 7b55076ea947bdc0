using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio.Model;
using WelreLio.Model.Thoughts;
using WelreLio.Text;
using Ixlerio;
using Ixlerio.Collections;
using Ixlerio.Rendering;
namespace WelreLio.Client.Links;

public class InternalLink
{
    /// <summary>
    /// Decoded once at type load; every serialized link begins with this value and the string
    /// constructor requires it.
    /// </summary>
    public static readonly string Prefix = Decode("\u0017\0JXQ", "");
    public readonly LinkKind Kind;
    public readonly string[] Parameters;
    public bool IsAttachment => Kind == LinkKind.Attachment;
    public LinkStyle Style { get; set; }
    public bool IsCalendarEvent => Kind == LinkKind.CalendarEvent;
    /// <summary>
    /// Parses the first parameter only when the kind matches, so that kind needs at least one
    /// parameter holding a GUID string or Guid.Parse throws.
    /// </summary>
    public Guid? AttachmentId => IsAttachment ? Guid.Parse(Parameters[0]) : null;
    public Guid? CalendarEventId => IsCalendarEvent ? Guid.Parse(Parameters[0]) : null;

    /// <summary>
    /// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
    /// characters.
    /// </summary>
    static string Decode(string text, string key)
    {var seed = (char) (key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; ++i) {
            chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));} return new string(chars);}

    /// <summary>
    /// Each value is stored as its ToString text, and any value containing the decoded forbidden
    /// substring is refused with an exception.
    /// </summary>
    public InternalLink(LinkKind kind, params object[] values)
    {
        Kind = kind;
        Parameters = new string[values.Length];
        for(int index = 0; index < values.Length; ++index)
        {
            Parameters[index] = values[index].ToString();
            if(Parameters[index].Contains(Decode("5", ""))) throw new Exception(Decode("\u0083Å\u0091Øii.t<SKCYR#91)B\0\u0003W\u0010êø³éÔØßÙÏ°®¶ù\u0082\u009EÎ»\u0093pnaLIkG[W", "$;\u0098ëgøoÑR\u001C"));
        }
    }
    public InternalLink(string text)
    {
        if(!text.StartsWith(Prefix)) throw new Exception(Decode("!\u0001\0\u001Cèâö¹ÐÕÁÁÓ\u00A0¥½", "è?.\u0012ê"));
        text = text.Substring(Prefix.Length);
        // The first segment names the kind and the rest become parameters in order; text that is
        // exactly the prefix yields one empty segment and zero parameters.
        string[] parts = text.Split('/');
        // The result of TryParse is ignored, so an unknown kind name leaves Kind at its default
        // value instead of failing.
        Enum.TryParse(parts[0], out Kind);
        Parameters = new string[parts.Length - 1];
        for(int index = 0; index < Parameters.Length; ++index) Parameters[index] = parts[index + 1];
    }

    public override string ToString() {return Prefix + Kind.ToString() + Decode("T", "/8´_Úî\u0094") + string.Join(Decode("@", "+Ãå\u009An¥\u0006"), Parameters);}
    }
public class ThoughtNameLinker:WordLinker
{
    ThoughtIndex thoughtIndex;
    
    SpellChecker spellChecker;
    
    public AutoLinkMode Mode;

    bool useSuggestions;

    public Guid CurrentThoughtId {get;set;}

    /// <summary>
    /// Keyed only by the raw word, so stored results stay as they are when Mode or CurrentThoughtId
    /// changes later.
    /// </summary>
    LruCache<string, Tuple<LinkResult, object>> resultCache = new LruCache<string, Tuple<LinkResult, object>>(5000, 4);

    const int MinimumMatchLength = 2;

    public ThoughtNameLinker(ThoughtIndex index, SpellChecker checker, bool suggestions)
    {
        thoughtIndex = index;
        spellChecker = checker;
        useSuggestions = suggestions;
    }

    /// <summary>
    /// With cachedOnly set, only earlier results are reported and a cache miss gives None;
    /// otherwise the word is looked up, classified and the outcome cached.
    /// </summary>
    public override LinkResult Evaluate(string word, out object thoughtId, bool cachedOnly)
    {if(Mode==AutoLinkMode.Off) {thoughtId=null; return LinkResult.None;}
        if(cachedOnly)
            {Tuple<LinkResult, object> cached; if(resultCache.TryGet(word, out cached)) {thoughtId=cached.Item2; return cached.Item1;} thoughtId=null; return LinkResult.None;}
        string lookupName;var baseForm = NameParser.Normalize(word, out lookupName);
        Thought thought = thoughtIndex.FindByName(lookupName);
        // A word naming the thought currently open is never linked to it.
        if(thought==null||((Entity)thought).Id==CurrentThoughtId)
            {thoughtId=null; resultCache.Set(word, new Tuple<LinkResult, object>(LinkResult.None, null)); return LinkResult.None;}
        thoughtId=((Entity)thought).Id;
        var name = thought.Name;
        // Trailing separators are trimmed from the stored name only when it differs from the word,
        // before the case-insensitive comparison.
        if(word!=name) name=TrimTrailing(name);
            if(name.Equals(word, StringComparison.InvariantCultureIgnoreCase)||name.Equals(baseForm, StringComparison.InvariantCultureIgnoreCase))
                {
                    if(Mode==AutoLinkMode.SpellChecked && spellChecker!=null)
                    {
                     // Single-character words are always rejected; exempt names skip the
                     // dictionary check.
                     bool rejected = word.Length==1;
                     bool exempt = TextRules.IsExempt(lookupName);
                     if(!rejected && !exempt)
                     {
                       string lowered = word.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                       bool unknownWord = !spellChecker.IsKnownWord(lowered);
                       // With suggestions enabled, a known word is rejected only when the
                       // suggestions for its suffixed form contain it; an unknown word is kept.
                       if(useSuggestions) {if(!unknownWord) rejected = spellChecker.GetSuggestions(lowered+Decode("ƃ", "aZ\u009E£ÖÐ")).Contains(lowered);}
                        else                            rejected=!unknownWord;
                     }
                     // Rejected matches are cached as Found with no id, so the caller gets no
                     // thought id for them.
                     if(rejected) {resultCache.Set(word, new Tuple<LinkResult, object>(LinkResult.Found, null)); return LinkResult.Found;}
                    }
                    resultCache.Set(word, new Tuple<LinkResult, object>(LinkResult.Linked, thoughtId));
                    return LinkResult.Linked;
                }
                    else{resultCache.Set(word, new Tuple<LinkResult, object>(LinkResult.Found, thoughtId)); return LinkResult.Found;}}
    string TrimTrailing(string name)
    {var cut = name.Length; for(int i = name.Length-1; i > 0; --i) {if(!TextRules.IsTrailingSeparator(name[i])) {cut = i + 1; break;}}
    if(cut == name.Length) return name;
    return name.Remove(cut);}

    /// <summary>
    /// Same transform as the one in InternalLink.
    /// </summary>
    static string Decode(string text, string key) {var seed = (char) (key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; ++i) {
            chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));} return new string(chars);}
}
