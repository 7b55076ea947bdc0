/*
 * Holds the model types that sit between stored entities and the rest of the program. BrainModel
 * and UserInfo are flat copies built from entities by their static factories, and NoteStyle turns
 * colors, a font family and a size into a CSS-style string and reads that string back.
 * TypeHierarchy walks a loaded tree of typed entities from the top down, so each parent's
 * effective values are settled before its children inherit from them. LinkTypeHierarchy supplies
 * the inheritance rule for link types, and LinkInfo is a plain record describing one link.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using WelreLio.Drawing;
using WelreLio.Core;

namespace WelreLio.Core.Model.Common {
  public sealed class BrainModel {
    [JsonProperty("Id")]
    public System.Guid Id {
      get;
      set;
    }

    [JsonProperty("Name")]
    public string Name {
      get;
      set;
    }

    [JsonProperty("HomeThoughtId")]
    public System.Guid HomeThoughtId {
      get;
      set;
    }

    [JsonProperty("ThumbnailDate")]
    public System.DateTime ThumbnailDate {
      get;
      set;
    }

    [JsonProperty("BrainVisibility")]
    public BrainVisibility BrainVisibility {
      get;
      set;
    }

    [JsonProperty("EmbedLinkedWebPages")]
    public WebPageEmbedding EmbedLinkedWebPages {
      get;
      set;
    }

    [JsonProperty("HideTagsInPlex")]
    public bool HideTagsInPlex {
      get;
      set;
    }

    /// <summary>
    /// Copies every stored field except Id, which callers set themselves; the entity's Visibility
    /// maps to BrainVisibility.
    /// </summary>
    public void CopyFrom(BrainEntity brain) {
      Name = brain.Name;
      HomeThoughtId = brain.HomeThoughtId;
      ThumbnailDate = brain.ThumbnailDate;
      BrainVisibility = brain.Visibility;
      EmbedLinkedWebPages = brain.EmbedLinkedWebPages;
      HideTagsInPlex = brain.HideTagsInPlex;
    }

    /// <summary>
    /// Returns null rather than throwing when brain is null, and the id comes from the argument,
    /// not from the entity.
    /// </summary>
    public static BrainModel Create(System.Guid id, BrainEntity brain) {
      if (brain == null)
        return null;
      var model = new BrainModel {
        Id = id
      };
      model.CopyFrom(brain);
      return model;

    }
  }

  public class NoteStyle {
    public const int DefaultFontSize = 12;
    public static readonly WelreLio.Drawing.BrainColor DefaultBackgroundColor = WelreLio.Drawing.BrainColor.DefaultBackground;
    public static readonly WelreLio.Drawing.BrainColor DefaultForegroundColor = WelreLio.Drawing.BrainColor.DefaultForeground;
    /// <summary>
    /// These values are built once by DecodeString when the class is first used.
    /// </summary>
    public static readonly string DefaultFontFamily = DecodeString("ÙíÏÌØ", "zÈqã#");
    public static readonly string[] StandardFontFamilies = new string[] { DecodeString("\u0015(&2\u0004", "ßfD»"), DecodeString("9\u0010\u0016\u000C«þñéËÏ", "\u0082à\u0014ò´"), DecodeString("ÏæþøíÕÍÐß", "") };

    public WelreLio.Drawing.BrainColor BackgroundColor {
      get;
      private set;
    }
    public WelreLio.Drawing.BrainColor ForegroundColor {
      get;
      private set;
    }
    public string FontFamily {
      get;
      private set;
    }
    public int FontSize {
      get;
      private set;
    }
    /// <summary>
    /// Set by Parse when the input text differs from what ToCss would produce for the parsed
    /// values.
    /// </summary>
    public bool HasExtraStyle {
      get;
      private set;
    }

    /// <summary>
    /// Sums the key's first four characters into a seed, then XORs character i with (seed + 7·i) %
    /// 255; the modulo binds tighter than the XOR.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// Each color is masked with 16777215 (0xFFFFFF) to drop the alpha byte, so, for example, an
    /// ARGB of 0xFF336699 is formatted as 0x336699 (3368601).
    /// </summary>
    public static string ToCss(WelreLio.Drawing.BrainColor backgroundColor, WelreLio.Drawing.BrainColor foregroundColor, string fontFamily, int fontSize) {
      return string.Format(DecodeString("pvD^\u000ENG", "`ì´\u0010x\u009D½d") + DecodeString("ÎëòùÀ\u0085\u008F\u0096\u0097cy}lNC\u0003VS/%#b\u007FE\u0016DAÚ¿í¬", "ÕìK¶^|Ð0Q¦¹'") + DecodeString("\u000307>\u0005O\\V.:uv~\u001FZH!¶úµ", "cý\u0011\u0096ò§À,2\u0091!lu") + DecodeString("iJQX_àâúï\u008FÏÑÚ×©µéúÃ\u0093Ý\u008Bß>", "") + DecodeString("", "·K\u008F\rjýË©¢") + DecodeString("-\u000EHA", "lÚáý_;\nÞz"), new object[] {
				backgroundColor.ToArgb() & 16777215,
				foregroundColor.ToArgb() & 16777215,
				fontFamily, fontSize }
      );
    }

    /// <summary>
    /// Starts from CreateDefault, so any property absent from css keeps its default value.
    /// </summary>
    public static NoteStyle Parse(string css) {
      var style = NoteStyle.CreateDefault();
      // Group 1 of each match is the property name and group 2 its value; IgnoreCase applies to
      // matching only, and the switch below still compares names case-sensitively.
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(DecodeString("½\u0093Ðª\u008E/$HD\u001Bt\\k\u0016m\u0017!sZ;\u001D_TØÔªÅ´\u008FñÇ\u0091ù", ""), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      foreach (System.Text.RegularExpressions.Match match in regex.Matches(css)) {
        string name = match.Groups[1].Value.Trim();
        string value = match.Groups[2].Value.Trim();
        switch (name) {
          case "background-color":
            // Drops the first character of the value before reading the rest as hex; a value that
            // is not valid hex makes Int32.Parse throw.
            value = value.Substring(1);
            style.BackgroundColor = WelreLio.Drawing.BrainColor.FromArgb(Int32.Parse(value, System.Globalization.NumberStyles.HexNumber));
            break;
          case "color":
            value = value.Substring(1);
            style.ForegroundColor = WelreLio.Drawing.BrainColor.FromArgb(Int32.Parse(value, System.Globalization.NumberStyles.HexNumber));
            break;
          case "font-family":
            string fontFamily = value.Replace(DecodeString("&", "\u001AÅaÂe¥ï7;üÉq"), "");
            style.FontFamily = fontFamily;
            break;
          case "font-size":
            // Drops the last two characters, so "14px" gives 14; a value shorter than two
            // characters makes Remove throw.
            string fontSize = value.Remove(value.Length - 2);
            style.FontSize = Int32.Parse(fontSize);
            break;
          default:
            break;
        };
      };
      // Round-trips the parsed values through ToCss, so unknown properties, a different order or
      // different spacing all set HasExtraStyle, even when the recognised values match.
      string cssAfter = NoteStyle.ToCss(style.BackgroundColor, style.ForegroundColor, style.FontFamily, style.FontSize);
      if (css != cssAfter)
        style.HasExtraStyle = true;
      return style;
    }

    public static NoteStyle CreateDefault() {
      return new NoteStyle {
        BackgroundColor = NoteStyle.DefaultBackgroundColor,
        ForegroundColor = NoteStyle.DefaultForegroundColor,
        FontFamily = NoteStyle.DefaultFontFamily,
        FontSize = NoteStyle.DefaultFontSize
      };
    }
  }

  public sealed class UserInfo {
    [System.Runtime.Serialization.DataMember(Name = "UserId")]
    public System.Guid UserId {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "EmailAddress")]
    public string EmailAddress {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "Username")]
    public string Username {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "FirstName")]
    public string FirstName {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "LastName")]
    public string LastName {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "Message")]
    public string Message {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "Expiration")]
    public System.DateTime ServicesExpiration {
      get;
      set;
    }

    /// <summary>
    /// This property and the next two serialize under one-letter member names.
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name = "x")]
    public int LVer {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "d")]
    public System.DateTime LVUntil {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "c")]
    public string LHCheck {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "AccountType")]
    public UserAccountType AccountType {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember(Name = "GroupIds")]
    public System.Collections.Generic.List<System.Guid> GroupIds {
      get;
      set;
    } = new System.Collections.Generic.List<System.Guid>();

    /// <summary>
    /// Reads user.UserId.Value, so the entity must carry an id. GroupIds replaces the default empty
    /// list with the entity's own list instance, not a copy.
    /// </summary>
    public static UserInfo FromEntity(WelreLio.Core.Entities.UserEntity user) {
      return new UserInfo {
        UserId = user.UserId.Value,
        Username = user.Username,
        EmailAddress = user.Email,
        FirstName = user.FirstName,
        LastName = user.LastName,
        AccountType = user.AccountType,
        LVer = user.LVer,
        LHCheck = user.LHCheck,
        LVUntil = user.LVUntil,
        Message = user.Message,
        ServicesExpiration = user.ServicesExpiration,
        GroupIds = user.GroupIds
      };
    }
  }

  /// <summary>
  /// Serves as a lookup of typed entities by id, filled from a tree. Subclasses decide how a child
  /// takes values from its parent through the abstract ApplyInheritance.
  /// </summary>
  public abstract class TypeHierarchy<TEntity> where TEntity : EntityBase, WelreLio.Sys.IKeyedItem<System.Guid>, ITypedEntity {
    private System.Collections.Generic.Dictionary<System.Guid, TEntity> typesById;
    private WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid> root;
    private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(TypeHierarchy<TEntity>.DecodeString("", "¯+ây`Å9ú5"));
    protected abstract void ApplyInheritance(TEntity parent, TEntity item);
    public WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid> Root {
      get {
        return root;
      }
    }

    public bool IsLoaded {
      get;
      private set;
    }

    /// <summary>
    /// Reports 0 until Load has run, even though the dictionary exists from construction.
    /// </summary>
    public int Count {
      get {
        if (!IsLoaded)
          return 0;
        return typesById.Count;
      }
    }

    /// <summary>
    /// Only Load takes this lock; Clear and the lookups do not.
    /// </summary>
    private object syncRoot = new object();

    public TypeHierarchy() {
      Clear();
    }

    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    public void Clear() {
      typesById = new System.Collections.Generic.Dictionary<System.Guid, TEntity>();
      root = new WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid>();
      IsLoaded = false;
    }

    /// <summary>
    /// Walks the tree breadth-first, so a parent's inheritance is always applied before any of its
    /// children's. The root node's value acts as parent for the top-level children, but the root
    /// itself is never added to the lookup.
    /// </summary>
    public void Load(WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid> tree) {
      lock (syncRoot) {
        IsLoaded = true;
        root = tree;
        typesById = new System.Collections.Generic.Dictionary<System.Guid, TEntity>();
        System.Collections.Generic.Queue<WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid>> pending = new System.Collections.Generic.Queue<WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid>>();
        pending.Enqueue(tree);
        while (pending.Count > 0) {
          WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid> node = pending.Dequeue();
          TEntity parent = node.Value;
          foreach (WelreLio.Sys.KeyedTreeNode<TEntity, System.Guid> child in node.Children) {
            TEntity item = child.Value;
            // A repeated id is logged and skipped, and because that child is never enqueued, its
            // whole subtree is left out of the lookup as well.
            if (typesById.ContainsKey(item.Id)) {
              TypeHierarchy<TEntity>.Logger.Write(WelreLio.Sys.Logging.LogText.Format(TypeHierarchy<TEntity>.DecodeString("æÕÐÖ¨«ï¢¯\u0081\u008EÒ\u008Dsmj6yA_WZ4\"*uqC\u0003\u0016\u0016\u0010ôäúü\u0082ÊÉÔÒ¬¯ó¶\u0088\u0086\u0084Ø", "")), 73);
            } else {
              ApplyInheritance(parent, item);
              typesById.Add(item.Id, item);
              pending.Enqueue(child);
            }
          }
        }
      }
    }

    /// <summary>
    /// If TypeId names a type that is not loaded, the method returns and leaves item untouched. If
    /// TypeId is null or Guid.Empty, the parent passed on is default, so item gets only its own
    /// values.
    /// </summary>
    public void ApplyInheritance(TEntity item) {
      TEntity parent = default(TEntity);
      if (item.TypeId.HasValue && !item.TypeId.Value.Equals(System.Guid.Empty)) {
        if (!typesById.ContainsKey(item.TypeId.Value))
          return;
        parent = typesById[item.TypeId.Value];
      }
      ApplyInheritance(parent, item);
    }

    public System.Collections.Generic.List<TEntity> GetAll() {
      return typesById.Values.ToList();
    }

    public bool Contains(System.Guid id) {
      return typesById.ContainsKey(id);
    }

    /// <summary>
    /// Returns default (null for reference types) for an unknown id instead of throwing.
    /// </summary>
    public TEntity Get(System.Guid id) {
      if (typesById.ContainsKey(id))
        return typesById[id];
      return default(TEntity);
    }
  }

  public class LinkTypeHierarchy : TypeHierarchy<LinkType> {
    /// <summary>
    /// Always resets the effective values to the link type's own values first, then fills each
    /// unset one from the parent. Empty name, null color and -1 thickness or direction count as
    /// unset. Because the parent's effective values already hold its own inherited ones, a chain
    /// resolves in one pass: grandparent thickness 3, then parent -1, then child -1 gives the child
    /// 3.
    /// </summary>
    protected override void ApplyInheritance(LinkType parent, LinkType linkType) {
      linkType.EffectiveName = linkType.Name;
      linkType.EffectiveColor = linkType.Color;
      linkType.EffectiveThickness = linkType.Thickness;
      linkType.EffectiveDirection = linkType.Direction;
      if (parent != null) {
        if (string.IsNullOrEmpty(linkType.EffectiveName))
          linkType.EffectiveName = parent.EffectiveName;
        if (!linkType.EffectiveColor.HasValue)
          linkType.EffectiveColor = parent.EffectiveColor;
        if (linkType.EffectiveThickness == -1)
          linkType.EffectiveThickness = parent.EffectiveThickness;
        if (linkType.EffectiveDirection == -1)
          linkType.EffectiveDirection = parent.EffectiveDirection;
      }
    }
  }

  /// <summary>
  /// Plain data with no behavior: a link's id, the thought it starts from, its relation text and
  /// its direction.
  /// </summary>
  public class LinkInfo {
    public System.Guid LinkId {
      get;
      set;
    }

    public System.Guid FromThoughtId {
      get;
      set;
    }

    public string Relation {
      get;
      set;
    }

    public LinkDirection Direction {
      get;
      set;
    }
  }
}
