/*
 * Builds Xwt menus from a sequence of entries and keeps static registries of handler objects found
 * by reflection. The menu builder passes each entry through three filters, asks a helper for the
 * menu items that entry yields, then copies them into the target menu, dropping separators that
 * would sit first, last or right after another, and optionally styling each item. Two scan methods
 * create an instance of each attributed subclass of two base types and store it in dictionaries
 * read by the public lookup methods, so a scan must run before its lookups. A third method loads
 * an embedded XML resource and fills many static fields from nodes selected in it.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Reflection;
  using System.Resources;
  using System.Xml;
  using Xwt;

  public partial class _xx_x__xx__xxx_x_xxx_x
  {
    /// <summary>
    /// Fills the given menu from the entries: the last flag, true by default, clears the menu
    /// first, while false appends to what is already there. The first argument and the bool before
    /// the last one affect only which style string a submenu item gets when styling is switched on.
    /// </summary>
    public static void __x_x_xx_xxxxx____x__x(____x_x__x_xx___x_______ __xxx___xx_xxx_x__x_x, Xwt.Menu __xxxxx___xxxx_x_x_x_x, IEnumerable<____x_x__x_xx___x_______> _x_x_x_x_x_xxxx__xxx__x_, ______xxxxx__x____xxxxxx __x_x__x_x_x_x_x_xxxx__, bool __xxxx_x___xxx_x__x___, bool _x___xx___xxxxx__xxx____ = true)
    {
      if (__xxx___xx_xxx_x__x_x != null)
      {
        if (__xxx___xx_xxx_x__x_x._xxxxx_x__xxxxx_x_xx_x__ == _xxx___xx_xxxx_xxx_x("", "°~Ù;\u0084") || __xxx___xx_xxx_x__x_x._xxxxx_x__xxxxx_x_xx_x__ == _xxx___xx_xxxx_xxx_x("²\u0094`\u007Fb}{jDZP", "\u001C\tüÒ\u0007mû®ü1\u001B"))
        {
          _ = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x;
        }
      }
      // Items from all entries are collected first, so the separator rules below can look at the
      // whole sequence.
      var menuitemList = new List<MenuItem>();
      _xxx_x___x_x_x_x_x____ context = new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xxx_x___x_xxx_____xxx__); foreach (var entry in _x_x_x_x_x_xxxx__xxx__x_)
      {
        // An entry is skipped here only when all of these hold: the passed collection is that
        // exact static instance, the static flag is on, the entry has the inner object, and the
        // check on that object's key returns true. If any one of them fails, the entry moves on.
        if (_x_x_x_x_x_xxxx__xxx__x_ != _x_xxxxx__xxx_xx_xx_xx_x || !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxx___x___xx_x__xx_x_ || entry.___x_xx_x__xxxx__x__xxxx == null || !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxx_x___x__x_x___xx(entry.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx))
        {
          // Skips the entry only when its kind equals that one specific value, it has the second
          // member, and that member rejects the passed value. An entry of any other kind always
          // passes this filter.
          if (entry.__xxxx_x_xx_________x__ != __x_x_____xx_x_xx__x_._x____xx__xx____xxxx___ || entry._x_xx_x_xx_xx_x___x___x == null || entry._x_xx_x_xx_xx_x___x___x._xxxxxxx______________xx(__x_x__x_x_x_x_x_xxxx__))
          {
            // An entry whose kind is not the default value passes without the check. For the
            // default kind, the entry's inner object must accept the shared context.
            if (entry.__xxxx_x_xx_________x__ != default || entry.___x_xx_x__xxxx__x__xxxx.__x_x_xxx___x_x____x__xx(context))
            {
              // The helper can return several items for one entry, which is why the result is
              // added with AddRange.
              var service = _xx_xxxxx__x__x_xx_x_x_(__x_x__x_x_x_x_x_xxxx__, entry);
              menuitemList.AddRange(service);
            }
          }
        }
      }
      // With the flag false, new items go after whatever the menu already holds, and the separator
      // rules do not look at those existing items.
      if (_x___xx___xxxxx__xxx____)
      {
        __xxxxx___xxxx_x_x_x_x.Items.Clear();
      }
      for (int index = 0; index < menuitemList.Count; index++)
      {
        var menuItem = menuitemList[index];
        // A non-separator is always kept. A separator is kept only if it is neither first nor last
        // in the collected list and the item before it in that list is not a separator. Example:
        // A, Sep, Sep, B gives A, Sep, B, because the second Sep follows a separator.
        if (!(menuItem is SeparatorMenuItem) || index != 0 && index != menuitemList.Count - 1 && (!(index > 0) || !(menuitemList[index - 1] is SeparatorMenuItem)))
        {
          // Styling happens only while the static flag is on; otherwise items are added as the
          // helper built them.
          if (_x__x_x_xx____x____xx_xx._____xxxx_xx_xxxx_xx_xx_)
          {
            // Items with a submenu are styled through their SubMenu rather than the item itself,
            // and that test comes before the separator test.
            if (menuItem.SubMenu != null)
            {
              // The non-short-circuit | evaluates both sides, and either a non-null first argument
              // or the flag selects the first style string.
              if (__xxx___xx_xxx_x__x_x != null | __xxxx_x___xxx_x__x___)
              {
                _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xxx_xx___xx__xx__x_(menuItem.SubMenu, _xxx___xx_xxxx_xxx_x("", "Ö\u001C8=P"));
              }
              else
              {
                _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xxx_xx___xx__xx__x_(menuItem.SubMenu, _xxx___xx_xxxx_xxx_x("", "6\u001B\u0084<$L"));
              }
            }
            else if (menuItem is SeparatorMenuItem)
            {
              _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.____xx_xxxxxx__xxxx_xx_(menuItem as SeparatorMenuItem, _xxx___xx_xxxx_xxx_x("ÿ£»»\u009A±\u0081\u0089¾\u009Fl|CrnD^RN.:", "ìëK\u0097ËUE\u0002Å"));
            }
            else
            {
              _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.____xx_xxxxxx__xxxx_xx_(menuItem, _xxx___xx_xxxx_xxx_x("«\u0097\u008FnA|~DeJXH\r?74", "HZøTuè©\u007F«_Ä.\u008Bä"));
            }
          }
          __xxxxx___xxxx_x_x_x_x.Items.Add(menuItem);
        }
      }
    }

    private static Dictionary<string, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> _x_x____x___xxxx___xxx_;
    /// <summary>
    /// Maps each instance's runtime type to the same instance that sits in the key dictionary, so
    /// both lookups return one shared object.
    /// </summary>
    private static Dictionary<Type, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> _xxx__xx_x____x___x__;
    private static Dictionary<string, _xxx_xxx_xx__xx___xxx__x> _xxxxxx_x__x_x___xx__x_x;
    /// <summary>
    /// Looks up a registered instance by key. A missing key raises a plain Exception whose message
    /// contains the key, so callers cannot catch a narrower type. A null key makes ContainsKey
    /// throw ArgumentNullException.
    /// </summary>
    public static _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ __xxx_xxxx_x__xx__x_____(string _xx___xxxxxxx_____x___xx)
    {
      if (!_x_x____x___xxxx___xxx_.ContainsKey(_xx___xxxxxxx_____x___xx))
      {
        throw new Exception(_xxx___xx_xxxx_xxx_x("ü©\u00A0¹º\u008C\u008DÐÕ", "\u001F\u0088\u00ADj_o") + _xx___xxxxxxx_____x___xx + _xxx___xx_xxxx_xxx_x("", "å\u0088<\u0081\u00AD"));
      }
      return _x_x____x___xxxx___xxx_[_xx___xxxxxxx_____x___xx];
    }

    /// <summary>
    /// Looks up an instance by its exact runtime type. A type that was never registered makes the
    /// indexer throw KeyNotFoundException, and a base type does not match its registered
    /// subclasses. The cast always succeeds, because the key is the type of the stored value.
    /// </summary>
    public static T __xxx_xxxx_x__xx__x_____<T>() where T : _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_
    {
      return (T)_xxx__xx_x____x___x__[typeof(T)];
    }

    /// <summary>
    /// Same pattern as the key lookup above, but for the second registry: a missing key raises a
    /// plain Exception that names the key.
    /// </summary>
    public static _xxx_xxx_xx__xx___xxx__x _____x__x___x__xxxxx_(string _x__xxx__xxxx_x____x___)
    {
      if (!_xxxxxx_x__x_x___xx__x_x.ContainsKey(_x__xxx__xxxx_x____x___))
      {
        throw new Exception(_xxx___xx_xxxx_xxx_x("KhznaF^C[=8\u001B;\u000F\u000C\u0003\u0013\u000F¤©", "") + _x__xxx__xxxx_x____x___ + _xxx___xx_xxxx_xxx_x("", "u}¥H"));
      }
      return _xxxxxx_x__x_x___xx__x_x[_x__xxx__xxxx_x____x___];
    }

    /// <summary>
    /// Registers menu-item handlers: it finds every strict subclass of the base type, including
    /// indirect ones, in the base type's assembly. The collected types are then processed in a
    /// separate pass.
    /// </summary>
    private static void ___x_x_x_x_x___x_xx_x__()
    {
      Type type = typeof(_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_);
      var listOfMenuItems = new List<Type>();

      foreach (Type type2 in Assembly.GetAssembly(type).GetTypes())
      {
        // IsSubclassOf excludes the base type itself, so the base class is never instantiated
        // here.
        if (type2.IsSubclassOf(type))
        {
          listOfMenuItems.Add(type2);
        }
      }
      foreach (Type type3 in listOfMenuItems)
      {
        ______x_x__xxx___xxx__x_Attribute attribute = (______x_x__xxx___xxx__x_Attribute)Attribute.GetCustomAttribute(type3, typeof(______x_x__xxx___xxx__x_Attribute));
        // Subclasses without the attribute are ignored, so a subclass is only registered once it
        // is marked.
        if (attribute != null)
        {
          // Each attributed subclass needs a public parameterless constructor, because the lookup
          // passes an empty type list.
          _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ instance = type3.GetConstructor(new Type[0]).Invoke(new object[0]) as _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_;
          instance.__x_x_x_xx__x_x__xxx_xxx = attribute._xx__xx_x___xx__x______;
          // Dictionary.Add throws ArgumentException if two attributed classes use the same key, or
          // if this scan runs twice without the dictionaries being emptied.
          _x_x____x___xxxx___xxx_.Add(attribute._xx__xx_x___xx__x______, instance);
          _xxx__xx_x____x___x__.Add(instance.GetType(), instance);
        }
      }
    }

    /// <summary>
    /// Same discovery pattern as the scan above, but for the second base type. Instances are keyed
    /// only by the attribute's value, and no key is written back onto the instance.
    /// </summary>
    private static void ____x____xx_xx__xx__xx_x()
    {
      Type type = typeof(_xxx_xxx_xx__xx___xxx__x);
      var listOfMenuItems = new List<Type>();

      foreach (Type type2 in Assembly.GetAssembly(type).GetTypes())
      {
        if (type2.IsSubclassOf(type))
        {
          listOfMenuItems.Add(type2);
        }
      }
      foreach (Type type3 in listOfMenuItems)
      {
        ___xxx_xxxxxxxx___xxx_Attribute attribute = (___xxx_xxxxxxxx___xxx_Attribute)Attribute.GetCustomAttribute(type3, typeof(___xxx_xxxxxxxx___xxx_Attribute));
        if (attribute != null)
        {
          // As above, each attributed subclass needs a public parameterless constructor.
          _xxx_xxx_xx__xx___xxx__x instance = type3.GetConstructor(new Type[0]).Invoke(new object[0]) as _xxx_xxx_xx__xx___xxx__x;
          // A duplicate attribute key, or a second run of this scan, makes Add throw
          // ArgumentException.
          _xxxxxx_x__x_x___xx__x_x.Add(attribute._x_xx_____xx____xxxx, instance);
        }
      }
    }

    /// <summary>
    /// Reads an embedded resource from this class's assembly as text and parses it as XML. Each
    /// static field below then receives the converted result of one single-node selection.
    /// </summary>
    private static void _xxxx_x___x_x__xx__x_x__()
    {
      string value = string.Empty;
      // If no resource has that name, the stream is null and the StreamReader constructor throws
      // ArgumentNullException.
      using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(_xx_x__xx__xxx_x_xxx_x)).GetManifestResourceStream(_xxx___xx_xxxx_xxx_x("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088àÑÕ·ç¨º²", "")))
      {
        using (var streamReader = new StreamReader(manifestResourceStream))
        {
          value = streamReader.ReadToEnd();
        }
      }
      var xmlDocument = new XmlDocument();
      // LoadXml throws XmlException when the resource text is not well-formed XML.
      xmlDocument.LoadXml(value);
      // SelectSingleNode returns only the first matching node, or null when nothing matches.
      // Whatever happens next is up to the conversion helper, which receives that node or null.
      _x___xx__x__x_xx__x_x_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x(" [xJ^\u001Dt!. ", "brtÅÈ\u009A")));
      _xx__x_xx_x_x__xx__x_x__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("ßº\u009Bhx;VC@^cQ* 1;\u0013", "")));
      _xx_x___xxx_xxxxxx__x__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("g\u000233\u0011D\"\u001DæÓáúðÁËÃ", "=ÊÜc\u007F\u0015D")));
      __x____x_x___xx________ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("X3àâæµíÍÉÂî¡ª\u00A0º\u0088³\u0081\u009A\u0090fj`", "d_\u0005®Á")));
      _______xx__x____x_xxxx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("f\u001D20\u0010C \u001FàúìþÉËÄÞÛ¡µ", "@\u009D~ì©\u000C")));
      _x_xxxx__xxx_xxxxx_xx_x_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("è\u0083°²\u0096Å²\u0097mwovhwE^T]'?", "")));
      _x__x_xx____x___x_x_x__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "öbeñh\u0019±\u0096b")));
      _xxxxx_xx__x__x__xxxxx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u0014\u000F,>\"q6\t\u001F\u001FâüÍäüÍÅæÖ¯«¬´®", "t\u0095\u0090\u00A0ça")));
      _x__xxx_x_xxxx_xxxxx__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "I$KÊ\u001D")));
      _xx_xxx_x_xx__xx___xxx_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("A8\u0019íÿ¾ÈûÀîÛÕ¶¬¨£", "ð¿\u009B\"VU¯ó6")));
      ___x__x_xxx___xxxx_xxxx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "8ò}[¼³\u0012ÇÖ|þÁ\u0018w")));
      __x______x__xxxxx___x___ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("i\015\u0017F \u001B\u001BýÏüôÕÍ×Â", "pÁÚ9!R\u007Fº")));
      ___x_x_xx___xxx_x_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "")));
      _xx_x_____xx___xx__xx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "$aÑ)")));
      _xx____x_x_x__x_x___x_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u0097ò££¡ô¬\u0086\u0084\u0092\u008DRd`wGj_YJ 4'", "ø|\u001C'fM9")));
      ___xxxxxx__x__xx_____x__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "k-Þ+Ñ")));
      _xxx_xxxxx_____xx___x_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "¨ßIì")));
      _x_xxxxx__xxx_xx_xx_xx_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\0{X*>}\r\u0008\u0008\u001B\u0012\u0014÷ÉþöëÃÕÀ", "")));
      ___x_x__x_x_x________xx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x(")@quW\u0006d_Q0+;. \u000B\u001B\u001F\u0012êø", "")));
      __xxxx_xxxx_x_xx___x_xx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("¦ÝòðÐ\u0083çÒ®½¨¾©\u00AD\u0088\u009D\u0097", "¬¬ \u0010Ìàj\u0088Ò\u0096èzº")));
      _x_____xx___x__xx__xx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("s.\u000F\u001F\rPÒåûîÅÁÄþÚ", "\\1\u0011½/R8\u000Cê-Ätï")));
      _xxx_xxxxxx_x_xx_x__xxx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("É\u00A0\u0091\u0095v%Sj~OC}_", "8¾\u008Bd2")));
      _x___xx_x__xx__xx__x_xx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "")));
      _xxx_x_xx__x___x_xxxxxx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "\u0007\u001FÃÇß\n")));
      _xx_xx_x__x_xxxxxxx____ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("u,\r\u0001\u0003RÈâüòôÞÞÐÿ¬¤¥½§\u0092", "¸:b\u0005Ê\u0085")));
      _x__xxx___xx__x__x_____ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "_3\u008Bø\tòH")));
      _x__x__x_xx_____x__x_x__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u000BfWW5h\u001D00\u0006\t\u0005\u0011\u0010èÎûõÖÌÈÃ", "\u0005¢D8Õ.å\u0096")));
      _xxxxx_x_x____x__x_xxx__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u0010\u000B(:.M(\u0004\u0003\u001FæäþÿÏÜìÙÓ°®ª\u00AD", "`ã\u0018â:")));
      _x_x__xxx__xxx_x_x_x___x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("°ëÈÚÎí\u0080¾µ±\u009D¯\u009C\u0094vlhc", "")));
      ____x_xx_____xxxxxx_xx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("B9\u001Eìü¿ÞðÇÃËî®§£´¼\u0096", "-§»Ü\u0001£êhrÊª")));
      ___xxx____x_____x___xxxx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("ý\u0094\u0085\u0089\u009BÚµji}atFLaS,&39-", "þ5ú£\u008D«´\u009E$SP^")));
      ____x_x_xx_x___xx__x_x__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "Ác:Yl¶¯")));
      __xx_xxx___xxx_x_xxxx_x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("0kHZNm\u001D?\u00131)\u0005\0\u000EÀëûÿòÊØ", "")));
      __x____x__xx_xx_x_xxx__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("3nO_M\u0010\u0014($4\u0010\u001D4\u0016\nàÞòôÆÍîÕÉ\u00AD¤¼ª", "")));
      ________x_x_x_xxx_xx__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("@;\u0018êþ½ÊÅÆÜÖÔ\u0082©¥±°\u0088\u009E", "")));
      _xxx_x_x_xxxxx_x___xx_xx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u0013\u000E/?-p2\u000C\u0016\u0017çÊÿùêÀÔÇ", "åiq{\u008F\u0011")));
      __xxxxxx__xxx_xxx__x__x_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "R²)\u0085\u0088\u001B<")));
      _x___x__xxx_x_x__xxx___x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "")));
      _xxx____xx_xxx__xxxxx_x_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("Ü·gge8JLAVV(&*\u0017>\u0010\u0002\u001D\u0017ó", "=órP5\u0013÷")));
      __x__x___xx_x__x_x_xxxx_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u0007bSS1d\u0014,\u000C\u000B \u001A\u0008æùÔüöÒÂÆï\u00AD¦¼µ¿\u0097", "°÷\u001Db²")));
      ___x____xx______xx__x_x_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("W2ããá´ìÆÄÒÍ\u0080¨º®\u008E\u009A»\u0099\u0092inrh", "")));
      ____x_xx_xx_x__x__xxx__x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "P¡ès<D~Î")));
      _xx__xx___x__xx__xxx__x_ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "µBñ·in")));
      __xxxx______xx__x__x_xxx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "yTÒ\u008A_DvrÚ\u0095Å")));
      _x____x_xx_x____xxxx__ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("l\u000746*I9\u0011\u0003öÇÿãûÖøÜÕ\u00ADª®¤", "]Ò`²}Äã")));
      _xxx_x_xx_xxxx____x_____ = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "¹If$ñ±\u0008\u0016")));
      ___x______x_____x___x = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("", "ý¨\u0083>Ïµùzya-}Q")));
      _____x__x_x____xx___xxxx = __xx___xx______xx__x____(xmlDocument.SelectSingleNode(_xxx___xx_xxxx_xxx_x("\u000BfWW5h\u00050%\u0001\u0005\u0010\n\u001BÄäúÿËÇ×öÝ±¥¼´\u0092", "?\u0005<£\u0091¾¼±p")));
    }
  }
}
