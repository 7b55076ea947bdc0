/*
 * Attaches a URL or path under a parent item and reacts to what the processing step reports: an
 * existing attachment, an unsupported source, or a case that needs the user to choose. ConnectUrl
 * first stops on the accounts support page, then passes every argument to Process and branches on
 * the returned Data. Depending on that data, it opens the existing item, shows a message and
 * fails, or asks the user and then adds the candidate or navigates. The two public overloads wrap
 * an IAttachmentSource in an AttachmentTarget of kind Source and forward to the abstract Attach,
 * which subclasses implement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Responses;
using WelreLio.Web.Navigation;

namespace WelreLio.Web {
	public abstract partial class WebAttachmentConnector {
	    /// <summary>
	    /// Every message, option label and failure text in this class passes through this wrapper,
	    /// which forwards the text and key to EncodedStringTable.Decode.
	    /// </summary>
	    private static string Unscramble(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Both public overloads below end here, so the real attach behaviour comes from the
		/// subclass.
		/// </summary>
		public abstract AttachResult Attach(string label, AttachmentTarget target, Dictionary<string, SourceInfo> sources, ImportContext context, bool openAfterAttach, params string[] tags);

		/// <summary>
		/// Whether an item is opened after attaching is read from the instance's OpenAfterAttach
		/// flag, not passed in here.
		/// </summary>
		protected AttachResult ConnectUrl(string path, string url, Attachment.AttachmentType attachmentType, Guid parentId, EAttachmentSourceType sourceType, bool allowExisting, bool interactive, AttachmentSettings.ProcessMode mode) {
			Regex accountsPage = new Regex("https?://support.google.com/accounts(\\?|$)");
			// This check runs before Process, so a matching URL is never processed; the user sees
			// a message and the call fails.
			if (accountsPage.IsMatch(url)) {
				_x_xxx_x_xx___x_x__xxxx.ShowMessage(Localizer.Translate(Unscramble("", "éÏ`G`WbqÌö\u0096uP"), 0, false), Localizer.Translate(Unscramble("", "\u0099ÞË\u0004½[N"), 1, false), new string[]{Localizer.Translate(Unscramble("ÃýûâòÊ\u0085ýò", ""), 0, false)});
				return AttachResult.Fail(new string[]{Unscramble("", "\u0097çcÚ.ÌT")});
			}
			ProcessResult result = __x____x__xx_xxx__xxxx__.Process(_xxxx____x__xx____x_x_x, attachmentType, parentId, path, url, sourceType, allowExisting, interactive, mode);
			// An existing attachment takes priority over every other flag and is returned as a
			// success without adding anything.
			if (result.Data.ExistingAttachment != null) {
				if (_x__xx_xxxx_xxxxxx_x____.OpenAfterAttach) {
					OpenThought(result.Data.ExistingAttachment.SourceId, true, null);
				}
				return AttachResult.FromAttachment(result.Data.ExistingAttachment);
			} else {
				// For unsupported sources, the message depends on the source type. DataItem and
				// Bookmark messages are formatted with the path, and all other types with the url.
				// Each case ends in the same failure.
				if (result.Data.IsUnsupported) {
					switch (sourceType) {
						case EAttachmentSourceType.DataItem:
							_x_xxx_x_xx___x_x__xxxx.ShowMessage(Localizer.Translate(Unscramble("GqydjLBT{5<.55\t\u000E\u001C\r®ÁçùùâÞÅÙÜ®¨°\u008F\u008D½\u0098\u0098\u008Bae`", ""), 0, false), Localizer.Translate(Unscramble("0\u0004êùåññÁìÀÏ£ª¸º»\u008B\u0098Ý¼keuVjQMPR$,\u001B9\t\u000C\u0004\u0007\u001Eèó", "\u00A0rÂ\u009F°ÉgÑ\u0019"), 1, new string[]{path}), new string[]{Localizer.Translate(Unscramble("\u0005;!(\u000C\u0004_74", "\u008C\u000FÌÞÉ$d"), 0, false)});
							break;
						case EAttachmentSourceType.Bookmark:
							_x_xxx_x_xx___x_x__xxxx.ShowMessage(Localizer.Translate(Unscramble("ôÀÖµ¹½µ\u0085¨\u0084\u0083\u009Feey~L]\u001EqQ)(6( \u001C\u001B\u0017\u001EìîöÍÏóÆÚÉ¤¢¥", "k+_»\rti\u0011èi°\u000E6¼ú"), 0, false), Localizer.Translate(Unscramble("öÂ¨»»¿³\u0083ª\u0086\u008D`kg{xJ_\u001C\u007F/+*0.\"\u001E\u0005\u0019\u001CîèðÏÍýØØË¢¤§", "º}ë\u008F\u0083"), 1, new string[]{path}), new string[]{Localizer.Translate(Unscramble("3\r\u000Bòâúµíâ", "\u001BÙ+Q@,m\u0008"), 0, false)});
							break;
						default:
							_x_xxx_x_xx___x_x__xxxx.ShowMessage(Localizer.Translate(Unscramble("SeMXFP. \u000F!(\u0002\t\u0019\u0015\u001AèùºÎÐÅñÃÊ¤¯»¿\u0085¼\u0080¢\u0095jytrU", "òø\u0011\u00199Q¡*õ¤`f"), 0, false), Localizer.Translate(Unscramble("rF,?'3\u000F\u000F.\u0002\tåèúôÅÉÚ\u009Bé±¦\u0090¬«\u0087\u008E\u009C\u009Eg^~LwIXSS6", ""), 1, new string[]{url}), new string[]{Localizer.Translate(Unscramble(",\0\u0008÷åÿ¶Ðí", "áýÙ´\u0096þeâ"), 0, false)});
							break;
					}
					return AttachResult.Fail(new string[]{Unscramble("ÂÌé\u008CÒÖ³\u00AD®²¤Ä\u008E\u008A\u0090r||6rJ\u000BAV55-0", "\u0019¨Þö\u000C)\r0Õ")});
				} else if (result.Data.NeedsUserChoice) {
					string choice;
					switch (sourceType) {
						case EAttachmentSourceType.DataItem:
							choice = _x_xxx_x_xx___x_x__xxxx.AskChoice(Localizer.Translate(Unscramble("", "¯¡læbÏïý\u008E·"), 0, false), Localizer.Translate(Unscramble("ôÀÖµ¹½µ\u0085¨\u0084\u0083\u009Feey~L]\u001EqW))\u0012.\u0015\t\u000C\u001E\u0018àßýÛÒÆÇÛ", "Ð\u008Eïbö±"), 1, new string[]{path}), new string[]{Localizer.Translate(Unscramble("Dx`oMG\u001Et_+/66", "uZÇn["), 0, false), Localizer.Translate(Unscramble("\u000719$*\u000C\u0002\u0014;õüîõõÉÎÜÍî\u0086ª±", "CK©\nâ\u000Eßá"), 0, false), Localizer.Translate(Unscramble("7\u0001éôúüòÄëÅÌÞ¥¥¹¾\u008C\u009DÞ¹\u009FpdszVL", "Å\u0092_ºG©"), 0, false), Localizer.Translate(Unscramble("", "µ$k{\u0084Zé"), 0, false)});
							break;
						case EAttachmentSourceType.Bookmark:
							choice = _x_xxx_x_xx___x_x__xxxx.AskChoice(Localizer.Translate(Unscramble(".\n\u0010óóçûûâÞÅÙÜ®\u00A0±µ\u0096Ç¶\u0098\u0092bhfZV]QTV (\u00075#\u001A\u000E\u001F\u0013", ""), 0, false), Localizer.Translate(Unscramble("", "kC¸>[â\u0013ÄH!.r\t·"), 1, new string[]{path}), new string[]{Localizer.Translate(Unscramble("", ""), 0, false), Localizer.Translate(Unscramble("Êîô×ßÛ×§\u0086º¡½\u0080\u0082\u009C\u009Dns TxG", ""), 0, false), Localizer.Translate(Unscramble("", "áÈ}yR[9|"), 0, false), Localizer.Translate(Unscramble("", "¿*^üF~c\u0084\rÔ\u0097"), 0, false)});
							break;
						default:
							choice = _x_xxx_x_xx___x_x__xxxx.AskChoice(Localizer.Translate(Unscramble("HlrQ]YYY\u00048';\u0002\0\u0002\u0013\u0013ð¥ÇëÌæÚÁÝ\u00A0¢´¼\u008B\u0089¯\u0086\u009Ajd", ")MÙ¼+ø"), 0, false), Localizer.Translate(Unscramble("\u0014 6\u0015\u0019\u001D\u0015åÈäãÿÆÄÞß¯¼á\u0083¯\u0088ª\u0086\u008D`kgsypDpK!. ", "FÝÛQ¡¼\u001CáÛÚ\u0086"), 1, new string[]{url}), new string[]{Localizer.Translate(Unscramble("\u00AD\u0083\u0089qc}4bIAUX(", "\u0087ùúsçâþ>\u009E"), 0, false), Localizer.Translate(Unscramble("ðÄª¹¥±±\u0081¬\u0080\u008FbiyuzHY\u001Az&-", "\n\t\u009A\u0008®@Í"), 0, false), Localizer.Translate(Unscramble("Cu}hV@^P\u007F1829\t\u0005\n\u0018\tªÅóïÉÀÏÁÙ", "M8ó\u008CªE|"), 0, false), Localizer.Translate(Unscramble("<øîýáõÍÍðÌË§®¼¶\u0087\u0087\u0084Ù¬c}xzAL", "ëã'\u0082N4"), 0, false)});
							break;
					}
					if (choice == Localizer.Translate(Unscramble("", "U\u0016#Ë)ë"), 0, false)) {
						// The first option adds the candidate from Process unchanged, using the
						// same field that was passed to Process.
						AttachResult manual = __x____x__xx_xxx__xxxx__.Add(_xxxx____x__xx____x_x_x, result.Data.Candidate);
						if (manual.IsSuccess() && _x__xx_xxxx_xxxxxx_x____.OpenAfterAttach) {
							OpenThought(manual.Data.Attachments.FirstOrDefault().SourceId, true, null);
						}
						return manual;
					} else if (choice == Localizer.Translate(Unscramble("|8.=!5\r\r0\u000C\u000BçîüöÇÇÄ\u0099ð¤ºº½\u0080\u009C\u008A", ""), 0, false)) {
						if (result.Data.ExistingKind == Attachment.AttachmentType.Thought) {
							OpenThought(result.Data.ExistingId.Value, true, null);
						} else if (result.Data.ExistingKind == Attachment.AttachmentType.Link) {
							Link link = LoadItem(result.Data.ExistingId.Value, true).Link;
							AttachmentTarget linkTarget = new AttachmentTarget(link.Id, Attachment.AttachmentType.Link, TargetKind.Link);
							NavigationHistory.Register(linkTarget);
							OpenThought(link.ThoughtIdA, true, linkTarget);
						}
						// The result reports failure, but its Data is replaced with a fresh
						// AttachResultData whose DidNavigate flag is set. This lets callers tell
						// navigation apart from a real error.
						AttachResult navigated = AttachResult.Fail(new string[]{Unscramble("éÛÂÜ§£¿¼\u008E\u0093Î\u0094\u0090vns}Y\u0007KMU0>\"x6\u0008M\u0016\tãàþ¹¾ðßÖÈá©¼½¸\u0080Ë\u0086\u0096!fn`tCJF\\`3!u(\u000B\u0003\u0002X\u000BîâáüÊÝ\u009E", "")});
						navigated.Data = new AttachResultData();
						navigated.Data.DidNavigate = true;
						return navigated;
					} else if (choice == Localizer.Translate(Unscramble("©\u008B\u0093q}yyydXG[\" \"33\u0010E \u001Cðëïöù", "\u0005\u0003f~"), 0, false)) {
						// Before adding, this option passes the process result, the url and the
						// attachment type to ___xxxx___xx___x_xx__. The candidate that is then
						// added comes from that same result.
						___xxxx___xx___x_xx__(result, url, attachmentType);
						AttachResult added = __x____x__xx_xxx__xxxx__.Add(_xxxx____x__xx____x_x_x, result.Data.Candidate);
						if (added.IsSuccess() && _x__xx_xxxx_xxxxxx_x____.OpenAfterAttach) {
							OpenThought(added.Data.Attachments.FirstOrDefault().SourceId, true, null);
						}
						return added;
					} else {
						// Any answer that matches none of the three labels fails, and nothing is
						// added or opened.
						return AttachResult.Fail(new string[]{Unscramble("", "è7<Nû")});
					}
				} else {
					// When no existing attachment was found and neither flag is set, the errors
					// from Process are passed back unchanged.
					return AttachResult.Fail(result.Errors);
				}
			}
		}

		/// <summary>
		/// The label is null on this path, and the source becomes a target of kind Source.
		/// </summary>
		public AttachResult Attach(IAttachmentSource source, Dictionary<string, SourceInfo> sources, ImportContext context, bool openAfterAttach, params string[] tags) {
			return Attach(null, new AttachmentTarget(source, TargetKind.Source), sources, context, openAfterAttach, tags);
		}

		/// <summary>
		/// A single SourceInfo and tag are turned into a source map through BuildSourceMap. The
		/// same tag is also passed as the only entry in tags.
		/// </summary>
		public AttachResult AttachSingle(string label, IAttachmentSource source, SourceInfo sourceInfo, ImportContext context, bool openAfterAttach, string tag) {
			return Attach(label, new AttachmentTarget(source, TargetKind.Source), BuildSourceMap(sourceInfo, new string[]{tag}), context, openAfterAttach, new string[]{tag});
		}
	}
}
