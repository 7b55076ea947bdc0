/*
 * Runs command execution and the creation flow for a new thought or link attachment. CreateThought
 * first rejects names that match a pattern, then asks CheckCreate how to proceed. It then returns
 * an existing attachment, reports a block, or asks the user to choose before creating or
 * navigating. The public Execute and ExecuteWithAttachment overloads wrap an attachment source in
 * a read request and forward to the abstract Execute that subclasses implement.
 * ExecuteWithAttachment also builds the attachment dictionary from a single attachment and key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.Requests;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Responses;

namespace WelreLio.Client
{
	public abstract partial class CommandBase
	{
	    /// <summary>
	    /// Passes both the text and its key to the shared table's Decode; every literal in this
	    /// class goes through it before use.
	    /// </summary>
	    private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Both public overloads below end up here; the source-only overload passes a null
		/// commandId.
		/// </summary>
		public abstract Response Execute
			(string commandId,
			 CommandRequestData request,
			 Dictionary<string, Attachment> attachments,
			 TextToSpeech speech,
			 bool silent,
			 params string[] arguments);

		/// <summary>
		/// Outcomes are tested in a fixed order: existing attachment, then blocked, then needs
		/// decision, and otherwise a failure carrying the checker's errors. An existing attachment
		/// therefore wins even if the check also sets IsBlocked or NeedsDecision.
		/// </summary>
		protected Response CreateThought
			(string sourceId,
			 string name,
			 AttachmentEntry.EntryType entryType,
			 Guid thoughtId,
			 ThoughtRelation relation,
			 bool isPrivate,
			 bool isPinned,
			 ThoughtLayout.Placement placement)
		{
			// The regex is rebuilt on every call, and a match anywhere in name stops the flow
			// before CheckCreate is reached.
			Regex invalidCharacters = new(Decode(".,?¨ÖÎ\u00A0ýô\u008B", ")¡5pÆhÏø~"));

			if (invalidCharacters.IsMatch(name))
			{
				// Shows a dialog with a title, a body and one button, then returns a failure, so
				// nothing is created.
				_xx__xx__xxxxx__xxxxx_xx.ShowMessage(
					Localizer.GetText(Decode("", ";']#\u009F\u0093"), 0, false),
					Localizer.GetText(Decode("", "ZW\u0089\u0019"), 1, false),
					new string[] { Localizer.GetText(Decode("UkQX\\To\u0007\u0004", "v\u0012ÆÇô\u000E"), 0, false) });
				return Response.Failure(
					new string[] { Decode("\u001C\u0007\u0003\u001A\u0014ö©ñãêÄÏÛ\u009Aµ\u00A0ªö¯\u008B\u0084\u0086Ùea}s~PD@@`((u=C\u0002\u0010\n\u001B¦éæòÔÌ", "}\u0083\rQãq\u0017}") });
			}

			// CheckCreate gets every input of this method, and the fields of its Data select the
			// branch that runs below.
			CreateCheckResponse check = __xx_xx_x_x_xx________x_.CheckCreate
				(______xx_x_x_x_xxxx__x,
				 entryType,
				 thoughtId,
				 sourceId,
				 name,
				 relation,
				 isPrivate,
				 isPinned,
				 placement);

			// The existing attachment is returned whether or not navigation happens; navigation
			// depends only on the NavigateAfterCreate setting.
			if (check.Data.ExistingAttachment is not null)
			{
				if (_xx_____xx___xxxx__xxx_x.NavigateAfterCreate)
					NavigateTo(check.Data.ExistingAttachment.SourceId, true, null);
				return Response.FromExisting(check.Data.ExistingAttachment);
			}

			if (check.Data.IsBlocked)
			{
				// The dialog text depends on the relation: the Child and Parent bodies are
				// formatted with sourceId, and any other relation uses name.
				if (relation == ThoughtRelation.Child)
				{
					_xx__xx__xxxxx__xxxxx_xx.ShowMessage(
						Localizer.GetText(Decode("@tziUAAQ|0?3:\u0008\n\u000B\u001B\u0008\u00ADÌøôúçÙÀÚ¡¡µ³\u008A\u008A¸\u009B\u0095wnxc", "F«\u0086\u008COý%Áö"), 0, false),
						Localizer.GetText(Decode("ðÄª¹¥±±\u0081¬\u0080\u008FbiyuzHY\u001A}+%5\u0016*\u0011\r\u0010\u0012äìÛùÉÌÄÇÞ¨³", ""), 1, new string[] { sourceId }),
						new string[] { Localizer.GetText(Decode("", "\u009BñH\u0012´yÒrÄK"), 0, false) });
				}
				else if (relation == ThoughtRelation.Parent)
				{
					_xx__xx__xxxxx__xxxxx_xx.ShowMessage(
						Localizer.GetText(Decode("\u000628++\u000F\u0003\u0013:öýñôöÈÉÝÎï\u008E\u00A0º¹\u0081\u0099³\u008Duil~x@\u007F]m((;24\u0017", "Ð\u001Eïd¹\\û"), 0, false),
						Localizer.GetText(Decode("Í÷ÿîÐÂÜÞ\u0081³º´¿\u008B\u0087\u0094\u0096t)HzpGOCyK2,73\u0007\r$\u0018*íãæýÉÜ", "°úÁ\u001BUnO"), 1, new string[] { sourceId }),
						new string[] { Localizer.GetText(Decode(":\nòùûõ\u008Cæû", "£Á¿Süàåý´¶:OJ"), 0, false) });
				}
				else
				{
					_xx__xx__xxxxx__xxxxx_xx.ShowMessage(
						Localizer.GetText(Decode("ÃõýèÖÀÞÐÿ±¸²¹\u0089\u0085\u008A\u0098\u0089+Yav`\\[W^,.6\r\u000F3\u0006\u001A\täâå", "<G1Ñ\u000C\u000BR"), 0, false),
						Localizer.GetText(Decode("¤\u0090\u0086\u0085\u0089lbt[U\\NUU).<-N2\u001C\u0019=÷þðû÷ÃÉàÔ\u0096¡¿¢¹\u008D\u0098", "8F¯³FUôª"), 1, new string[] { name }),
						new string[] { Localizer.GetText(Decode("F~fmOI\0zw", "øe<i\ns"), 0, false) });
				}

				return Response.Failure(new string[] { Decode("", "") });
			}

			// The user picks from four options, and the dialog variant is chosen by relation, as
			// in the blocked case.
			if (check.Data.NeedsDecision)
			{
				string choice;

				if (relation == ThoughtRelation.Child)
				{
					choice = _xx__xx__xxxxx__xxxxx_xx.AskChoice(
						Localizer.GetText(Decode("¡\u0093\u009B\u008Auaaq\\P_SZ(*+;(M,\u0018\u0014\u001AÇùàúÁÁÕÓêª\u008E¡»\u0088\u0086", ""), 0, false),
						Localizer.GetText(Decode("Õï÷ÖØÚÔ¦\u0089»¢¼\u0087\u0083\u009F\u009Co|!PtHNsM4&-=9\u0007>\u001E:\rçäú", "+\u009B\u0015´«2"), 1, new string[] { sourceId }),
						new string[]
						{
							Localizer.GetText(Decode("¸w}dxp\u000BoRT\"-#", "{Z\u0003\"\\Ö@¨"), 0, false),
							Localizer.GetText(Decode("ÌèþíÑÅÝÝ\u0080¼»·¾\u008C\u0086\u0097\u0097u&Nry", ""), 0, false),
							Localizer.GetText(Decode("", "\u0014Z8,Ñ\u0016Z"), 0, false),
							Localizer.GetText(Decode("Êîô×ßÛ×§\u0086º¡½\u0080\u0082\u009C\u009Dns GySFP[Z", "G\u00168ù#\u001Fð"), 0, false)
						});
				}
				else if (relation == ThoughtRelation.Parent)
				{
					choice = _xx__xx__xxxxx__xxxxx_xx.AskChoice(
						Localizer.GetText(Decode("", "ôï]^rÇ¿Ô"), 0, false),
						Localizer.GetText(Decode("ÃõýèÖÀÞÐÿ±¸²¹\u0089\u0085\u008A\u0098\u0089+J|vEM]wI0*11\u0005\u0003:\u001A>ñëøö", "rb\u0083.Ï"), 1, new string[] { sourceId }),
						new string[]
						{
							Localizer.GetText(Decode("¤\u0098\u0080\u008Fld?[~HNQW", ""), 0, false),
							Localizer.GetText(Decode(" \u0014\u001A\tõááñÜÐßÓÚ¨ª«»¨Í«\u0095\u009C", "õ=YØ\u0083\u0015"), 0, false),
							Localizer.GetText(Decode("¨\u008C\u0092p~xvxgY@Z!!=20\u0011B=\u001B÷áè÷éÁ", "d\u009Eµ5iªÓ\u0008\u0095\u000B¡¤\u00A0"), 0, false),
							Localizer.GetText(Decode("¢\u0096\u009C\u008Fpb|~aSZT_+'46+H?\u0011\u000Bîèóò", "G³¤HN\u0081\u008B\t"), 0, false)
						});
				}
				else
				{
					choice = _xx__xx__xxxxx__xxxxx_xx.AskChoice(
						Localizer.GetText(Decode("qC+:$>0\u0002-\u0007\u000EàëçûøÊß\u009Cì²«\u008F¡¨\u0082\u0089\u0099\u009DdSaWnBC_", "\u0013ëLèê|"), 0, false),
						Localizer.GetText(Decode(";ýåàîÈÆÈ÷É°ª±±\u008D\u0082\u0080\u0081ÒQy~XTSOVT&.\u00057\u001D\u0014\u000C\u001D\u0015", "\u0008üJ/8"), 1, new string[] { name }),
						new string[]
						{
							Localizer.GetText(Decode("{53::2M)\u0010\u0016\u001Cãá", "\u0003¯È½±#\rX/Æ"), 0, false),
							Localizer.GetText(Decode("pD*9%11\u0001,\0\u000FãêøúûËØ\u009Dû¥¬", "iõy\\\u0094?Yî"), 0, false),
							Localizer.GetText(Decode("", "\u008C²Ç¼¤F\u0085ÈW>ª½"), 0, false),
							Localizer.GetText(Decode("", "óAf²¢\u0094"), 0, false)
						});
				}

				// The returned choice is compared by string equality with freshly fetched
				// localized text. A choice that equals none of the three compared texts falls
				// through to the failure near the end of this block.
				if (choice == Localizer.GetText(Decode("ãÕÝÈ¶\u00A0¾°\u009F\u0091\u0098\u0092\u0099jduyj\u000BmW^", "¼°LìÊ«"), 0, false))
				{
					// Sends the CreateRequest prepared by the check. It navigates to the first
					// attachment's source only when creation succeeds and NavigateAfterCreate is
					// on.
					Response created = __xx_xx_x_x_xx________x_.Create
						(______xx_x_x_x_xxxx__x,
						 check.Data.CreateRequest);

					if (created.IsSuccess() && _xx_____xx___xxxx__xxx_x.NavigateAfterCreate)
						NavigateTo(created.Data.Attachments.FirstOrDefault().SourceId, true, null);
					return created;
				}

				if (choice == Localizer.GetText(Decode("cU]H6 >0\u001F\u0011\u0018\u0012\u0019éåêøé\u008AåÓÏ©\u00A0¯¡¹", "\u009FÚhCmlñ"), 0, false))
				{
					// A Thought is opened directly by ExistingId. For a Link, the link is loaded
					// and a navigate request is added to NavigationHistory before moving to its
					// ThoughtIdA with that same request. Other entry types cause no navigation.
					if (check.Data.ExistingType == AttachmentEntry.EntryType.Thought)
					{
						NavigateTo(check.Data.ExistingId.Value, true, null);
					}
					else if (check.Data.ExistingType == AttachmentEntry.EntryType.Link)
					{
						Link link = GetLink(check.Data.ExistingId.Value, true).Link;
						CommandRequestData linkRequest = new
							(link.Id,
							 AttachmentEntry.EntryType.Link,
							 Behaviours.Navigate);
						NavigationHistory.Add(linkRequest);
						NavigateTo(link.ThoughtIdA, true, linkRequest);
					}

					// Returned as a failure but with fresh Data whose DidNavigate is true, so
					// callers can tell this outcome apart from a plain failure, even for entry
					// types where no navigation happened.
					Response navigated = Response.Failure(
						new string[] { Decode("Àüû÷þÌÆ××´ç¯¹®\u0086\u008B\u0095\u0081 bv|oWY\u0011QQf/&:\u000B\u0007^W+öéáºÀÛÄÓÙä¿½ù\u008E\u0086\u0098\u009C\u009Be\u007Fw9TH\u000EAT*9q,7\t\u0018\u0013\u0013ö§", "âmü4í]$ç3#") });
					navigated.Data = new ResponseData();
					navigated.Data.DidNavigate = true;
					return navigated;
				}

				if (choice == Localizer.GetText(Decode("", "¦.V.\u00ADr×\u009B"), 0, false))
				{
					// The helper receives the same check object whose CreateRequest is sent on the
					// next line, and it runs before Create.
					_xx_xx_xx_xx_xx____xx___(check, name, entryType);
					Response added = __xx_xx_x_x_xx________x_.Create
						(______xx_x_x_x_xxxx__x,
						 check.Data.CreateRequest);

					if (added.IsSuccess() && _xx_____xx___xxxx__xxx_x.NavigateAfterCreate)
						NavigateTo(added.Data.Attachments.FirstOrDefault().SourceId, true, null);
					return added;
				}

				// Reached for any choice that matches none of the three compared texts.
				return Response.Failure(
					new string[] { Decode("Fza}@B\\]Q2m57\u0010\u000C\u0011\u0013\u0007¥éëóÒÜÜ\u0096Ôªë°«\u0081\u008E\u0080ÛÜQxwk\0CKVP*$4<\u007F\u0012\u0002T\u001Aæí", "") });
			}

			// Reached when the check reports no existing attachment, no block and no decision; the
			// checker's own Errors become the failure messages.
			return Response.Failure(check.Errors);
		}

		/// <summary>
		/// Builds the request from the source with Behaviours.Read and passes null as commandId.
		/// </summary>
		public Response Execute
			(IAttachmentSource source,
			 Dictionary<string, Attachment> attachments,
			 TextToSpeech speech,
			 bool silent,
			 params string[] arguments)
		{
			return
				Execute
					(null,
						new(source,
							Behaviours.Read),
						attachments,
						speech,
						silent,
						arguments);
		}

		/// <summary>
		/// MapAttachments builds the dictionary from the single attachment under attachmentKey, and
		/// that same key is also passed as the only argument.
		/// </summary>
		public Response
			ExecuteWithAttachment
			(string commandId,
			 IAttachmentSource source,
			 Attachment attachment,
			 TextToSpeech speech,
			 bool silent,
			 string attachmentKey)
		{
			return
				Execute
					(commandId,
						new(source,
							Behaviours.Read),
						MapAttachments
							(attachment,
								new string[] { attachmentKey }),
						speech,
						silent,
						new string[] { attachmentKey });
		}
	}
}
