/*
 * Adds an assistant menu command that asks the user for a free-form instruction and streams an AI
 * completion into the current note. Execute opens a multi-line prompt dialog centred on the mouse,
 * and its callback OnPromptEntered passes any non-blank answer to the inherited StartGeneration.
 * GenerateAsync builds a system and a user prompt that differ by whether text is selected, saves
 * the note's history state, then reads completion chunks on a worker task and posts each insertion
 * back through the supplied synchronization context. Menu labels, descriptions, the icon name and
 * the prompt texts are all produced at run time by Unscramble.
 */
using Ixlerio;
using WelreLio.Core;
using WelreLio.Ai;
using WelreLio.Notes;
using WelreLio.Windows;
using Xwt;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;

namespace WelreLio.Plugins.Assistant
{
	[Plugin("Notes.CustomPrompt")]
	public class CustomPromptPlugin : AssistantPluginBase
	{
		/// <summary>
		/// Defers entirely to the base class, so this plugin adds no availability conditions of its
		/// own.
		/// </summary>
		public override bool IsAvailable(MenuContext menuContext)
		{
			return base.IsAvailable(menuContext);
		}

		/// <summary>
		/// Chooses one of two localized labels by whether the active editor's selection holds text;
		/// it reads NotesEditor.Current, not the passed menu context.
		/// </summary>
		public override string GetMenuText(MenuContext menuContext)
		{
			if (!NotesEditor.Current.Selection.HasText)
			{
				return Localizer.GetText(Unscramble("", "ê©ÎõóÍÜ\u007FUKiúä"), 0, false);
			}
			return Localizer.GetText(Unscramble("", "è\u0089cû~äþ"), 0, false);
		}

		/// <summary>
		/// Follows the same selection test as GetMenuText, but passes 1 instead of 0 as the second
		/// Localizer argument.
		/// </summary>
		public override string GetDescription(MenuContext menuContext)
		{
			if (!NotesEditor.Current.Selection.HasText)
			{
				return Localizer.GetText(Unscramble("K`{pEEV\u0017\u000E(:0/M)\u0004\u000B\u000BéàÄéÍÄÀÃ", "S£ÈH6A\u0090æ\u009D\u0011rëí5"), 1, false);
			}
			return Localizer.GetText(Unscramble("", "CÃ¤\u001BÐß"), 1, false);
		}

		public override string IconName
		{
			get
			{
				// Decoded again on every read; nothing is cached.
				return Unscramble("", "\u0084%f[Ëu\u0017k\u000C");
			}
		}

		public override void Execute(PluginContext pluginContext)
		{
			// The dialog reports the entered text through OnPromptEntered; the numeric and string
			// arguments are passed to PromptDialog as they stand.
			PromptDialog dialog = new PromptDialog(AppWindow.ContentWidget, new Action<string>(OnPromptEntered), TextInputMode.MultiLine, 16, "", Localizer.GetText(Unscramble("ÍùöòÊË\u009Dù´»»¹°´\u0099\u009D\u0094q|!FqEHWQ/+*0.", "Aâ\u00A0Äº\u0016ê="), 0, false), 1024);
			// Centres the dialog on the pointer before showing it: for example, a 400x200 dialog
			// with the mouse at (1000, 600) is placed at (800, 500).
			Point location = Desktop.MouseLocation;
			location.X -= dialog.Width / 2;
			location.Y -= dialog.Height / 2;
			dialog.Location = location;
			dialog.Show();
		}

		public void OnPromptEntered(string prompt)
		{
			// Null, empty or whitespace-only input is dropped without any message, so no
			// generation starts.
			if (string.IsNullOrWhiteSpace(prompt))
			{
				return;
			}
			// The instruction becomes the input of a generation run that also uses the plugin's
			// current context and source.
			StartGeneration(CurrentContext, prompt, CurrentSource);
		}

		protected override async Task GenerateAsync(PluginContext context, string input, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, ProgressReporter progress = null)
		{
			string systemPrompt;
			string userPrompt;
			TextSelection selection = context.Editor.Selection;
			bool hasSelection = context.Editor.Selection.HasText;
			// The selection's text is read whether or not hasSelection is true, but only the
			// selection branch uses it.
			string selectedText = context.Editor.Document.GetText(selection.Start, selection.End, false);
			// Saves the note's state before anything below changes the editor, that is, before the
			// optional paragraph break and all streamed text.
			context.History.SaveState(context.Note);
			string text;
			string language;
			// With a selection, the selected text is the material to work on. Its detected
			// language is spliced into the middle of the system prompt, and the user prompt
			// carries both the instruction and that text.
			if (hasSelection)
			{
				text = selectedText;
				// Language detection is awaited before the prompt is built, because its result is
				// concatenated into the system prompt.
				language = await DetectLanguageAsync(text);
				systemPrompt = Unscramble("ðßÂ\u009E¤¾¶ú\u0080\u0086Ï\u0097\u008Eve`n@F[\u0016I,*&y\u0008\u0002\u0002\u0005\u000F£ÿâýíÕ\u008DÙÚ¬\u00A0\u00A0¢²\u0084\u0098\u0096Úvau~l\u0005ARH*, !3D\u0005\u001D\råô\u00A0µØì\u008Aÿ÷ëæ¡±º\u0089É\u0084\u009F\u009B&}ftOYD\u0017Q7l4/\u0008\u000C\n\u001A\u0014êîá¹ÔÏÏÁ\u009Cº¥¤ÿ©\u0083Í\u0096\u009Efd1hmI[]_'-p 7\u0011\u0004S\u000Eî¨ûþø\u0084ÞÁÜ²éÄ", "[\u009D×Øý q\u001D,")
					+ Unscramble("¹¶\u008F£", "\u008Ep\u00A0½¨\u0001í5û`]")
					+ Unscramble("IEXY\u0003`\u001E! |\u0014\u0003\u001D\u0014_äè´ëÐÆÆÞÚ\u00A0¨ó\u00AD\u0088\u009C\u0087Ö\u009C%ofiUGB\u0016M6$?)\u0014G\u0008\u0007\u0013îªð¸êÕÈÆ\u0095â\u0090¿¢þ\u0092\u0085\u009F\u0096\"dqywUY_[5-o\"5\u0001\u0002\0YíæüþøÌÝß\u0098Ñ©¹±û\u0083\u008A\u0093\u0098\u008Cbdz|\u0002]_\u0017J-):(A\u0018\u001D\u0019\u0010ôÿ¾¹ÂÂÇÛÛã¹¤ªºÆ\u0099\u009BÛsxtkzT[Q\u001B#')w\u0013\u0004\u001E\u0018\u001Eîÿá¶ûËÙßØ´³§»»ÍÊû", "Ê\u0005\u0087Å=%\\i")
					+ Unscramble("-*#\u001F", "")
					+ Unscramble("9ðå÷ÿÍÁÁÓÎþÁ", " \u0010pÝû?G}")
					+ Unscramble("(,A\u007FRX@XYd$<5\u0019G\u0019\u001C\u0008ëªåðú\u0086ÀÕÕ«¹¥»¿\u0091\u0089\u0097Úvlhc>LX@_-.a\\", ":.\u0089\u0013ë\t")
					+ Unscramble("ÌÈ«\u0099Ýkcg:HFLZH .r8\u000E\u001E\u001A\u001D\u0015íí±ýóÕÈ\u0094Ò¬é©¸«\u0097Ì\u0081\u009Fqy\u007Fym@\0\u0013I4+'v<\u0017K\u00121åõëµõÐ\u008AÅÐÚæ\u00A0µµ\u008B\u0099\u0085\u009B\u009Frhp;VLHC\u0004%l:4A\u0011\0\u0003\u000F¤ù÷êÐÈÀÆÙíÀ", "¼\u0090§ÜäVõøê³\u0005sA\"\t?+Ô\u0085")
					+ Unscramble("Õ B`fiQO\u0011LW'9t\"\r\u001CP\u0007\u000Càÿöè×Í\u008FÂÕ¡ë¼¶\u0094\u0082É\u0086Üky{~IIOY\u001C/+??*\u0007\n\u0011W¢®", "ìQ÷ÂV")
					+ language
					+ Unscramble("dd[", "OÈ[ÏÙÄejùÖ")
					+ Unscramble(",%\"\u001C", "¼c$¼#Yó¯aÆ")
					+ Unscramble("ñÌ³³¡¸ü\u008E\u008B\u0083\u0093dhy{<Q_]]L|G", "I\u009CíÞ*B")
					+ Unscramble("!3ORM\u000FBU!kqy\u0003\u000F\u000F\u0007\u001Dàþôê¿ÀÂØ×\u00AD¾µ³þ\u0087\u0095Ó\u009B\"z`v}@\u000CGUa,*82\u0010\u000ER\u0018\u00A0ÏëôøÊÄÖ\u0094\u009F±¥±©\u0087ÉÓ×\u0089ixx\u007F\u0002[UGL ?64\u0015H\u000E\u0018]¸ã£§\u008C\u0087\u008D\u0096\u009C´¥¤´»Æ\u009F\u0091\u008Bqob}qR\rUUbu8e`E\r\u001D\u001E¡ûà¶òÊ\u0085¸", "_¹")
					+ Unscramble("4\0r]P\u001C7\"4xuF\u000E\u001C\u001Aðèóãû×\u008CÕÕ\u00AD¤\u00A0¡¸\u0080Ë\u0090\u0080!i/emEHW\u0019&(<u)\r\u0005\u0003\u001C\u001Aôèð»ÎÀÃÃÍëÆ", "½Bê.\u0007±Øäìñ$")
					+ Unscramble("ËÍ¡\u0088f*epz\u0006\0\u0014X*(\"6=\u0011\t\u0001ZççãúòÓÎÖ\u0099¢¾î´ü\u0090\u009A\u0090\u009Be'hzn\u0003IY]\\-/;#B\u0005\u0019\u0004\nö¢\u0099", "s*Í{\u0090»zªln")
					+ Unscramble("", "\u0006ïÝÀ®±\u0099")
					+ Unscramble("", "SôÍ\u0015±ôµÎ~±n")
					+ Unscramble("", "Ò¿#«É\u008E\u00A0m´")
					+ Unscramble(" 4HW[BXK+(s;A\u001F\0\u0004\u0019¤üûíÈ\u0087Ï\u0095Ì¢££ø°\u0080ÍÞÛ`bpj~EYQI1i68,E\u0005\u0007\u001Bíáì¶éÁÓÆ\u0095à´»¶´Ã\u008B\u0082Ø*nztpJI\u001B\u00165", "^sÃw\\:")
					+ Unscramble("(,@oSZ@CS k3y\u0017\u0008\u001C\u0011\\ôãåð¿Ç\u008DÄÚ«»ð¸¸Å\u0098\u0084\u0095\"#0tvD^RY5-=%}\u0002\u0004\0Yâèâñ¼×ÏÉÌ\u0093æ¾¡¸\u008AÉ\u0091\u0084Þ,'vtNM\u001A\u001D\u0010O", "kÂô\u00A0\u00A0âÂ;èÎÐò")
					+ Unscramble("BV.ñùàöÕÉÊ\u0095Ýã½¾ª»Æ\u009A\u009D\u008Fk*p8oGDF\u001B-/p#6\u0017\t\u0016Z«¨ìþüÖÊÑÍ¥µ½õº\u008C\u0098Ñ\u0091tfb|\u007FJPT\\\u001F$\"8?B\u001D\u0015\u000F\n©¬àïÂÀ\u008F×Îäáøó\u0089\u0093\u008F\u0099\u0095g+swD\u0007LZP'`{rql", "·N\u00AD»i\u0083û\u0098&")
					+ Unscramble("\r\u0007}@N1%$6;F\u000CT\u000Cíûô·éÌØÛ\u009A\u00A0è¿·´\u0096Ë\u009D\u009F!h/t|G@FP#,n64\u0002\u0018\u0010\u001B\u000Bãÿç»ÄÆÂ\u0097×«\u00A0º´\u0084È\u008C\u0099\u0099` 3iTKG\u0016\\7k2-\u0008\u000E\u001DU\u0015ðªøöóÏÃÑ\u009B¡¦´²¾Ëæ", "!-×ºÈÓ¶×â~¬")
					+ Unscramble("öÂ¯\u009F\u0085Þebp~\u0002K\\X].?\u007Fz\u0011\u001D\u001BV\tìù÷ü\u0080Ç\u008E×Ý\u00A0¡¥±¼\u008DÍ\u0097\u0093bxp{kC_G\u001B-'p#6\0\u0005\u0001Zîÿá¶ñÍÅ×\u0099¡¥¡£¹Ã\u009E\u0099\u009D wog}DXPHWjm 3\u0007I\u0013\u0018\u0010ñéýî\u0081ÜÀ\u0096Î±¹\u00A0¶\u0095\u0089\u008AÕ\u0095j+s9CHJP\u001C!&>;4F\u0002\u001A[öáõ·òÌÂÖ\u009A£\u00AD£¹ªÈË\u0086\u0091df/buVNW\u0019-(<0|\u0003J\u0013\u0019\u001CíùýøÉ\u0089Óßß·\u00AD°®\u0084\u009A\u009CÖ\u0092k,grDA]\u0016R3%r5\t\t\u000BU\u001Eææþï¿ÒÅÑ\u009B¡¦¾£»\u008B\u0098Ó\u008Em)cblWCFT%h&8}\u0005K\u0011\u0016äâ®÷ðÌÉÚ\u0096µ", "}\u0093\u00AD\u001D");
				// Order of the user prompt: a decoded prefix, the instruction, decoded separators,
				// the selected text, then a decoded suffix.
				userPrompt = Unscramble("", "OÓYÐÓ\u001EáÆá\u0017(SY") + input + Unscramble("±È", "Ó\u0002È\u001D") + Unscramble("1\u000E\u0007;", "\u000C\u0093ªÑÊø") + Unscramble("\u0015-7\"}\u0002\u0004\0YíæàüìÖÆÐÌÖ©£îÑè", "16\u0097Bù¢ÅÄ[") + text + Unscramble("hc", "");
			}
			else
			{
				language = null;
				// Without a selection, a different system prompt is used, and the user prompt
				// below is only a decoded prefix followed by the instruction.
				systemPrompt = Unscramble("¸\u0087\u009AÖ\u009Cwi3{O\u0008NEN-8&8\u000E\u0013N\u0002\u0014ìªùýóÖÞ\u0094Î±¬¢¤þ\u0084\u0088\u0097Úaf~c{KX\u0013N.h;>8\r\u0019R\u0014áõåñóÔÄ\u0091ÖÐ²¨§õÂ°\u009F\u0082Þqdxw\u0002KU\u0017N7#%3\u0005\r\u000BV\níÿú¹Á\u0087ÍÀÏ·¥¼ø¯\u0094\u0082\u0099\u008Bw*wjpK\rU\u001B7:5%pE(\u001CZïçû¶ïÁØÂÖ®£î¢µ\u0097\u0082Ñ\u0099n~z}uMM\u0011]G2?5wB\u001A\u0019\u001A\u000Eéõ³üÎÄÃÙÊä¿º¼\u0089\u0095Î\u0091\u0095vnqmIH@F\u001338>5/\u0012CT?Í©ÞØÊ\u0085ÀÖÛªè»¾¸Ä\u009B\u0080\u0096lx{6rV\u000BUL)#+95\r\u000F\u0002X\u000Bîìà»ÛÆÅ\u0090È\u00A0ì±¿\u0084\u0086Ï\u0086\u008Fjzz~DL\u000FAT0#r-\u000FG\u001A\u001D\u0019£ÿâýí\u0088§", "\u009E\u0085¾þ")
					+ Unscramble("Ñ)&\u0018", "Lö×áê\u0016\u0002^")
					+ Unscramble("qL33!8|\u000E\u000B\u0003\u0013\u001Béúú»ÐÜÜÒÍÿÆ", "vÓüêÁÈ!é8ûÃþêf")
					+ Unscramble("\u009A\u009E\u0090¿¶ú\u0095\u0080\u008AÖÞ%o{{SILBX6k46\u000C\u000B\u0001\u0002\u0019çªóá¿Ç\u008DÇË£ªµ÷ª\u008AÌ\u0097\u009Flfdr>D\u000C{_ ,&8:HK\u0005\u0011åõëµ¿\u0083ÝÞÍÓ¢í¦¾\u0092\u009B\u0095\u0084\u009Bhy4zL\t\u000C_\u000F{`syBH\u0018\u0019\u0008èï²ëÅ×ÜÐÏ¦¤¥ø¾\u0088ÍÈ\u0093141yqB\rGTb&>yT", "\u0087\u0097t$ùw")
					+ Unscramble("", "¦È\u0087]À")
					+ Unscramble("\u000E\ndKZf9<>BDP\u0014\u0016äþòùÕÍÝ\u0096Û«§¾¶\u0097\u0082\u008AÕ\u009E}+s9SWOVYc,>*\u007F\u0005\u0005\u0011\u0018éëÿï¾ÉÅÀÎ²æÅ", "\u0090\u001A¹¾")
					+ Unscramble("ßÙT{j6|\u0004EGT\"\"<u:\u000C\u0006\u001D\u0017\u0008ãé´ùÛ\u0089Ñ\u0097Íµ\u00AD°¿Á\u008E\u0080\u0084Ýj~w\u007FSMK\u0016Q-8&*Nm", "ûµi×ýmí\u007FS¨õü¡é")
					+ Unscramble("", "\u009B5:!«\u0018ÁÙ")
					+ Unscramble("ik\u0007*\u0005G\u001A\u001D\u0019£´±û÷ÇßÕØ¶¬¢÷¸\u008A\u0080\u009F\u0095ult7|\\\u000CR\u001A28.58D\r\u001D\u000B\u00A0åâúÿÈÛÄ×Ë£¾úÑ", "ág5Å}\u0002")
					+ Unscramble("íç\u009D\u00A0®\u0091\u0085\u0084\u0096d'o5kLXU\u0018H/9<{\u0003I\0\u0016\u0017÷¬üü\u0081\u0082\u008FÕÕ¥¹³º\u0094\u0082\u009C\u0086Übd`9ISOYU j%='\u0012AT\u0008÷êø·ÿÖ\u008C\u0099Óµ©£¿¾ÎÅø", "¤I\u0019¹ä8\u009D=")
					+ Unscramble("^ZÒýýäòÑÅÖ\u0099¡ç¹º®\u0087Ê\u0086\u0091to.t<SKXJ\u001F)+t/\u0015\u0006P]^æäòèÀËÛÓÏ·ë´¶\u0092Ç\u008C\u009A\u0090`+f|XS\u0002\u0015O6)9x>\u0015M^Qàæüó´\u008F\u0082¹", "\u000Be·K¡\u001D\u0019LD")
					+ Unscramble("§±ËêÔßÛÎ¬\u00ADð¶þ\u0092\u0083\u0081\u009E\"~ycv\u0005M\u0013J !=v2\u0002K\u0006\u0011òâëµ¶\u0083ÉÙÙÍ§®\u00A0¾\u0090\u009AÐ\u0091\u0091t-}oCEYTW?)7z\u0003\u0007\u0003\u0012]ðîêí\u008C\u0087ÝÀß«ê°«ÿÌÇÞ\u0092wk}q|\u0006LZ_b+?;:OFYT\u008B", "\u009BJG]2ì÷\u008Aü/F")
					+ Unscramble("ÏÉ£\u0082\u008CtbauF\tQ\u0017I*>7z\u0016\u0001\u001B\u001E]å«âøÉÕ\u008EÚÚãªñº¾\u0085\u0086\u0080\u0092`a1{wG_UX6,\"$~\u0003\u0003\u0001ZèæãÿóÁ\u008BÑÖ¤¢âõ¯\u0096\u0089\u0099Øat.uhKCB\u0018V5m=5\u000E\0\u001E\u0012^æã÷ÿÁ\u0086¥", "Í¸á¿úèñ©±º")
					+ Unscramble("gq\u001E0\u0014M\u0017\u0014æì°õòÊÏØÉíè¿£©Ä\u009F\u009A\u008Bdm/v=FJQR4.->|\0\u0002\u0010\n\u001EåùñéÑ\u0089ßÙ\u009E±¤¶³\u0093È\u0080\u0081\u0093%`ztD\u0008NTR2.r-\u0008\u0002N\u0005\u001DñëöêþÖÅ\u0098\u009B¶¡µ÷½\u008A\u0082\u0087\u009Fl}0cq\u0005_FH3':89D\u0002\u001CYá§íúøÆ\u008AÓÔÐ¥¦ô´\u008CÉ\u0084\u009F\u009B&a}uG\tRRR*;\u007Fz\u0015\0\n\u0018]ðãàüÅ\u0087ÃÚÎ¦ê±ø½\u0087\u008E\u009F\u008Fjiz8|NLFZ!=5%-E\u0003\u001DZõàêÿï\u0084ÄÅ×à«§»¹Ã\u0088\u0094\u0094op.atF\nRWQ2(:/B\u001D\u001FW\rðþáõÔÆË\u0096Ôªë³ù\u0083\u0088\u008A\u0090Üfg}zK\t$", "Çi*îRå");
				userPrompt = Unscramble("\u0090µ¡¸¬\u0097ÐÑò\n", "Ü}\u0019M\u0097Ê") + input;
			}
			// The fixed sampling temperature passed to StreamCompletionAsync on every run.
			float temperature = 0.7f;
			// The Gpt4o setting maps straight to the OpenAI SDK's Models.Gpt_4o constant; every
			// other setting is translated by AssistantClient.GetModelName.
			string model = AssistantSettings.Default.Model == AssistantModel.Gpt4o ? Models.Gpt_4o : AssistantClient.GetModelName(AssistantSettings.Default.Model);
			// Checks NotesEditor.Current rather than context.Editor. When the selection start sits
			// at a line end, a paragraph break is inserted before any chunk arrives.
			if (NotesEditor.Current.Document.EndsLine(NotesEditor.Current.Selection.Start.Position))
			{
				NotesEditor.Current.InsertLineBreak(LineBreakKind.Paragraph);
			}
			// The stream is consumed on a thread-pool task, so waiting between chunks does not
			// occupy the calling context. The outer await completes only when the stream ends, is
			// cancelled or throws.
			await Task.Run(async delegate
			{
				// No cancellation token is given to the stream itself, so the wait for the next
				// chunk is not tied to cancellationToken.
				IAsyncEnumerator<string> asyncEnumerator = AssistantClient.StreamCompletionAsync(systemPrompt, userPrompt, temperature, model).GetAsyncEnumerator();
				try
				{
					while (await asyncEnumerator.MoveNextAsync())
					{
						string chunk = asyncEnumerator.Current;
						// Cancellation is checked after each chunk arrives and before it is
						// posted. A chunk received after cancellation is therefore discarded, and
						// OperationCanceledException leaves GenerateAsync through the finally
						// block.
						cancellationToken.ThrowIfCancellationRequested();
						// Post queues the insertion onto the editor's context and returns at once,
						// so some insertions may still be pending when GenerateAsync finishes.
						// Because chunk is declared inside the loop, each callback inserts its own
						// piece.
						synchronizationContext.Post(delegate
						{
							bool on;
							// The out flag returned by InsertText is discarded.
							context.Editor.InsertText(chunk, out on, true);
						}, null);
					}
				}
				finally
				{
					if (asyncEnumerator != null)
					{
						// Disposal runs on normal completion, on cancellation and on any
						// exception, and it releases the stream.
						await asyncEnumerator.DisposeAsync();
					}
				}
			});
		}

		/// <summary>
		/// Sums the first four key characters into one base char; the cast wraps the sum within 16
		/// bits. Each data character i is then XORed with (base + 7i) mod 255. Example: a base of
		/// 100 gives masks 100, 107 and 114 for the first three characters, and at i = 23 the value
		/// 261 wraps to 6. XOR is its own inverse, so applying the same key to the output restores
		/// the input.
		/// </summary>
		private static string Unscramble(string data, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
