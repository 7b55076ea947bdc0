/*
 * Base for note link commands. It pairs the window's current thought id with a thought id parsed
 * from the link at the editor position. It tests whether a relation already joins them and creates
 * or removes links through the shared store. The enabled test, the checked test and execution each
 * rebuild the pair, and an empty target id always means no usable link.
 */
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System;
using System.Linq;
using RelationType = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_;
using BelleRen = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x;
using FetchResult = WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x__xx_x___xx___xxxx___;
using FocusArea = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
   public class NoteLinkCommand : _____x______xxxxxx_xxx_x
   {
      /// <summary>
      /// Enabled only when the window check holds and the pair is two distinct non-empty ids, which
      /// rules out linking a thought to itself.
      /// </summary>
      public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
      {
         if (______xx___x_xx___x__x.___xx_xxx_x_xxx_x__x_xx_(______xx___x_xx___x__x.__xxx_x_x_xx_xxxx____))
         {
            Guid sourceId, targetId;

            GetLinkedThoughtIds(out sourceId, out targetId);
            return sourceId != targetId && sourceId != Guid.Empty && targetId != Guid.Empty;
         }
         return false;
      }

      /// <summary>
      /// The source is the window's current thought id. The target is parsed from the link url only
      /// when the window check holds and the url starts with the expected prefix, ignoring case;
      /// otherwise it is Guid.Empty.
      /// </summary>
      private void GetLinkedThoughtIds(out Guid sourceId, out Guid targetId)
      {
         sourceId = ______xx___x_xx___x__x._x__xxx__xx_____x__x__x;
         if (______xx___x_xx___x__x.___xx_xxx_x_xxx_x__x_xx_(______xx___x_xx___x__x.__xxx_x_x_xx_xxxx____))
         {
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.____x___x__xxx_xxxxx_x__(______xx___x_xx___x__x.__xxx_x_x_xx_xxxx____, out string linkText, out string linkUrl, out Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx linkPosition, out bool isLinkSelected);
            if (!linkUrl.StartsWith(_x_xxx___xxx___x_x_xx_x_.__x___xxx_____x__xx_x_xx, StringComparison.OrdinalIgnoreCase))
            {
               targetId = Guid.Empty;
               return;
            }
            _x_xxx___xxx___x_x_xx_x_._x___x__x_xx____x__xx_x(linkUrl, out Guid brainId, out targetId);
            return;
         }
         targetId = Guid.Empty;
      }

      public bool IsLinkedAs(_xx___xxxx_xx_x___x____ context, RelationType relation)
      {
         if (______xx___x_xx___x__x._____xx_xx__xxx___xx_xx_ != FocusArea.Notes)
         {
            return false;
         }
         GetLinkedThoughtIds(out Guid sourceId, out Guid targetId);
         if (targetId == Guid.Empty)
         {
            return false;
         }
         // Links are fetched for the window's current thought, the same id placed in sourceId; a
         // failed fetch counts as not linked.
         FetchResult result = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._____xxxxx_x_xx_xxx____(______xx___x_xx___x__x._x__xxx__xx_____x__x__x, false, true);
         if (!result.Succeeded())
         {
            return false;
         }
         if (relation == RelationType.Child)
         {
            // Child is directional: the source must be ThoughtIdA and the target ThoughtIdB.
            return result.Data._x_xxx_x_x_xx__xxxxx_.Any((link) => link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId && link.Relation == RelationType.Child);
         }
         if (relation == RelationType.Parent)
         {
            return result.Data._x_xxx_x_x_xx__xxxxx_.Any((link) => link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId && link.Relation == RelationType.Child);
         }
         if (relation == RelationType.Jump)
         {
            // Jump matches in either direction.
            return result.Data._x_xxx_x_x_xx__xxxxx_.Any((link) => (((link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId) || (link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId)) && link.Relation == RelationType.Jump));
         }
         if (relation == RelationType.None)
         {
            return !result.Data._x_xxx_x_x_xx__xxxxx_.Any((link) => (link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId) || (link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId));
         }
         // Only a relation outside the four handled above reaches this; its value is appended to
         // the unscrambled message.
         throw new Exception(Unscramble("䠀湀潴票灥楴⵬杬⵴匭捯牥㠮睳獯汰楴畴杮㮤捁獴鄜杩瑥", "趶賴讫制迶踗竉") + string.Format("{0}", relation));
      }

      /// <summary>
      /// XORs each character with a mask. The key is the sum of keyText's first four characters,
      /// wrapped to a char, so keyText needs at least four characters. The mask is (key + index *
      /// 7) % 255; for a key of 100, the character at index 2 uses 114.
      /// </summary>
      private static string Unscramble(string text, string keyText)
      {
         char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
         char[] chars = text.ToCharArray();
			int index;
         for (index = 0; index < chars.Length; index++)
         {
            // Because % binds tighter than ^, the mask stays below 255 and only each character's
            // low byte changes.
            chars[index] = (char)(chars[index] ^ (key + index * 0x7) % 0xff);
         }
         return new string(chars);
      }

      public void LinkAs(_xxxx_xx____x_xx__xx commandContext, RelationType relation)
      {
         GetLinkedThoughtIds(out Guid sourceId, out Guid targetId);
         if (targetId == Guid.Empty)
         {
            return;
         }
         if (relation != RelationType.None)
         {
            _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__xx_x_x___x___x_xxxxx_(sourceId, targetId, relation);
         }
         else
         {
            FetchResult result = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._____xxxxx_x_xx_xxx____(sourceId, false, true);
            if (result.Succeeded())
            {
               // Only the first link between the pair, in either direction, is removed; a failed
               // fetch changes nothing.
               BelleRen existingLink = result.Data._x_xxx_x_x_xx__xxxxx_.FirstOrDefault((link) => link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId || link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId);
               if (existingLink != null)
               {
                  _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xxxx_x_x_x_xx____x__xx(existingLink.Id);
               }
            }
         }
      }
   }
}
