/*
 * Checks a thought's TypeId and repairs it in one of three ways. The id is cleared when the
 * thought's kind is neither Normal nor Type, or when no Thought with that id exists. When the type
 * exists but FindLink finds no link to the thought, a Child link is created through ThoughtService
 * instead. Only a cleared id causes a repository save, while any change marks the thought in the
 * change tracker, flushes it and adds a localized message. A failed link creation is only logged
 * as an error.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Client.Database.Repair
{
	internal sealed class ThoughtTypeFixer : EntityFixer<Thought>
	{
		private readonly ThoughtService thoughtService;

		public ThoughtTypeFixer(ThoughtService thoughtService)
		{
			this.thoughtService = thoughtService;
		}

		public override void Fix(RepairContext context, Thought thought)
		{
			Guid? typeId = thought.TypeId;
			// Thoughts without a type need no check.
			if (typeId == null)
			{
				return;
			}
			Guid guid = thought.TypeId.Value;
			bool changed = false;
			bool needsSave = false;
			// The checks run in this order and exclude each other, so a bad kind clears the type
			// without checking whether the type thought exists.
			if (thought.Kind != ThoughtKind.Normal && thought.Kind != ThoughtKind.Type)
			{
				Log.Warn(LogMessage.Create(string.Concat(new string[]
				{
					Unscramble("¸\u009B\u0095wnxc>", ""),
					string.Format("{0}", ((IIdentifiable)thought).Id),
					Unscramble("", "ÉZ½\u0001Í?û"),
					string.Format("{0}", guid),
					Unscramble("MH\r\u0003\t¤âæ¹ÉÔ\u008EÛÓ·ê¾¾ÿ\u00AD\u0084\u009A\u009F#D~jrGA\u0014T0i\u0004..\0BS.øøê¶Ôà\u008BÅÐ¬«î·¹Ã\u0099\u0094\u008C sa5rVF]\u0016", "")
				}), Array.Empty<object>()), 39);
				typeId = default(Guid?);
				thought.TypeId = typeId;
				changed = true;
				needsSave = true;
			}
			else if (!context.Repository.Exists<Thought>(guid))
			{
				Log.Warn(LogMessage.Create(string.Concat(new string[]
				{
					Unscramble("!\u0014ìÿöðë\u0086", "½¥à1è\u000CÐÂÁ"),
					string.Format("{0}", ((IIdentifiable)thought).Id),
					Unscramble("M\u001C\u001Añ©ÄîîÀ\u008Cúþá", "\u0016iF§U\u00070\tPú´½"),
					string.Format("{0}", guid),
					Unscramble("", "\u009BDkw\u00ADç!\rK´Ü\u001E")
				}), Array.Empty<object>()), 52);
				typeId = default(Guid?);
				thought.TypeId = typeId;
				changed = true;
				needsSave = true;
			}
			else if (context.Repository.FindLink(guid, ((IIdentifiable)thought).Id) == null)
			{
				Log.Warn(LogMessage.Create(string.Concat(new string[]
				{
					Unscramble("Ùüô×ÎØÃ\u009E", "\u0080\u0008/Õ¯(²Õî\u001D^7U"),
					string.Format("{0}", ((IIdentifiable)thought).Id),
					Unscramble("\u0011P^5m\0\"\u0012\u000CP>:¥", "vWâ\u0080=."),
					string.Format("{0}", guid),
					Unscramble("7\u0002KEC\u001E1$6(\u0004H\u0006\u0005]êä²ÕÉÉÅ\u0095È¬ê¥°ºÆ¹\u008D\u008Bf$1Y?jDZPb=?w*\r\tS.øøê¶êÍÇÞ\u0099¢¢î¶®\u0086\u008B\u0085\u009Dd)", "jrÚc»")
				}), Array.Empty<object>()), 65);
				Result<List<Guid>> result = this.thoughtService.CreateLinks(context.Connection, new List<Guid>
				{
					guid
				}, ((IIdentifiable)thought).Id, LinkRelation.Child);
				if (result.IsSuccess())
				{
					changed = true;
					// Adding the link leaves the thought's own fields untouched, so no save is
					// needed, but the thought is still marked changed.
					needsSave = false;
				}
				else
				{
					// On failure changed stays false, so nothing is tracked or reported, and the
					// result's errors are joined into the log text.
					Log.Error(LogMessage.Create(string.Concat(new string[]
					{
						Unscramble("", "}\u0001w\u00A0Qªü¨TìN50"),
						string.Format("{0}", ((IIdentifiable)thought).Id),
						Unscramble("V\u001Cêï²ÍÙ×Ë\u0095", "t9æá\u001Eq\u001A{FâoÂwÈ"),
						string.Format("{0}", guid),
						Unscramble("\u000F\u0008jDO+9hy", ""),
						string.Join(Unscramble("âµð", ""), result.Errors)
					}), Array.Empty<object>()), 76);
				}
			}
			if (changed)
			{
				if (needsSave)
				{
					context.Repository.Save<Thought>(thought, true, false);
				}
				context.ChangeTracker.MarkChanged(new Guid[]
				{
					((IIdentifiable)thought).Id
				});
				// Flush is called right after marking, once for each repaired thought.
				context.ChangeTracker.Flush();
				context.Messages.Add(Localizer.Format(Unscramble("\u0013?\u0011\r:\u0014õíèäôÐÒ\u009Cð®±¯¹µ\u0087¾\u0099\u0097u`faHZZT", "f\n\u0093Sá¿´¤\u001EÁGÝP"), 0, false));
			}
		}

		/// <summary>
		/// This applies the same transform as the deletion fixer: each character is XORed with (sum
		/// of the first four key characters + 7 × its index) mod 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		private static readonly ILogger Log = LogManager.GetLogger(Unscramble("ïª¬\u0092¥¿\u008C\u0082Ý¹m{u9ZDXRs/<*1/\r\u001F\u000BWÔæýþï\u008DãßÎÞª¤°\u008F\u009B\u0099\u0095³\u009Frl]uVLWEW15\u0007;\u0012\u0003", "\u0092/üü/CÕk"));
	}
}
