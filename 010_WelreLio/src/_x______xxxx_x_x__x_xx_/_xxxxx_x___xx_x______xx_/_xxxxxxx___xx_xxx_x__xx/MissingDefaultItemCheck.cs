/*
 * Detects a brain whose default-item id setting is absent or names no stored entity, logs which
 * case applies, and then records a problem that carries a fix. The check reads settings and
 * entities through the context's data store, keyed by the brain id taken from the context. The
 * nested fix later opens its own connection for that brain and creates a new entity named from the
 * default-item setting. It then writes the new entity's id back into the id setting, inserting
 * that setting if it is missing. The check passes its UI service and connection manager on to the
 * fix.
 */
using System;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx {
internal sealed class MissingDefaultItemCheck : _x_x_x_xxxxxx_x_x_xxxx
{     

    private readonly UserMessageService _ui; 
    private readonly IBrainDataConnectionManager _connectionManager; 

    public MissingDefaultItemCheck( UserMessageService ui, IBrainDataConnectionManager connectionManager)
    { 
        _ui = ui; 
        _connectionManager = connectionManager; 
    } 

    /// <summary>
    /// The result depends on the stored id. If the setting's GUID resolves to an entity, the method
    /// returns and records nothing. If the GUID resolves to nothing, or there is no setting at all,
    /// the case is logged with the brain id and control falls through to the problem record at the
    /// end.
    /// </summary>
    public override void __xxx_xx_xx_x_xxx_xxx_x_( _x_x_x__xx____xxxx_ context)   
        { 
            // The setting id is built from the brain id plus the key, so SingleOrDefault expects
            // at most one match for each brain. A second match would make it throw.
            var setting = context.____xx__x_x_____xx_x__x._x_xx_x__x___xx_xx___<___x_x_x__x_x__x__xx___x>().SingleOrDefault(s => s.Id == ___x_x_x__x_x__x__xx___x.__xxxx__x__xx_________(context.____x_xxxx_xx_xx___x_xxx._xx_xx___xxx_____x_x_x_, BrainSettingKey.DefaultItemId)); 
            if (setting != null) { 
                // Guid.Parse throws FormatException when the stored text is not a GUID, so such a
                // value ends the check with an exception instead of a logged case.
                var entityId = Guid.Parse(setting.Value);
                if (context.____xx__x_x_____xx_x__x.__x_xxxx_x_xx_xx___x_xx_<____xx__xx_x___x_xxxx_x_>(entityId) != null) {
                    return;
                }
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u001C\t\u0018\u0018\u001F¢çÿã¾ÃÅÝÞá\u00A0\u00A0»¸Ä¿\u009A\u0096togb=BD@\u0019\u00025/<2C", "=\u0092 o \u001B¾\u0091") + $"{ context.____x_xxxx_xx_xx___x_xxx._xx_xx___xxx_____x_x_x_ }", new object[] { }), 45);
            } else {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÊÿâòÁ\u008CÝÕµè©¿³\u0080Ë\u009A\u0096lm/BuK^UQ4g=0(\u0017\u0003\u001F\u001F_àâæ»àÛÑÞÐå", "\"Å\u00ADóX&Î") + $"{ context.____x_xxxx_xx_xx___x_xxx._xx_xx___xxx_____x_x_x_ }", new object[] { }), 50);
            }
            // This line is reached only when the id setting is missing or points at no entity. The
            // fix receives the context's brain object here and later acts on that brain.
            context._x_xx_xxx_x_____xxx_x_xx.Add(new _x_x_xx__xx__xxxx_xx { __x__x_x______x_xxxxx_x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("|hpg:3)unek21#iogofaj", ""), 0, false), __x_xx___xxx_xx_xxx__ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("«¯½µ,=>:8×¦¨«ßä>8>?8>9;;<;", "ö\u0081ùÒvFí°SÇÝ"), 0, false), _x_xx______xx_x_xxxx___x = new MissingDefaultItemCheck.RecreateDefaultItemFix(_ui, _connectionManager, context.____x_xxxx_xx_xx___x_xxx) });
        }
        /// <summary>
        /// Seed is the sum of the first four key chars, wrapped to a char. Each char is XORed with
        /// (seed + i*7) % 255, because % binds tighter than ^. For example, with a seed of 100,
        /// position 2 uses the mask 114. Applying the same key again restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

               /// <summary>
               /// This static logger is shared by every instance. Its name is produced by Decode
               /// when the type is initialized.
               /// </summary>
               private static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(Decode("í¨¢\u008C§½\u008A\u0084ß»ouk;XB^PqQ2(3)\u000B\u001D\tY*äÿøé\u008FåÆÅÎ\u00AD¥µ\u0091\u008F\u008A\u008B¡\u0094k~uqTcOA]\n$%=8\u0014\u0004\0\u0002Öèãü", "¿¿Ü]\u00A0ÌÕL"));

               /// <summary>
               /// This is the fix attached to the recorded problem. The base class receives the UI
               /// service, and this class also keeps its own reference to it for the closing
               /// message.
               /// </summary>
               private sealed class RecreateDefaultItemFix : _x_xx___xxxxx__xx__x_xx {

                   private readonly UserMessageService _ui; 
                   private readonly IBrainDataConnectionManager _connectionManager; 
                   private readonly _x___x__xxxx___xx__x___x _brain; 

                   public RecreateDefaultItemFix( UserMessageService ui, IBrainDataConnectionManager connectionManager, _x___x__xxxx___xx__x___x brain): base(ui)
                   {
                       _ui = ui;
                       _connectionManager = connectionManager;
                       _brain = brain;
                   }

                   public override string ____x_xxx___x__x_x_xxx => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÓÿÑÍúÔµ\u00AD¨¤´\u0090\u0092Ü´h{|\u007FsCc]T%\u0013&:)\u0004\u0002\u00059\u001CòäûõöÀÄÛÛ", "êT\u0098¿-è\u008Dúe;"), 0, false);

                   /// <summary>
                   /// All reads and writes go through one connection, which the using block
                   /// disposes even if a step throws. The id setting is written only after the
                   /// entity insert call has returned, and it takes entity.Id as it stands at that
                   /// point.
                   /// </summary>
                   protected override void ____xxxxx__x___x_x_x___x() {
                       using (var connection = _connectionManager.__x_xx_xxx_xxx_xx__xx_xx(_brain)) {
                           var settings = connection._x_xx_x__x___xx_xx___<___x_x_x__x_x__x__xx___x>();
                           var sourceSetting = settings.SingleOrDefault(s => s.Id == ___x_x_x__x_x__x__xx___x.__xxxx__x__xx_________(_brain._xx_xx___xxx_____x_x_x_, BrainSettingKey.DefaultItem));
                           // When no name setting exists, the name is empty. That empty name is
                           // used to create the entity and is also shown in the final message.
                           var entityName = sourceSetting != null ? sourceSetting.Value : string.Empty;
                           var entity = ____xx__xx_x___x_xxxx_x_.__x_xxxx_x_xxx__x_____x(entityName);
                           entity.BrainId = _brain._xx_xx___xxx_____x_x_x_;
                           entity.Kind = __xx___xxx___xxx____.Normal;
                           entity.___x_xxx_x______xx_x_x_ = new _xx__x_xx_x_xx_xx__xxxx.___x_xx__xx_x_xx____(_x__x_xxx_x_xxxx_xxx__xx.Internal, "", 0, false, false, 0, null);
                           connection._x_x_x___x_xx__xxx__xx_x<____xx__xx_x___x_xxxx_x_>(entity);
                           var idSetting = settings.SingleOrDefault(s => s.Id == ___x_x_x__x_x__x__xx___x.__xxxx__x__xx_________(_brain._xx_xx___xxx_____x_x_x_, BrainSettingKey.DefaultItemId));
                           // The same settings sequence is searched again. If the setting is
                           // found, the instance is edited in place and handed back to the
                           // connection. Otherwise a new setting for the same brain and key is
                           // built and inserted.
                           if (idSetting != null) {
                               idSetting.Value = entity.Id.ToString();
                               connection._xx_x____xxxxxxx__x__xx(idSetting, true, true, false);
                           } else {
                               idSetting = ___x_x_x__x_x__x__xx___x.____x_xx___x_xx__x___xxx(_brain._xx_xx___xxx_____x_x_x_, BrainSettingKey.DefaultItemId);
                               idSetting.Value = entity.Id.ToString();
                               connection._x_x_x___x_xx__xxx__xx_x<___x_x_x__x_x__x__xx___x>(idSetting);
                           }
                           _x_x_xx___xx___x_x__xx_._xxxx_xx__xx_xxxxxxx___x();
                           // The message text takes the entity name as its one format argument.
                           _ui._xx__xxxxxxxxx_x_xxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("®\u0090\u008CaN`ayDXXLFh\0=(\u0011\0\u001E\u00106êáöÎÉÇÚÑÕ°\u008A±\u00AD\u0089\u0088\u0080¶\u0093i{~|TBJaU7&4", "\u0089\u000C¯¥PÞô"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\0*&8)\t\u001A\u0010\u001Bñãåá±ëÄÇÈ«§·\u009F±\u0088\u0089§\u0092m|w\u007FjdOGS.&\u000C90\u0014\u0007\u0017\råãÊðïÀØØÈË¯¢º", "6\u0013)Ñ·<1U\u009C"), new [] { entityName }));
                           connection._xx___xxxx_xx_x_x___x__();
                       }
                   }

                   /// <summary>
                   /// This is identical to the outer Decode; the nested class calls its own copy.
                   /// </summary>
                   private static string Decode(string text, string key) {
                       var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                       var chars = text.ToCharArray();
                       for (var i = 0; i < chars.Length; i++) {
                           chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                       }
                       return new string(chars);
                   }
               }
    } 
} 
